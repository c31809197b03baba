/*
 * Unity component carrying a serialized game ID; Awake does nothing.
 */
using ElraTor;
using UnityEngine;
namespace ElraTor
{
public class EsportsGameApp : MonoBehaviour
{
    [SerializeField]
    string m_gameID;

    private void Awake()
    {
    }
}
}//end namespace
