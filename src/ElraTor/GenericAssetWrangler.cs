/*
 * Scene singleton that groups Unity objects into named directories. GetDirectory matches a
 * directory by case-insensitive name. A directory's RetrieveAsset first looks in its serialized
 * asset array, which is indexed by name on the first call. It then falls back to Resources.Load
 * under the directory's resources folder and caches any hit. Misses log a warning and return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
	public class GenericAssetWrangler : SceneOnlySingleton<GenericAssetWrangler>
	{
		[Serializable]
		public class AssetDirectory
		{
			[SerializeField]
			private string m_name;

			[SerializeField]
			private UnityEngine.Object[] m_assets;

			[SerializeField]
			private string m_resourcesFolder;

			/// <summary>
			/// Not serialized, so it starts null after loading and is rebuilt on the next
			/// RetrieveAsset.
			/// </summary>
			[NonSerialized]
			private Dictionary<string, UnityEngine.Object> m_assetLookUp;

			public string Name
			{
				get { return m_name; }
			}

			public UnityEngine.Object RetrieveAsset(string _assetName, bool _showError = true)
			{
				if (string.IsNullOrEmpty(_assetName))
				{
					return null;
				}

				if (m_assetLookUp == null)
				{
					BuildLookUp();
				}

				UnityEngine.Object asset;
				// The extra null check uses Unity's object comparison, so a destroyed entry is
				// treated as missing and the Resources fallback is tried.
				if (m_assetLookUp.TryGetValue(_assetName, out asset) && asset != null)
				{
					return asset;
				}

				if (!string.IsNullOrEmpty(m_resourcesFolder))
				{
					asset = Resources.Load(m_resourcesFolder + "/" + _assetName);
					if (asset != null)
					{
						// The indexer overwrites any destroyed entry under the same name, so later
						// calls are served from the cache.
						m_assetLookUp[_assetName] = asset;
						return asset;
					}
				}

				if (_showError)
				{
					Debug.LogWarningFormat("GenericAssetWrangler:RetrieveAsset:Unable to find asset [{0}] in directory [{1}]", _assetName, m_name);
				}

				return null;
			}

			private void BuildLookUp()
			{
				// Case-insensitive keys make "Foo" and "foo" count as duplicates in the check
				// below.
				m_assetLookUp = new Dictionary<string, UnityEngine.Object>(StringComparer.OrdinalIgnoreCase);

				if (m_assets == null)
				{
					return;
				}

				for (int i = 0; i < m_assets.Length; i++)
				{
					if (m_assets[i] == null)
					{
						continue;
					}

					// The first object with a given name wins; later ones only produce a warning.
					if (m_assetLookUp.ContainsKey(m_assets[i].name))
					{
						Debug.LogWarningFormat("GenericAssetWrangler:Directory [{0}] holds the asset [{1}] twice, the first is used", m_name, m_assets[i].name);
						continue;
					}

					m_assetLookUp.Add(m_assets[i].name, m_assets[i]);
				}
			}
		}

		[SerializeField]
		private AssetDirectory[] m_directories;

		public AssetDirectory GetDirectory(string _name)
		{
			if (m_directories != null)
			{
				for (int i = 0; i < m_directories.Length; i++)
				{
					if (m_directories[i] != null && string.Equals(m_directories[i].Name, _name, StringComparison.OrdinalIgnoreCase))
					{
						return m_directories[i];
					}
				}
			}

			// An unknown name logs a warning and returns null, so callers must null-check, as
			// EsportsCompetitorDesc.Initialise does.
			Debug.LogWarning("GenericAssetWrangler:GetDirectory:Unable to find directory: " + _name);
			return null;
		}
	}
}
