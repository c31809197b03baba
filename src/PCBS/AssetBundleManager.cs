using UnityEngine;

using System.Collections.Generic;
using System.IO;

namespace PCBS
{
	/// <summary>
	/// The asset bundle manager.
	/// </summary>
	public class AssetBundleManager : Singleton<AssetBundleManager>
	{
		/// <summary>
		/// Stays empty until first needed, then is filled from streamingAssetsPath.
		/// </summary>
		private string m_assetBundleBasePath = string.Empty;
		/// <summary>
		/// Keys are the relative paths exactly as passed in.
		/// </summary>
		private Dictionary<string, AssetBundle> m_assetBundles = new Dictionary<string, AssetBundle> ();

		#region Public Methods

		/// <summary>
		/// Loads a specified asset bundle. If it has been loaded, it simply returns the cached asset bundle.
		/// </summary>
		/// <param name="assetBundlePath">Path to the asset bundle.</param>
		public AssetBundle LoadAssetBundle (string assetBundlePath)
		{
			AssetBundle loadedAssetBundle = null;

			// Check asset bundle has been already loaded
			if (m_assetBundles.ContainsKey (assetBundlePath))
			{
				loadedAssetBundle = m_assetBundles [assetBundlePath];
			}
			else
			{
				// Just in case, check if the base path has been initialised
				if (string.IsNullOrEmpty(m_assetBundleBasePath))
				{
					InitBasePath ();
				}

				// Load it and cache it.
				loadedAssetBundle = AssetBundle.LoadFromFile (Path.Combine(m_assetBundleBasePath, assetBundlePath));
				// Failed loads are not cached, so a later call retries the file.
				if (loadedAssetBundle != null)
				{
					m_assetBundles [assetBundlePath] = loadedAssetBundle;
				}
			}

			return loadedAssetBundle;
		}

		/// <summary>
		/// Removes the asset bundle from the loaded assets cache.
		/// </summary>
		/// <param name="assetBundlePath">Asset bundle path.</param>
		/// <param name="unloadAllLoadedObjects">If set to <c>true</c> unload all loaded objects.</param>
		public void RemoveAssetBundle (string assetBundlePath, bool unloadAllLoadedObjects = false)
		{
			if (! string.IsNullOrEmpty(assetBundlePath) && m_assetBundles.ContainsKey (assetBundlePath))
			{
				// The bundle is unloaded before the entry is removed, so the cache never holds an
				// unloaded bundle.
				m_assetBundles [assetBundlePath].Unload (unloadAllLoadedObjects);
				m_assetBundles.Remove (assetBundlePath);
			}
		}

		/// <summary>
		/// Removes all the asset bundles.
		/// </summary>
		public void RemoveAllAssetBundles (bool unloadAllLoadedObjects = false)
		{
			foreach (AssetBundle assetBundle in m_assetBundles.Values)
			{
				assetBundle.Unload (unloadAllLoadedObjects);
			}
			// The cache is cleared after the loop, since removing entries during foreach would
			// throw.
			m_assetBundles.Clear ();
		}

		/// <summary>
		/// Determines whether the DLC is installed.
		/// </summary>
		/// <returns><c>true</c> if this instance is DLC installed; otherwise, <c>false</c>.</returns>
		/// <param name="dlcPath">Dlc path.</param>
		public bool IsDLCInstalled (string dlcPath)
		{
			if (string.IsNullOrEmpty(m_assetBundleBasePath))
			{
				InitBasePath ();
			}
			// dlcPath is relative to streamingAssetsPath.
			return File.Exists (Path.Combine (m_assetBundleBasePath, dlcPath));
		}

		#endregion

		#region MonoBehaviour Callbacks

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Bundles are unloaded with false, so objects already loaded from them survive.
			RemoveAllAssetBundles ();
		}

		#endregion

		#region Protected/Private Methods

		private void InitBasePath()
		{
			m_assetBundleBasePath = Application.streamingAssetsPath;
		}

		#endregion
	}
}
