/*
 * Caches assets loaded with Resources.Load by path. When 50 entries are already held, the whole
 * cache is emptied and unused assets are unloaded before the lookup, so the cache never holds more
 * than 50 entries.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CacheResources
{
	public static T Load<T> ( string path ) where T : UnityEngine.Object
	{
	    if (resourceCache.Count >= kMaxCachedItems)
	    {
	        ClearCache();
            Resources.UnloadUnusedAssets();
	    }

        // A path is loaded only once. Later calls return the stored object cast to the requested
        // type.
        if ( !resourceCache.ContainsKey(path) )
        {
            resourceCache[ path ] = Resources.Load<T>(path);
        }

        return (T) resourceCache[ path ];
	}

    public static void ClearCache()
    {
        resourceCache.Clear();
    }

	private static Dictionary<string, UnityEngine.Object> resourceCache = new Dictionary<string, UnityEngine.Object> ();

    private const int kMaxCachedItems = 50;
}
