using UnityEngine;

using System.Collections.Generic;
using System.IO;

namespace PCBS
{
	/// <summary>
	/// The PCBS DLC manager.
	/// </summary>
	public class PartsDLCManager : Singleton<PartsDLCManager>
	{
		/// <summary>
		/// Stays empty until first needed, then is filled from streamingAssetsPath.
		/// </summary>
		private string m_DLCBasePath = string.Empty;
		private Dictionary<string, AssetBundle> m_assetBundles = new Dictionary<string, AssetBundle>();
		
		#region Public Methods
		
		/// <summary>
		/// Loads a specified dlc bundle. If it has been loaded, it simply returns the cached asset bundle.
		/// </summary>
		/// <param name="dlcPath">Path to the DLC.</param>
		public AssetBundle LoadAssetBundle(string dlcPath)
		{
			AssetBundle loadedAssetBundle = null;

			// Check DLC has been already loaded
			if (m_assetBundles.ContainsKey(dlcPath))
			{
				loadedAssetBundle = m_assetBundles[dlcPath];
			}
			else
			{
				if (string.IsNullOrEmpty(m_DLCBasePath))
				{
					InitBasePath ();
				}

				// Load it and cache it.
				loadedAssetBundle = AssetBundle.LoadFromFile(Path.Combine(m_DLCBasePath, dlcPath));
				// Failed loads are not cached, so the next call tries the file again.
				if (loadedAssetBundle != null)
				{
					m_assetBundles[dlcPath] = loadedAssetBundle;
				}
			}
			
			return loadedAssetBundle;
		}
		
		/// <summary>
		/// Removes the dlc from the loaded assets cache.
		/// </summary>
		/// <param name="dlcPath">DLC path.</param>
		/// <param name="unloadAllLoadedObjects">If set to <c>true</c> unload all loaded objects.</param>
		public void RemoveAssetBundle(string dlcPath, bool unloadAllLoadedObjects = false)
		{
			if (!string.IsNullOrEmpty(dlcPath) && m_assetBundles.ContainsKey(dlcPath))
			{
				// The bundle is unloaded before its entry is removed from the cache.
				m_assetBundles[dlcPath].Unload(unloadAllLoadedObjects);
				m_assetBundles.Remove(dlcPath);
			}
		}
		
		/// <summary>
		/// Removes all the dlc.
		/// </summary>
		public void RemoveAllAssetBundles(bool unloadAllLoadedObjects = false)
		{
			foreach (AssetBundle assetBundle in m_assetBundles.Values)
			{
				assetBundle.Unload(unloadAllLoadedObjects);
			}
			// The cache is cleared after the loop, because changing a dictionary during foreach
			// throws.
			m_assetBundles.Clear();
		}

		/// <summary>
		/// Determines whether the DLC is installed.
		/// </summary>
		/// <returns><c>true</c> if this instance is DLC installed; otherwise, <c>false</c>.</returns>
		/// <param name="dlcPath">Dlc path.</param>
		public bool IsDLCInstalled (string dlcPath)
		{
			if (string.IsNullOrEmpty(m_DLCBasePath))
			{
				InitBasePath ();
			}
			// dlcPath is relative to streamingAssetsPath.
			return File.Exists (Path.Combine (m_DLCBasePath, dlcPath));
		}
		#endregion
		
		#region MonoBehaviour Callbacks
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Bundles are unloaded with false, keeping objects already taken from them.
			RemoveAllAssetBundles ();
		}
		#endregion

		#region Protected/Private Methods
		
		private void InitBasePath()
		{
			m_DLCBasePath = Application.streamingAssetsPath;
		}
		#endregion
	}
}
