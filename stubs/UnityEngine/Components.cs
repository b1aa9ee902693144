// Stand-in for UnityEngine's built-in components (audio, Animator, Camera, Canvas, CanvasGroup) as plain state holders.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private float _playStart = float.NegativeInfinity;
        private bool _playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }

        /// <summary>True from Play until Stop/Pause, or until the clip's length has passed when not looping.</summary>
        public bool isPlaying
            => _playing && Time.time >= _playStart && (loop || clip == null || Time.time < _playStart + clip.length);

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            _playing = true;
            _playStart = Time.time + delay;
        }

        /// <summary>
        /// This is the same as Stop here and keeps no play position, so the next Play starts over,
        /// unlike Unity, where a paused source can resume.
        /// </summary>
        public void Pause() => _playing = false;

        public void Stop() => _playing = false;
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Seconds; a blank placeholder clip lasts as long as this says.</summary>
        public float length { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        public float length;
        public float normalizedTime;
    }

    /// <summary>Holds the played state and parameters; every state lasts <see cref="StateLength"/> seconds.</summary>
    public sealed class Animator : Behaviour
    {
        public const float StateLength = 1f;

        private readonly System.Collections.Generic.Dictionary<string, object> _parameters = new System.Collections.Generic.Dictionary<string, object>();
        private float _stateStart;

        public string CurrentState { get; private set; }

        public float speed { get; set; } = 1f;

        public void Play(string stateName) => Play(stateName, -1);

        public void Play(string stateName, int layer)
        {
            CurrentState = stateName;
            _stateStart = Time.time;
        }

        /// <summary>
        /// Switches to the state at once with no blend, unlike Unity, which cross-fades over the
        /// given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        public void SetTrigger(string name) => _parameters[name] = true;
        public void SetBool(string name, bool value) => _parameters[name] = value;
        public void SetFloat(string name, float value) => _parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo
            {
                length = StateLength,
                normalizedTime = (Time.time - _stateStart) * speed / StateLength
            };
        }
    }

    public sealed class Camera : Behaviour
    {
        private static Camera _main;

        /// <summary>The first enabled camera; one is made when the scene has none.</summary>
        public static Camera main
        {
            // Tags are ignored and a camera is always returned, unlike Unity, which looks only at
            // cameras tagged MainCamera and gives null when none is found.
            get
            {
                if (_main != null && _main.isActiveAndEnabled) return _main;
                _main = (Camera)System.Array.Find(Object.FindObjectsOfType(typeof(Camera)), c => ((Camera)c).enabled);
                if (_main == null) _main = new GameObject("Main Camera").AddComponent<Camera>();
                return _main;
            }
        }

        /// <summary>Screen pixels are world units in the stand-in.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            var p = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint = new Vector3(p.x, p.y, rect.position.z);
            return true;
        }
    }
}
