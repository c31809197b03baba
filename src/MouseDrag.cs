using UnityEngine;

public class MouseDrag : MonoBehaviour
{
	public float speed = 5.0f;
	public float maxSpeed = 15.0f;
	private float length;
	public float dist;
	public float minDist;
	private Transform dragObj;
	public GameObject slot;
	public Renderer[] rend;
	private RaycastHit hit;
	public bool installed = false;
	public bool notRestrained = true;

	// Use this for initialization
	void Start()
	{
		rend = GetComponentsInChildren<Renderer>();
	}

	// Update is called once per frame
	void Update()
	{
		dist = Vector3.Distance(transform.position, slot.transform.position);
		// The scroll wheel pushes the held object nearer or further along the view ray.
		length += Input.GetAxis("Mouse ScrollWheel");

		// The object turns green only while it is near enough to snap and not yet installed.
		if (dist < minDist && !installed)
		{
			foreach (Renderer renderer in rend)
			{
				renderer.material.color = Color.green;
			}
		}
		else
		{
			foreach (Renderer renderer in rend)
			{
				renderer.material.color = Color.white;
			}
		}

		// Moving it more than 0.5 from the slot detaches it from any parent, including the slot.
		if (dist > 0.5)
		{
			transform.parent = null;
		}
	}

	void OnMouseUp()
	{
		dragObj = null;

		// Releasing within minDist snaps it into the slot. Making it kinematic stops physics from
		// moving it out again.
		if (dist < minDist)
		{
			GetComponent<Rigidbody>().isKinematic = true;
			this.transform.parent = slot.transform;
			this.transform.localPosition = Vector3.zero;
			this.transform.localRotation = Quaternion.identity;

			installed = true;
		}
	}
	void OnMouseDrag()
	{
		//Check if any gameObject is being dragged. if not, pick the hit rigidbody and remember its distance.
		//if dragObj is held, calculate the destination position along the ray.
		//set isKinematic to false to interact the object with other objects

		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));


		if (!dragObj)
		{
			if (Physics.Raycast(ray, out hit) && hit.rigidbody)
			{
				dragObj = hit.transform;
				length = hit.distance;

				GetComponent<Rigidbody>().isKinematic = false;
				installed = false;
			}
		}
		else
		{
			//drag dragObj towards the point along the ray
			Vector3 v = (ray.GetPoint(length) - dragObj.position) * speed;
			dragObj.rotation = slot.transform.rotation;

			// The speed is capped and the direction kept. For example, magnitude 30 with maxSpeed
			// 15 scales v by 0.5.
			if (v.magnitude > maxSpeed)
			{
				v *= maxSpeed / v.magnitude;
			}
			dragObj.GetComponent<Rigidbody>().velocity = v;
		}
	}
}
