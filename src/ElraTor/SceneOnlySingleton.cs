/*
 * Gives each MonoBehaviour type T one instance per scene. Instance returns the registered object,
 * finds one in the scene, or creates a new GameObject named after the type when none exists;
 * InstanceExists checks without creating. Awake registers the first instance and destroys the
 * GameObject of any later duplicate, and OnDestroy clears the registration so the next access
 * searches again.
 */
using System;
using UnityEngine;

namespace ElraTor
{
	public abstract class SceneOnlySingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T Instance
		{
			get
			{
				if (SceneOnlySingleton<T>._instance == null)
				{
					object @lock = SceneOnlySingleton<T>._lock;
					lock (@lock)
					{
						if (SceneOnlySingleton<T>._instance == null)
						{
							SceneOnlySingleton<T>._instance = (T)((object)UnityEngine.Object.FindObjectOfType(typeof(T)));
							if (SceneOnlySingleton<T>._instance == null)
							{
								GameObject gameObject = new GameObject(typeof(T).ToString());
								if (gameObject != null)
								{
									SceneOnlySingleton<T>._instance = gameObject.AddComponent<T>();
								}
							}
						}
					}
				}
				return SceneOnlySingleton<T>._instance;
			}
		}

		public static bool InstanceExists
		{
			get
			{
				return SceneOnlySingleton<T>._instance != null;
			}
		}

		protected virtual void Awake()
		{
			if (!SceneOnlySingleton<T>.InstanceExists)
			{
				SceneOnlySingleton<T>._instance = base.GetComponent<T>();
			}
			else if (SceneOnlySingleton<T>._instance != this)
			{
				Debug.LogWarningFormat("An instance of {0} already exists ({1}). Destroying object.", new object[]
				{
					typeof(T),
					base.gameObject
				});
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		protected virtual void OnDestroy()
		{
			if (SceneOnlySingleton<T>._instance == this)
			{
				SceneOnlySingleton<T>._instance = (T)((object)null);
			}
		}

		private static object _lock = new object();

		/// <summary>
		/// Static per closed generic type, so each T has its own slot.
		/// </summary>
		protected static T _instance = (T)((object)null);
	}
}
