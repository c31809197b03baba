/*
 * Used in a using block, it seeds Random and restores the prior generator state on Dispose.
 */
using UnityEngine;

public class RandomSeed : System.IDisposable
{
    private Random.State m_restore;

    public RandomSeed(int seed)
    {
        m_restore = Random.state;
        Random.InitState(seed);
    }

    public void Dispose()
    {
        Random.state = m_restore;
    }
}
