/*
 * Holds a prefab reference on an object. Its Awake does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PrefabRef : MonoBehaviour
{
    public GameObject m_prefab;

    private void Awake()
    {
    }
}
