/*
 * A singleton that owns one looping music AudioSource and a pool of ten effect AudioSources, all
 * added to its own GameObject in Init. Static tables map each SoundEffect and MusicTheme to
 * Resources paths, and each play picks one path at random. PlayEffect loads a clip into the first
 * idle pool source and returns a token wrapping that source; StopEffect finds a playing source by
 * clip name. The Game theme schedules a new random track after each clip's length, while other
 * themes loop one clip. Turning music on or off replays or stops the current theme.
 */
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon;
using SyroLio.Core;
using UnityEngine;

/// <summary>
/// Wrap object to control SFX playing at runtime.
/// Play() method will be called automatically.
/// </summary>
public sealed class SFXToken
{
    /// <summary>
    /// The token does not reserve the source. Once the source stops, the pool may hand it to a
    /// later effect, and this token's calls then act on that source.
    /// </summary>
    readonly AudioSource _audioSource;

    public SFXToken(AudioSource audioSource)
    {
        _audioSource = audioSource;
    }

    /// <summary>
    /// Loops the current clip until Release is called.
    /// </summary>
    public void Hold()
    {
        _audioSource.loop = true;
    }

    public void Release()
    {
        _audioSource.loop = false;
        // Clears looping before stopping, so the source becomes idle and can be chosen by the next
        // PlayEffect.
        _audioSource.Stop();
    }
}

public sealed class SoundManager : MonoSingleton<SoundManager>
{
    static Dictionary<SoundEffect, string[]> _typeToUrl;
    static Dictionary<MusicTheme, string[]> _musicThemeToUrl;
    static Dictionary<string, SoundEffect> _raceAndTowerTypeMap;
    static Dictionary<string, SoundEffect> _raceAndBuildTypeMap;
    static Dictionary<SoundEffect, string[]> _multipleEffects;

    //background music
    private AudioSource _musicAudioSource;
    /// <summary>
    /// Checked by PlayMusic and ContinueMusic; changed through IsBackgroundMusicEnabled.
    /// </summary>
    bool _backgroundMusicEnabled = true;

    //sound effect
    private readonly List<AudioSource> _effectSoundPool = new List<AudioSource>();
    bool _soundEffectEnabled = true;

    /// <summary>
    /// Theme replayed when music is re-enabled and when the scheduled update fires.
    /// </summary>
    private MusicTheme _currentMusicTheme = MusicTheme.Game;

    /// <summary>
    /// At most ten effects can sound at once; an eleventh is skipped with a log message.
    /// </summary>
    private const int SFX_POOL_SIZE = 10;

    float _effectsVolume = 1;
    /// <summary>
    /// The music source takes this in Init; effect sources get their volume per play.
    /// </summary>
    float _musicVolume = 0.9f;

    static SoundManager()
    {
        // Every SoundEffect passed to PlayEffect needs an entry here; a missing key makes the
        // indexer throw KeyNotFoundException.
        _typeToUrl = new Dictionary<SoundEffect, string[]>
        {
            { SoundEffect.BallKick, new[] { "Effects/Football Kick 1", "Effects/Football Kick 2", "Effects/Football Kick 3", "Effects/Football Kick 4", "Effects/Football Kick 5", "Effects/Football Kick 6", "Effects/Football Kick 7", "Effects/Football Kick 8", "Effects/Football Kick 9", "Effects/Football Kick 10" } },
            { SoundEffect.GameInProgress, new[] { "Effects/during_game_1", "Effects/during_game_2", "Effects/during_game_3" } },
            { SoundEffect.GameDraw, new[] { "Effects/game_draw" } },
            { SoundEffect.GameWon, new[] { "Effects/game_won" } },
            { SoundEffect.GameLost, new[] { "Effects/game_lost" } },
            { SoundEffect.GameStart, new[] { "Effects/game_starts" } },
            { SoundEffect.ButtonClick, new[] { "Effects/menu_click" } },
            { SoundEffect.OkButtonClick, new[] { "Effects/menu_ok_click" } },
            { SoundEffect.SliderWindow, new[] { "Effects/menu_slide" } },
            { SoundEffect.DonorBonus, new[] { "Effects/raise_donations" } },
            { SoundEffect.SponsorNotification, new[] { "Effects/signing_sponsor" } },
            { SoundEffect.GamePreparation, new[] { "Effects/upcoming_game" } },
            { SoundEffect.PurchaseSellOperation, new[] { "Effects/upgrade_and_buy" } },
            { SoundEffect.GoalCelebration, new[] { "Effects/goal_celebration", "Effects/goal_celebration_2" } },
            { SoundEffect.GoalMissCrowd, new[] { "Effects/goal_miss_crowd" } },
            { SoundEffect.GoalLongCelebration, new[] { "Effects/long_celebration", "Effects/long_celebration_2", "Effects/long_celebration_3", "Effects/long_celebration_4", "Effects/long_celebration_5" } },
            { SoundEffect.Subtitute, new[] { "Effects/crowd_cheer_when_there_is_subtitute" } },
            { SoundEffect.GameEnd, new[] { "Effects/whistle_final_game" } },
            { SoundEffect.MissGoal, new[] { "Effects/miss_goal" } },
            { SoundEffect.NewsPaperOpen, new[] { "Effects/news_paper_sound" } },
            { SoundEffect.CrowdBooing, new[] { "Effects/crowd_booing_for_penalty_shot_injury_1", "Effects/crowd_booing_for_penalty_shot_injury_2" } },
            { SoundEffect.CrowdBooingRedCard, new[] { "Effects/crowd_booing_red_card" } },
            { SoundEffect.WhistleForInjury, new[] { "Effects/whistle_for_injury_and_penalty_shot" } },
            { SoundEffect.MiniGameTacticMovePosition, new[] { "Effects/mg_tactic_position" } },
            { SoundEffect.TrainingStart, new[] { "Effects/training_start" } },
            { SoundEffect.TrainingSwitch, new[] { "Effects/training_switch" } },
            { SoundEffect.TrainingFinish, new[] { "Effects/training_finish" } },
            { SoundEffect.BuyStock, new[] { "Effects/buy_stock" } },
            { SoundEffect.SponsorBus, new[] { "Effects/sponsor_bus" } },
            { SoundEffect.SponsorTshirt, new[] { "Effects/sponsor_tshirt" } },
            { SoundEffect.Offer, new[] { "Effects/offer_popup" } },
            { SoundEffect.BribeOffer, new[] { "Effects/arab_bribe_offer" } },
            { SoundEffect.UnexpectedAccident, new[] { "Effects/unexpected_accident" } },
            { SoundEffect.OfferFail, new[] { "Effects/offer_fail_popup" } },
            { SoundEffect.OfferSuccess, new[] { "Effects/offer_success_popup" } },
            { SoundEffect.ApplyLoan, new[] { "Effects/apply_loan" } },
            { SoundEffect.TransferMarketWon, new[] { "Effects/market_won" } },
            { SoundEffect.TransferMarketWinning, new[] { "Effects/market_winning" } },
            { SoundEffect.TransferMarketLosing, new[] { "Effects/market_losing" } },
            { SoundEffect.TransferMarket12, new[] { "Effects/market_12sec" } },
            { SoundEffect.Spy, new[] { "Effects/spy_click" } },
            { SoundEffect.InvestClick, new[] { "Effects/invest_click" } },
            { SoundEffect.UnexpectedFixes, new[] { "Effects/unexpected_fix" } },
            { SoundEffect.UnexpectedNightOut, new[] { "Effects/unexpected_night" } },
            { SoundEffect.OpenPracticeCamera, new[] { "Effects/open_practice_camera" } },
            { SoundEffect.Tackle, new[] { "Effects/tackle" } },
            { SoundEffect.Whistle, new[] { "Effects/whistle" } },
            { SoundEffect.ShootToScore, new[] { "Effects/shoot_to_score" } },
            { SoundEffect.StadiumCleaningSlide, new[] { "Effects/stadium_cleaning_slide" } },
            { SoundEffect.GoalPostHit, new[] { "Effects/goal_post_hit" } },
            { SoundEffect.BallPanelHit, new[] { "Effects/ball_panel_hit_1", "Effects/ball_panel_hit_2", "Effects/ball_panel_hit_3" } },
            { SoundEffect.BallGrassHit, new[] { "Effects/ball_grass_hit_1", "Effects/ball_grass_hit_2", "Effects/ball_grass_hit_3", "Effects/ball_grass_hit_4" } },
            { SoundEffect.BallNetHit, new[] { "Effects/ball_net_hit" } },
            { SoundEffect.MiniGameFail, new[] { "Effects/mg_fail" } },
            { SoundEffect.Build, new[] { "Effects/build" } },
            { SoundEffect.IAPClick, new[] { "Effects/iap_click" } },
            { SoundEffect.HomeCrowd, new[] { "Effects/crowdfire_1", "Effects/crowdfire_2" } },
            { SoundEffect.HomeTrainer, new[] { "Effects/manager_1", "Effects/manager_2" } },
            { SoundEffect.HomeStadium, new[] { "Effects/stadium_ambience" } },
            { SoundEffect.SlideCharacter, new[] { "Effects/character" } },
            { SoundEffect.AirPlane, new[] { "Effects/Plane" } },
            { SoundEffect.HorseLoop, new[] { "Effects/Horse_loop" } },
            { SoundEffect.ReporterBlaBla, new[] { "Effects/Reporter_Interview_Press_Conference_After_Game_Slide" } },
            { SoundEffect.LevelUpBar, new[] { "Effects/level_up_bar" } }
        };

        // Entries with several paths give a random track per call to PlayMusic.
        _musicThemeToUrl = new Dictionary<MusicTheme, string[]>
        {
            { MusicTheme.Game, new[] { "Music/game_music_theme_1", "Music/game_music_theme_2", "Music/game_music_theme_3", "Music/game_music_theme_4", "Music/game_music_theme_5", "Music/game_music_theme_6", "Music/game_music_theme_7", "Music/game_music_theme_8" } },
            { MusicTheme.Match, new[] { "Music/match_music_theme" } },
            { MusicTheme.Slide, new[] { "Music/story_slide_theme" } }
        };
    }

    public bool IsBackgroundMusicEnabled
    {
        get { return _backgroundMusicEnabled; }
        set
        {
            _backgroundMusicEnabled = value;
            // Setting it to true always starts a fresh random clip, even if music was already
            // playing.
            if (_backgroundMusicEnabled)
                PlayMusic(_currentMusicTheme);
            else
                StopMusic();
        }
    }

    public bool IsSoundEffectEnabled
    {
        get { return _soundEffectEnabled; }
        set
        {
            // Only affects new PlayEffect calls; effects already playing keep going.
            _soundEffectEnabled = value;
        }
    }

    public float MusicVolume
    {
        get { return _musicVolume; }
    }

    public float EffectsVolume
    {
        get { return _effectsVolume; }
    }

    public void ChangeMusicVolume(float volume)
    {
        _musicVolume = volume;
        // Requires Init to have created the music source. FadeMusic later fades back to this
        // stored value.
        _musicAudioSource.volume = volume;
    }

    public void ChangeEffectsVolume(float volume)
    {
        _effectsVolume = volume;
        // Overwrites each pool source's volume, dropping any per-play coefficient. An effect
        // started at coefficient 0.5 with volume 1 plays at 0.5, and after
        // ChangeEffectsVolume(0.8) it plays at 0.8, not 0.4.
        for (int i = 0; i < _effectSoundPool.Count; i++)
        {
            _effectSoundPool[i].volume = volume;
        }
    }

    protected override void Init()
    {
        _musicAudioSource = gameObject.AddComponent<AudioSource>();
        // Looping keeps non-Game themes going on a single clip; the Game theme is switched by the
        // scheduled update.
        _musicAudioSource.loop = true;
        _musicAudioSource.playOnAwake = false;
        _musicAudioSource.volume = _musicVolume;

        // Pool sources get their clip, loop flag and volume on each PlayEffect call.
        for (int i = 0; i < SFX_POOL_SIZE; i++)
        {
            AudioSource effectSource = gameObject.AddComponent<AudioSource>();
            effectSource.loop = false;
            _effectSoundPool.Add(effectSource);
        }
    }

    public void StopMusic()
    {
        if (_musicAudioSource.clip != null)
        {
            _musicAudioSource.Stop();
            // The clip asset is unloaded but stays assigned, so the clip != null checks in Pause,
            // Continue and PlayMusic still pass afterwards.
            Resources.UnloadAsset(_musicAudioSource.clip);
        }
    }

    public void PauseMusic()
    {
        if (_musicAudioSource.clip != null)
        {
            _musicAudioSource.Pause();
        }
    }

    public void ContinueMusic()
    {
        // Resumes only when music is enabled, so a pause made while music was turned off is not
        // undone.
        if (IsBackgroundMusicEnabled && _musicAudioSource.clip != null)
        {
            _musicAudioSource.Play();
        }
    }

    public void FadeMusic(MusicTheme theme, float duration, float valueTo)
    {
        // Volume captured before the fade, so the second fade returns to it. With duration 1 and
        // valueTo 0, music fades out over 1 s, the theme switches, then fades back in over 1 s.
        var vol = MusicVolume;
        var seq = DOTween.Sequence();
        seq.Append(_musicAudioSource.DOFade(valueTo, duration)).AppendCallback(() =>
        {
            PlayMusic(theme);
        }).Append(_musicAudioSource.DOFade(vol, duration));
        seq.Play();
    }

    /// <summary>
    /// Does nothing while music is disabled; _currentMusicTheme then keeps its older value.
    /// </summary>
    public void PlayMusic(MusicTheme theme)
    {
        if (IsBackgroundMusicEnabled)
        {
            if (_musicAudioSource.clip != null)
            {
                Resources.UnloadAsset(_musicAudioSource.clip);
            }

            // Cancels a pending Game-theme timer so it can't replace a different theme that starts
            // now.
            UnscheduleUpdate();

            // Random.Range with int arguments excludes the upper bound, so any index of the path
            // array can be chosen. For the eight Game tracks this gives 0 to 7.
            AudioClip clip = Resources.Load(_musicThemeToUrl[theme][Random.Range(0, _musicThemeToUrl[theme].Length)]) as AudioClip;
            _musicAudioSource.clip = clip;
            _musicAudioSource.Play();

            if (theme == MusicTheme.Game)
                ScheduleUpdate(clip.length);

            _currentMusicTheme = theme;
        }
    }

    protected override void OnScheduledUpdate()
    {
        base.OnScheduledUpdate();
        // Restarts the remembered theme, which also schedules the next update again if it is Game.
        PlayMusic(_currentMusicTheme);
    }



    /// <summary>
    /// Play SFX
    /// </summary>
    /// <returns>SFX token</returns>
    public SFXToken PlayEffect(SoundEffect effect, bool loop = false)
    {
        // Chains to the full overload with no delay and a volume coefficient of 1.
        return PlayEffect(effect, 0, loop);
    }

    public SFXToken PlayEffect(SoundEffect effect, float delay, bool loop = false)
    {
        return PlayEffect(effect, delay, 1, loop);
    }

    public SFXToken PlayEffect(SoundEffect effect, float delay, float volumeCoef, bool loop = false)
    {
        if (IsSoundEffectEnabled)
        {
            // Takes the first pool source that is not playing; sources are never created beyond
            // the pool size.
            for (int i = 0; i < _effectSoundPool.Count; i++)
            {
                if (!_effectSoundPool[i].isPlaying)
                {
                    AudioSource effectAudioSource = _effectSoundPool[i];

                    AudioClip clip = Resources.Load(_typeToUrl[effect][Random.Range(0, _typeToUrl[effect].Length)]) as AudioClip;

                    // Renamed to the effect name so StopEffect can match it whichever random
                    // variant was loaded.
                    clip.name = effect.ToString();
                    effectAudioSource.clip = clip;

                    effectAudioSource.loop = loop;
                    // Final volume is the coefficient times the global effect volume, for example
                    // 0.5 * 0.8 = 0.4.
                    effectAudioSource.volume = volumeCoef * _effectsVolume;

                    if (delay > 0)
                        effectAudioSource.PlayDelayed(delay);
                    else
                        effectAudioSource.Play();

                    return new SFXToken(effectAudioSource);
                }
            }
            MonoLog.Log(MonoLogChannel.Sound, string.Format("Effect {0} was skipped because not free slots found", effect));
        }
        // Null when effects are disabled or no source is free, so callers must check before using
        // the token.
        return null;
    }

    public bool StopEffect(SoundEffect effect)
    {
        for (int i = 0; i < _effectSoundPool.Count; i++)
        {
            // Stops only the first matching source, so the same effect playing twice needs two
            // calls.
            if (_effectSoundPool[i].isPlaying && _effectSoundPool[i].clip.name == effect.ToString())
            {
                _effectSoundPool[i].Stop();
                return true;
            }
        }
        // False means no playing source carried this effect's name.
        return false;
    }
}
