/*
 * Gives each derived behaviour type one shared instance, which is either found in the loaded scene
 * or created on demand under a persistent parent object. The generic class keeps its static state
 * per closed type, so every T has its own instance and flag, while the non-generic base owns the
 * single parent object. Awake runs Init and Start runs OnStart for subclasses. Destroying the
 * instance outside application quit clears the static state, so the next Instance call sets it up
 * again.
 */
using UnityEngine;

namespace SyroLio.Core
{
    public abstract class MonoSingleton<T> : MonoSingleton where T : MonoSingleton<T>
    {
        private static T _instance = null;
        private static bool _instantiated;

        protected MonoSingleton() {}

        public static T Instance
        {
            get
            {
                // The flag is set before Initialize, so an Instance access made during Initialize,
                // for example from Init inside AddComponent, returns the still-null instance
                // instead of recursing.
                if (_instantiated == false 
                    && typeof(T).GetCustomAttributes(typeof(CustomInitializedMonoAttribute), true).Length == 0)
                {
                    _instantiated = true;
                    Initialize();
                }

                return _instance;
            }
        }

        public static void Initialize()
        {
            // An existing instance in the scene is preferred over creating one, and a found
            // instance is not moved under the parent.
            var instance = FindObjectOfType(typeof(T)) as MonoBehaviour;
            if (instance == null)
            {
                var supportParent = GetMGGameObject();
                var go = new GameObject(typeof(T).ToString());
                go.AddComponent(typeof(T));
                go.transform.parent = supportParent.transform;
                _instance = go.GetComponent<T>();
            }
            else
            {
                _instance = instance.GetComponent<T>();
            }
        }
        
        private void Awake()
        {
            Init();
        }
        
        protected sealed override void Start()
        {
            base.Start();
            OnStart();
        }

        protected virtual void Init() {}

        protected virtual void OnStart() {}

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // The reset lets a later Instance call look up or create a new instance.
            _instance = null;
            _instantiated = false;
        }
    }
}

namespace SyroLio.Core
{
    /// <summary>
    /// Non-generic base: holds the shared parent object the singletons are created under.
    /// </summary>
    public abstract class MonoSingleton : MGScheduledMonoBehaviour
    {
        private const string MGGameObjectName = "MGSingletons";
        private static GameObject _mgGameObject;

        /// <summary>
        /// Created on first use and kept across scene loads.
        /// </summary>
        public static GameObject GetMGGameObject()
        {
            if (_mgGameObject == null)
            {
                _mgGameObject = new GameObject(MGGameObjectName);
                DontDestroyOnLoad(_mgGameObject);
            }

            return _mgGameObject;
        }
    }
}
