/*
 * Holds the three fitting prefabs of a connector set and builds a preview: a new child of the
 * parent with copies of the assigned fittings in a row along local x.
 */
using UnityEngine;

public class PipeConnectorDesc : MonoBehaviour
{
	private const float s_previewSpacing = 0.05f;

	public GameObject m_startConnector;
	public GameObject m_90Connector;
	public GameObject m_45Connector;

	public GameObject BuildPreview(Transform parent)
	{
		GameObject container = new GameObject();
		container.transform.parent = parent;
		container.transform.position = parent.position;
		container.transform.rotation = parent.rotation;

		// The fittings of this set side by side: the end fitting, then the 90 and 45 degree joins.
		GameObject[] fittings = { m_startConnector, m_90Connector, m_45Connector };
		int count = 0;
		foreach (GameObject fitting in fittings)
		{
			if (fitting)
			{
				count++;
			}
		}
		// The start offset centres the row: three fittings at 0.05 spacing sit at -0.05, 0 and
		// 0.05; a single fitting sits at 0.
		float x = -(count - 1) * s_previewSpacing * 0.5f;
		foreach (GameObject fitting in fittings)
		{
			if (!fitting)
			{
				continue;
			}
			GameObject copy = Instantiate(fitting);
			copy.transform.localScale = fitting.transform.localScale;
			copy.transform.parent = container.transform;
			copy.transform.localPosition = new Vector3(x, 0f, 0f);
			copy.transform.localRotation = fitting.transform.localRotation;
			copy.SetActive(true);
			x += s_previewSpacing;
		}
		return container;
	}
}
