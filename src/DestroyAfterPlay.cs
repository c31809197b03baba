/*
 * Destroys its game object on the first frame its attached audio source is not playing.
 */
using UnityEngine;

public class DestroyAfterPlay : MonoBehaviour
{
    private AudioSource m_source;

    void Awake()
    {
        m_source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (!m_source.isPlaying)
            Destroy(gameObject);
    }
}
