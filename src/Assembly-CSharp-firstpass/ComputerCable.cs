/*
 * An empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using PCBS;

public class ComputerCable : MonoBehaviour
{
    public ComputerCable()
    {
    }
}
