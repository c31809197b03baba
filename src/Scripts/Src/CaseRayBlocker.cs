using UnityEngine;

// Marks colliders of a case that hide what is behind them from the selection ray while working on a computer.
public class CaseRayBlocker : MonoBehaviour
{
}
