/*
 * Keeps instances of a prefab component under a parent and hands out inactive ones after
 * activating them. Callers return an object by deactivating its GameObject. When no instance is
 * inactive, a new one is created and added to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool<T> where T : MonoBehaviour
{
    private List<T> pool = new List<T>();
    private T poolItem;
    private Transform poolParent;

    /// <summary>
    /// Creates initialPoolSize instances up front, then deactivates them all so each is available.
    /// </summary>
    public Pool(T poolItem, Transform poolParent, int initialPoolSize)
    {
        this.poolItem = poolItem;
        this.poolParent = poolParent;

        InitializePool(initialPoolSize);
        ReleaseAllObjects();
    }

    public void ReleaseAllObjects()
    {
        foreach (T g in pool)
            g.gameObject.SetActive(false);
    }

    public T GetPoolObject()
    {
        foreach (T g in pool)
        {
            if (!g.gameObject.activeSelf)
            {
                g.gameObject.SetActive(true);
                return g;
            }
        }

        T newObj = InstanceNewPoolObject();
        newObj.gameObject.SetActive(true);
        return newObj;
    }

    private void InitializePool(int initialPoolSize)
    {
        for (int i = 0; i < initialPoolSize; i++)
        {
            InstanceNewPoolObject();
        }
    }

    private T InstanceNewPoolObject()
    {
        T newObj;
        // Instantiating a component clones its whole GameObject and returns the matching component
        // on the copy.
        T instance = Object.Instantiate(poolItem, poolParent) as T;
        newObj = instance.GetComponent<T>();
        pool.Add(newObj);

        return newObj;
    }
}
