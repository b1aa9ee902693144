/*
 * Plays one randomly chosen celebration animation and reports back when it ends. On start it plays
 * the long goal sound, loads the chosen animation prefab into the container and subscribes to its
 * finish. When the animator finishes, the handler unhooks and raises OnFinished_Event. The window
 * does not close itself and leaves that to its listener.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MainScreenWindow.EffectsPanel;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using SyroLio;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace FootbalTycoon.UI.Game.Components.Windows.RandomCelebrationAnimationWindow
{
	public sealed class RandomCelebrationAnimationWindowController : PopUpWindowController
	{
		/// <summary>
		/// Formatted with an enum value, which formats as its name; for example, Celebration3 gives
		/// "Game/Components/MiniGames/Animations/Celebration3".
		/// </summary>
		private const string kAnimPrefabFilePathFormat = "Game/Components/MiniGames/Animations/{0}";

		public event Action<RandomCelebrationAnimationWindowController> OnFinished_Event;

		[SerializeField] protected GameObject AnimationsContainerGo;

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);

			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GoalLongCelebration);

			var animTypes = new List<MiniGamesAnimationWindowController.EMiniGameAnimationType>();
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration1);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration2);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration3);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration4);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration5);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration6);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration7);
			animTypes.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Celebration8);
			
			// Integer Range excludes the upper bound, so each of the eight entries is equally
			// likely.
			var animTypeIndex = UnityEngine.Random.Range(0, animTypes.Count);
			var animType = animTypes[animTypeIndex];
	        var animGameObject = PrefabFactory.InstantiatePrefab(string.Format(kAnimPrefabFilePathFormat, animType));
	        var animator = animGameObject.GetComponent<MiniGamesAnimator>();
	        // Passing false keeps the prefab's local layout relative to the container instead of
	        // its world position.
	        animator.transform.SetParent(AnimationsContainerGo.transform, false);
	        animator.OnFinished_Event += this.Animator_OnFinished_Handler;
			animator.StartAnimation(AppConfig.Texts.MiniGameWindows.GoalText);
		}

		private void Animator_OnFinished_Handler(MiniGamesAnimator animator)
		{
			// Unhooked before raising, so a second finish signal from the same animator is not
			// relayed.
			animator.OnFinished_Event -= this.Animator_OnFinished_Handler;
            ActionUtils.SafeInvoke(this.OnFinished_Event, this);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
		}
	}
}
