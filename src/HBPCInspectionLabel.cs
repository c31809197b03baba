/*
 * Draws on-screen callout labels for points on a 3D part. Each part label gets a copy of this
 * prefab, with one line and one target marker per child of that label, or a single one for a
 * childless label. Each frame the label is placed near the projected point, clamped toward the
 * screen centre. Its lines then run from the label to each target. Selecting one label deselects
 * its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class HBPCInspectionLabel : MonoBehaviour
{
	public Text 	m_title;
	public Text 	m_body;
	public GameObject m_leftBacking;
	public GameObject m_rightBacking;
	public GameObject m_leftLinePos;
	public GameObject m_rightLinePos;
	public GameObject[] m_selected;
	public LineRenderer m_linePrefab;
	public HBPCInspectionTarget m_targetPrefab;
	public Color m_unselectedLineColour;
	public Color m_selectedLineColour;
	private Camera m_camera;
	private LineRenderer[] m_lines;
	private HBPCInspectionTarget[] m_targetRets;
	private Transform[] m_targets;
	private Transform m_labelPos;
	private bool m_offsetPos = false;
	/// <summary>
	/// Distance in world units along the camera's forward by which line endpoints are pushed. It is
	/// stored per label as m_InspectionLineCameraOffsetPosition.
	/// </summary>
	private const float m_InspectionLineCameraOffset = 0.0005f;
	private Vector3 m_InspectionLineCameraOffsetPosition = Vector3.zero;
	/// <summary>
	/// Languages whose body text keeps a fixed size instead of best-fit resizing, matched by name
	/// against the current localization language.
	/// </summary>
	private string[] m_DontResizeTextForThisLanguages = { "Japanese", "Chinese (Simplified)", "Korean" };
	
	void Awake()
	{
		// SetSelected indexes m_lines, so it is skipped while the lines array has not been built.
		if( m_lines != null)
		{
			SetSelected( false);
		}
	}
	public void OnSelect()
	{
		HBPCInspectionLabel[] labels = transform.parent.GetComponentsInChildren<HBPCInspectionLabel>();
		foreach( HBPCInspectionLabel label in labels)
		{
			label.SetSelected( label == this);
		}
	}
	void OnDestroy()
	{
		// Target markers are parented to the shared parent rather than this label, so they are
		// destroyed here explicitly.
		foreach( HBPCInspectionTarget target in m_targetRets)
		{
			Destroy( target.gameObject);
		}
	}
	/// <summary>
	/// Called on the prefab. It clones the prefab under parent, fills title and body from the part
	/// label's localization term, builds lines and targets, and stores the camera and its forward
	/// offset.
	/// </summary>
	public HBPCInspectionLabel Instantiate( HBPCPartLabel label, Camera camera, Transform parent)
	{
		HBPCInspectionLabel ret = Instantiate<HBPCInspectionLabel>( this, parent);
		ret.m_title.text = (label.m_label.mTerm + "_Title").Localized();
        ret.m_body.text = label.m_label;
		foreach(string lang in this.m_DontResizeTextForThisLanguages)
		{
			if (lang == I2.Loc.LocalizationManager.CurrentLanguage)
			{
				ret.m_body.resizeTextForBestFit = false;
				break;
			}
		}
		this.InitLabel(label, ret, parent);
		ret.m_camera = camera;
		ret.m_InspectionLineCameraOffsetPosition = camera.transform.forward.normalized * m_InspectionLineCameraOffset;
		return ret;
	}

	void InitLabel(HBPCPartLabel label, HBPCInspectionLabel il, Transform parent)
	{
		int childCount = label.transform.childCount;
		// A label with no children still gets one line and target, aimed at the label's own
		// transform and flagged for the forward offset.
		int count = childCount != 0 ? childCount : 1;
		il.m_lines = new LineRenderer[count];
		il.m_targets = new Transform[count];
		il.m_targetRets = new HBPCInspectionTarget[count];
		il.m_labelPos = label.transform;
		for(int ii = 0; ii < il.m_lines.Length; ii++)
		{
			LineRenderer line = Instantiate( this.m_linePrefab, il.transform);

			Transform trans;
            if (childCount == 0)
            {
                line.transform.position = il.transform.position;
                il.m_offsetPos = true;
                trans = label.transform;
			}
			else
			{
				line.transform.position = label.transform.GetChild(ii).position;
				trans = label.transform.GetChild(ii);
			}
			il.m_lines[ii] = line;
			il.m_targets[ii] = trans;
			il.m_targetRets[ii] = Instantiate<HBPCInspectionTarget>( this.m_targetPrefab, parent);		
		}
		il.SetSelected( false);
	}
	public Vector3 GetLabelWorldPosition() 
	{
		Vector3 ret = m_labelPos.position;
		if( m_offsetPos)
		{			
			// Childless labels are aimed half a unit in front of the label transform along its
			// forward axis.
			ret += m_labelPos.forward * 0.5f;
		}
		return ret;
	}
	public void SetSelected( bool s)
	{
		foreach( GameObject obj in m_selected)
		{
			obj.SetActive( s);
		}
		Button[] interactables = GetComponentsInChildren<Button>();
		foreach( Button button in interactables)
		{
            // Buttons are interactable only while the label is not selected.
            button.interactable = (s == false);			
		}
		for(int i = 0; i < m_lines.Length; i ++)
		{
			m_targetRets[i].SetSelected( s);
			m_lines[i].material.color = s == false ? m_unselectedLineColour : m_selectedLineColour;
		}
	}

	// Update is called once per frame
	void Update () 	
	{
		// Normalizes the projected point to 0..1 screen space and clamps its distance from the
		// centre to 0.35. For example, (0.9, 0.5) has offset (0.4, 0) and is pulled in to (0.85,
		// 0.5).
		Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(m_camera, GetLabelWorldPosition());
		screenPoint.x = screenPoint.x / Screen.width;
		screenPoint.y = screenPoint.y / Screen.height; 

		Vector2 centre = new Vector2(0.5f, 0.5f);
		Vector2 dif = screenPoint - centre;
		float mag = Mathf.Min( dif.magnitude, 0.35f);
		dif.Normalize();
		Vector2 newPos = centre + dif * mag; 
		
		Vector3 screenDataBack = newPos;

		screenDataBack.x = screenDataBack.x * Screen.width;
		screenDataBack.y = screenDataBack.y * Screen.height;

		// The clamped screen point is turned back into a world point at the camera ray's origin,
		// which becomes the line's start.
		Ray ray = RectTransformUtility.ScreenPointToRay(m_camera, screenDataBack.xy());
		screenDataBack = ray.origin;

		RectTransform parentRect = transform.parent as RectTransform;

		// Converts the 0..1 position into parent-rect units for anchoredPosition.
		newPos.x = newPos.x * parentRect.rect.width;
		newPos.y = newPos.y * parentRect.rect.height;

		// Labels left of centre show the left backing and are shifted by the left line anchor's
		// position; all others use the right ones.
		m_leftBacking.SetActive( dif.x < 0);
		m_rightBacking.SetActive( dif.x >= 0);
		newPos -= dif.x < 0 ? m_leftLinePos.transform.localPosition.xy() : m_rightLinePos.transform.localPosition.xy();
		RectTransform transRect = transform as RectTransform;
		transRect.anchoredPosition = newPos;

		for(int i = 0 ; i < this.m_lines.Length; i++)
		{		
			LineRenderer line = m_lines[i];
			Ray targetRay = RectTransformUtility.ScreenPointToRay(m_camera, RectTransformUtility.WorldToScreenPoint(m_camera, m_targets[i].transform.position));
			// Both line ends are nudged along the camera forward by the stored offset.
			line.SetPositions( new Vector3[2]{screenDataBack + m_InspectionLineCameraOffsetPosition, targetRay.origin + m_InspectionLineCameraOffsetPosition});

			Vector2 targetPos = RectTransformUtility.WorldToScreenPoint(m_camera, m_targets[i].transform.position);

			// Target markers are placed by rescaling screen pixels into parent-rect units.
			targetPos.x = targetPos.x * (parentRect.rect.width / Screen.width);
			targetPos.y = targetPos.y * (parentRect.rect.height/ Screen.height);

			RectTransform rect = m_targetRets[i].transform as RectTransform;
			rect.anchoredPosition = targetPos;
		}
    }
}
