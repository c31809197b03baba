/*
 * Gives a MonoBehaviour type T one shared instance through Instance, which on first use finds one
 * in the scene or creates a GameObject with T. Awake registers the first instance and keeps it
 * across scene loads, and it destroys later duplicates. OnDestroy clears the registration only for
 * the registered object.
 */
using UnityEngine;

namespace PCBS
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static object _lock = new object();

        protected Singleton() { }

        protected static T _instance = null;
        public static T Instance
        {
            get
            {
                // Unity's == reports destroyed objects as null, so a destroyed instance is found
                // or created again.
                if(_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = (T)FindObjectOfType(typeof(T));

                            if (_instance == null)
                            {
                                GameObject singleton = new GameObject(typeof(T).ToString());
                                if (singleton != null)
                                    _instance = singleton.AddComponent<T>();
                            }
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Unlike Instance, this never creates one.
        /// </summary>
        public static bool InstanceExists { get { return _instance != null; } }

        protected virtual void Awake()
        {
            if(!InstanceExists)
                _instance = GetComponent<T>();
            else if(_instance != this)
            {
                Debug.LogWarningFormat("An instance of {0} already exists ({1}). Destroying object.", typeof(T), gameObject);
                Destroy(gameObject);
            }

            DontDestroyOnLoad(_instance.gameObject);
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
