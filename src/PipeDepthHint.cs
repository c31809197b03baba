/*
 * Drives an on-screen guide for placing a pipe node between its previous and next neighbours.
 * UpdateGuide measures each neighbour in this object's local space and nudges the dragged node
 * toward lining up with it along local x or y, or on both axes for depth alignment. It then shows
 * the matching axis guides and stretches them toward the neighbour. SetNodes must be called first
 * with a two-element array of previous then next. Either entry may be null, which turns off that
 * side's guides and indicator.
 */
using UnityEngine;

public class PipeDepthHint : MonoBehaviour
{
    public BoxCollider m_prevNodeIndicator;
    public BoxCollider m_nextNodeIndicator;

    // the aligned graphics
    public GameObject m_prevAligned;
    public GameObject m_nextAligned;

    // the alignment graphics
    public GameObject m_xPos;
    public GameObject m_xNeg;
    public GameObject m_yPos;
    public GameObject m_yNeg;
    public GameObject m_xyAligned;

    private Transform m_prev;
    private Transform m_next;

    /// <summary>
    /// The indicator colliders are switched off at start; later code only reads their size for
    /// scaling.
    /// </summary>
    void Awake()
    {
        m_prevNodeIndicator.enabled = false;
        m_nextNodeIndicator.enabled = false;
    }

    public void SetNodes(Transform[] prevnext)
    {
        m_prev = prevnext[0];
        m_next = prevnext[1];
    }

    public void UpdateGuide(Transform node)
    {
        // decide which gizmos should be shown and to where they should snap
        bool xPos = false, xNeg = false, yPos = false, yNeg = false;
        bool xna = false, xnb = false, yna = false, ynb = false;
        bool xy = false;

        Vector3 snapTo = node.position;

        // The next node is evaluated first and this object is moved to the partly snapped point,
        // so the previous node's offset is measured from there. Both calls add into the same
        // snapTo and share the xy flag.
        SetGuides(m_next, ref xPos, ref xNeg, ref yPos, ref yNeg, ref xy, ref snapTo);
        transform.position = snapTo;

        SetGuides(m_prev, ref xna, ref xnb, ref yna, ref ynb, ref xy, ref snapTo);

        // actually apply snapping
        node.transform.position = snapTo;
        transform.position = snapTo;

        DoNode(m_prev, m_prevNodeIndicator, m_prevAligned);
        DoNode(m_next, m_nextNodeIndicator, m_nextAligned);

        Vector3 nodePrev = m_prev != null ? transform.InverseTransformPoint(m_prev.position) : Vector3.zero;
        Vector3 nodeNext = m_next != null ? transform.InverseTransformPoint(m_next.position) : Vector3.zero;

        // A guide shows if either neighbour set that direction.
        m_xPos.SetActive(xPos || xna);
        m_xNeg.SetActive(xNeg || xnb);
        m_yPos.SetActive(yPos || yna);
        m_yNeg.SetActive(yNeg || ynb);
        m_xyAligned.SetActive(xy);

        // A guide's length comes from the next node when the next node set that direction,
        // otherwise from the previous node.
        ScaleGuide(m_xPos, xPos ? nodeNext.x : nodePrev.x);
        ScaleGuide(m_xNeg, xNeg ? nodeNext.x : nodePrev.x);
        ScaleGuide(m_yPos, yPos ? nodeNext.y : nodePrev.y);
        ScaleGuide(m_yNeg, yNeg ? nodeNext.y : nodePrev.y);
    }

    private void SetGuides(Transform node, ref bool xPos, ref bool xNeg, ref bool yPos, ref bool yNeg, ref bool xy, ref Vector3 snapTo)
    {
        if (node == null)
            return;

        // In this local space x and y run across this object's plane and z runs along its forward
        // axis.
        Vector3 offset = transform.InverseTransformPoint(node.position);

        float snapAmount = 0.2f;
        float snapDistance = 0.02f;
        float minimumDistance = 0.025f;

        // Example: an offset of (0.3, 0.01, 0) is within 0.02 of the x axis and farther than 0.025
        // along it. snapTo therefore moves 0.01 × 0.2 = 0.002 along up and xPos is set, so each
        // update closes a fifth of the gap.
        if (Mathf.Abs(offset.y) < snapDistance)
        {
            if (Mathf.Abs(offset.x) > minimumDistance)
            {
                snapTo += transform.up * (offset.y * snapAmount);
                if (offset.x > 0.0f)
                    xPos = true;
                else
                    xNeg = true;
            }
        }
        else if (Mathf.Abs(offset.x) < snapDistance)
        {
            if (Mathf.Abs(offset.y) > minimumDistance)
            {
                snapTo += transform.right * (offset.x * snapAmount);
                if (offset.y > 0.0f)
                    yPos = true;
                else
                    yNeg = true;
            }
        }

        // A neighbour within 0.02 on both x and y but more than 0.025 away in depth pulls the node
        // on both axes and flags xy. This pull can add to the single-axis pull above.
        if (Mathf.Abs(offset.x) < snapDistance && Mathf.Abs(offset.y) < snapDistance && Mathf.Abs(offset.z) > minimumDistance)
        {
            snapTo += (transform.right * (offset.x * snapAmount)) + (transform.up * (offset.y * snapAmount));
            xy = true;
        }
    }

    private void ScaleGuide(GameObject guide, float size)
    {
        // Example: a size of 0.5 with a collider width of 1 gives an x scale of 0.455. The 0.045
        // is trimmed off, and shorter distances clamp to zero.
        guide.transform.localScale = guide.transform.localScale.WithX(Mathf.Max(0.0f, Mathf.Abs(size) - 0.045f) / guide.GetComponent<BoxCollider>().size.x);
    }

    void DoNode(Transform pipeNode, BoxCollider indicator, GameObject alignedIndicator)
    {
        indicator.gameObject.SetActive(pipeNode != null);
        if (pipeNode)
        {
            // Signed depth of the neighbour along this object's forward axis; subtracting it
            // projects the neighbour onto this object's plane.
            float distanceFromPipe = Vector3.Dot(transform.forward, pipeNode.position - transform.position);

            Vector3 pipeNodePos = (pipeNode.position - (transform.forward * distanceFromPipe));
            indicator.transform.position = pipeNodePos;
            indicator.transform.LookAtRight(pipeNode.transform.position, (pipeNodePos - Camera.main.transform.position).normalized);

            // scale indicators so that they are roughly the same size no matter the distance from camera
            float scale = Mathf.Abs(distanceFromPipe / indicator.size.z);
            indicator.transform.localScale = new Vector3(scale, scale, scale);

            alignedIndicator.transform.position = pipeNodePos;
            // The aligned marker appears once the neighbour is within 0.01 in depth.
            alignedIndicator.SetActive(Mathf.Abs(distanceFromPipe) < 0.01f);
        }
    }
}
