/*
 * Moves one object to the centre of another when the scene starts, using the target's renderer
 * bounds if it has a renderer and its transform position otherwise.
 */
using UnityEngine;

public class CenterObject : MonoBehaviour
{
    public GameObject toBeCentered;
    public GameObject toCenterTo;

    private void Start()
    {
        if (toBeCentered && toCenterTo)
        {
            // The renderer's bounds centre is the visual middle of the mesh, which can differ from
            // the object's pivot used in the fallback.
            Renderer renderer = toCenterTo.GetComponent<Renderer>();
            if (renderer != null)
            {
                toBeCentered.transform.position = renderer.bounds.center;
            }
            else
            {
                toBeCentered.transform.position = toCenterTo.transform.position;
            }
        }
    }
}
