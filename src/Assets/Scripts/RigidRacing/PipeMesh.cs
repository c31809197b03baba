/*
 * Builds a tube mesh along a chain of control transforms and keeps it up to date. Rigid pipes are
 * straight legs whose corners are either rounded or filled by connectors; flexible pipes follow
 * Bezier curves. Init supplies the descriptors and must come before SetTransforms, which clears
 * any earlier build and calls BuildMesh to size the mesh, the index buffers and one
 * collider-bearing sub-transform per sampled point. When a control transform moves in the parent's
 * space, OnWillRenderObject calls RegenerateMesh, which re-samples the path into the
 * sub-transforms, rewrites an inner and an outer vertex ring per point and updates the water
 * capacity. Connectors sit at both ends and at right-angle or 45-degree rigid joints, and they
 * change how those corners are sampled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cakeslice;

public class PipeMesh : MonoBehaviour
{
	private const float VERTS_PER_CIRCUM = 0.005f;
	private const float VERTS_PER_LENGTH = 0.010000001f;
	private const float UV_PER_WORLD_DIST = 0.1f;
	/// <summary>
	/// Bezier handle lengths as fractions of the segment length, one for interior joints and one
	/// for the two pipe ends.
	/// </summary>
	private const float PIPE_POINT_RIGIDITY = 0.33f;
	private const float PIPE_END_RIGIDITY = 0.15f;

	/// <summary>
	/// Upper limit on a rigid corner's radius; BEND_RADIUS_MULT also limits it to a fraction of the
	/// leg length.
	/// </summary>
	public const float PIPE_BEND_RADIUS = 0.020000001f;

	private const float BEND_RADIUS_MULT = 0.089999996f;

	public Transform[] m_transforms;

	public Transform[] m_subTransforms;

	/// <summary>
	/// Texture V for each sub-transform: the running distance along the pipe, in the parent's local
	/// units, divided by UV_PER_WORLD_DIST.
	/// </summary>
	private float[] m_v;

	/// <summary>
	/// Parent-space position and forward of each control transform at the last regeneration;
	/// OnWillRenderObject compares against these.
	/// </summary>
	private Vector3[] m_localPositions;

	private Vector3[] m_localDirs;

	private GameObject[] m_connectors;

	private PartDescPipe m_partDesc;

	private PipeDesc m_desc;

	private PipeConnectorDesc m_connectorDesc;

	/// <summary>
	/// Sampled points, and so sub-transforms and vertex rings, per segment; fixed in BuildMesh and
	/// reused by every later regeneration.
	/// </summary>
	private int[] m_segmentsInSubCurve;

	private int m_numVerts;

	/// <summary>
	/// Vertices per ring, including a duplicate seam vertex so that U can run from 0 to 1.
	/// </summary>
	private int m_radialPoints;

	private MeshFilter m_meshFilter;

	private Mesh m_mesh;

	/// <summary>
	/// Must run before SetTransforms, because BuildMesh reads the pipe type, radii and materials
	/// from these descriptors.
	/// </summary>
	public void Init(PartDescPipe partDesc, PipeDesc desc, PipeConnectorDesc connectorDesc)
	{
		m_partDesc       = partDesc;
		m_desc           = desc;
		m_connectorDesc  = connectorDesc;
	}

	public void SetTransforms(Transform[] transforms)
	{
		// Replaces the control points and rebuilds everything. Old sub-transforms are destroyed
		// immediately so BuildMesh can create a fresh set, and old connectors are removed so
		// UpdateConnectors recreates them for the new shape.
		m_transforms = transforms;
		m_localPositions = new Vector3[m_transforms.Length];
		m_localDirs = new Vector3[m_transforms.Length];
		if (m_subTransforms != null)
		{
			Transform[] st = m_subTransforms;
			foreach (Transform t in st)
			{
				DestroyImmediate(t.gameObject);
			}
			GameObject[] co = m_connectors;
			foreach (GameObject c in co)
			{
				if (c)
				{
					Destroy(c);
				}
			}
		}
		m_connectors = new GameObject[m_transforms.Length];
		BuildMesh();
	}

	/// <summary>
	/// A control point counts as moved when its parent-space position shifts by more than about
	/// 0.0032 (squared 1e-5) or its forward changes by a squared difference over 1e-6. Forward is
	/// unit length and the cached directions start as zero, so the first call, from BuildMesh,
	/// always regenerates. The cache is refreshed only after a regeneration, so small drifts add up
	/// until they cross a threshold.
	/// </summary>
	public void OnWillRenderObject()
	{
		bool updateMesh = false;
		Transform parent = transform.parent;
		for (int i = 0; i < m_transforms.Length; i++)
		{
			Vector3 localPosition = parent.InverseTransformPoint(m_transforms[i].position);
			Vector3 diffPos = localPosition - m_localPositions[i];
			if (diffPos.sqrMagnitude > 1E-05f)
			{
				updateMesh = true;
			}
			Vector3 localDir = parent.InverseTransformDirection(m_transforms[i].forward);
			Vector3 diffDir = localDir - m_localDirs[i];
			if (diffDir.sqrMagnitude > 1E-06f)
			{
				updateMesh = true;
			}
		}
		if (updateMesh)
		{
			RegenerateMesh();
			for (int i = 0; i < m_transforms.Length; i++)
			{
				Vector3 localPosition = parent.InverseTransformPoint(m_transforms[i].position);
				m_localPositions[i] = localPosition;
				Vector3 localDir = parent.InverseTransformDirection(m_transforms[i].forward);
				m_localDirs[i] = localDir;
			}
		}
	}

	/// <summary>
	/// Segment c runs from control transform c to c + 1; the first and last segments use the end
	/// rigidity.
	/// </summary>
	public BezierCurve GetBezierForSegment(int c)
	{
		return GetBezierForTransforms(m_transforms[c], m_transforms[c + 1], c == 0, c == m_transforms.Length - 2);
	}

	/// <summary>
	/// Handle lengths scale with the distance between the two points: 2 units apart gives 0.66 at
	/// an interior joint and 0.3 at an end, and the first segment's start value is negated.
	/// </summary>
	public static BezierCurve GetBezierForTransforms(Transform t0, Transform t1, bool firstSegment, bool lastSegment)
	{
		float dist = Vector3.Distance(t0.position, t1.position);
		return new BezierCurve(t0, t1, (!firstSegment ? PIPE_POINT_RIGIDITY : -PIPE_END_RIGIDITY) * dist, (!lastSegment ? PIPE_POINT_RIGIDITY : PIPE_END_RIGIDITY) * dist);
	}

	/// <summary>
	/// Returns world-space centreline samples for segment c. A non-last segment stops short of its
	/// end joint and the path continues with the next segment's first sample; only the last segment
	/// ends on the final control point.
	/// </summary>
	public Vector3[] GetPointsForSegment(int c)
	{
		if (m_partDesc.m_pipeType == PartDescPipe.PipeType.Rigid)
		{
			// Rigid: a non-last segment gets its two ends plus 5 corner samples (7 points) and the
			// last segment gets only its two ends, so the count never depends on geometry.
			int segments = 5;
			Vector3[] points = new Vector3[(c != m_transforms.Length - 2) ? (2 + segments) : 2];
			points[0] = m_transforms[c].position;
			points[1] = m_transforms[c + 1].position;
			Vector3 dir = points[1] - points[0];
			float dist = dir.magnitude;
			dir /= dist;
			// Corner radius is 9% of the leg length, capped at 0.02: a 0.1 leg gives 0.009 and a
			// 1.0 leg gives 0.02.
			float bendRadius2 = Mathf.Min(PIPE_BEND_RADIUS, dist * BEND_RADIUS_MULT);
			if (c != 0)
			{
				Vector3 prevSegment = m_transforms[c].position - m_transforms[c - 1].position;
				float bendRadius = Mathf.Min(bendRadius2, prevSegment.magnitude);
				// Moves the start forward past the previous corner, so the straight part begins
				// after that corner's rounding.
				points[0] += dir * bendRadius;
			}
			if (c != m_transforms.Length - 2)
			{
				Vector3 position = m_transforms[c + 1].position;
				Vector3 nextSegment = m_transforms[c + 2].position - position;
				float bendRadius3 = Mathf.Min(PIPE_BEND_RADIUS, nextSegment.magnitude * BEND_RADIUS_MULT);
				// Takes the smaller radius of the two legs meeting at the joint, so the corner
				// fits both.
				bendRadius2 = Mathf.Min(bendRadius3, bendRadius2);
				bool hasJointPart = m_connectors[c + 1];
				// With a connector at the joint, the corner samples run straight into the joint
				// point; otherwise they head for the point one radius along the next leg.
				Vector3 actualNormalEnd = ((!hasJointPart) ? (position + nextSegment.normalized * bendRadius2) : position);
				points[1] -= dir * bendRadius2;
				for (int i = 0; i < segments; i++)
				{
					// Samples sit at 1/6 through 5/6 of the way from the trimmed end to that
					// target.
					points[2 + i] = Vector3.Lerp(points[1], actualNormalEnd, (float)(i + 1) / (float)(segments + 1));
				}
				if (!hasJointPart)
				{
					Vector3 nextDir = m_transforms[c + 2].position - position;
					nextDir.Normalize();
					float dot = Vector3.Dot(dir, nextDir);
					// Skipped when the legs are almost parallel or reversed, where the arc has no
					// usable centre.
					if (dot > -0.999f && dot < 0.999f)
					{
						// The arc centre lies along the corner's bisector, radius / cos((pi -
						// angle) / 2) from the joint. For a 90-degree turn the angle is pi/2 and
						// the cosine is 0.707, so the centre is 1.414 radii away and the arc
						// radius equals the corner radius.
						float angle = Mathf.Acos(dot);
						dot = Mathf.Cos((Mathf.PI - angle) / 2f);
						Vector3 toChordMid = (actualNormalEnd + points[1]) / 2f - position;
						float centreDist = bendRadius2 / dot;
						Vector3 arcCentre = position + toChordMid.normalized * centreDist;
						dir = arcCentre - actualNormalEnd;
						float arcRadius = dir.magnitude;
						// Moves each sample along its line from the centre until it is exactly
						// arcRadius away, which bends the straight chord into a circular arc.
						for (int j = 2; j < 2 + segments; j++)
						{
							Vector3 fromCentre = points[j] - arcCentre;
							float pointDist = fromCentre.magnitude;
							points[j] -= fromCentre * (1f - arcRadius / pointDist);
						}
					}
				}
			}
			return points;
		}
		// Flexible: samples the Bezier evenly in its parameter. Dividing by numPoints keeps t
		// below 1 on non-last segments; the last segment divides by numPoints - 1 so its final
		// sample is t = 1.
		BezierCurve curve = GetBezierForSegment(c);
		int numPoints = GetPointsForBezier(curve);
		Vector3[] points2 = new Vector3[numPoints];
		int denom = ((c != m_transforms.Length - 2) ? numPoints : (numPoints - 1));
		for (int k = 0; k < numPoints; k++)
		{
			points2[k] = curve.At((float)k / (float)denom);
		}
		int snapStart = 0;
		int snapEnd = 0;
		Transform endTransform = null;
		// Near each end, a few samples are projected onto the line through the end transform along
		// its forward, so the tube leaves straight. These are indices 1 and 2 of the first
		// segment, or, with 10 samples, indices 7 and 8 of the last. A single-segment pipe gets
		// only the start snap.
		if (c == 0)
		{
			snapStart = Mathf.Min(1, numPoints);
			snapEnd = Mathf.Min(3, numPoints);
			endTransform = m_transforms[c];
		}
		else if (c == m_transforms.Length - 2)
		{
			snapStart = Mathf.Max(numPoints - 3, 0);
			snapEnd = Mathf.Max(numPoints - 1, 0);
			endTransform = m_transforms[m_transforms.Length - 1];
		}
		for (int l = snapStart; l < snapEnd; l++)
		{
			float d = Vector3.Dot(points2[l] - endTransform.position, endTransform.forward);
			points2[l] = endTransform.position + endTransform.forward * d;
		}
		return points2;
	}

	/// <summary>
	/// One sample per 0.01 of estimated length, at least 3: a length of 0.25 gives 25.
	/// </summary>
	public static int GetPointsForBezier(BezierCurve curve)
	{
		return Math.Max(3, (int)(curve.EstimateLength() / VERTS_PER_LENGTH));
	}

	/// <summary>
	/// Finds a flat sub-transform index's segment by subtracting each segment's count: with counts
	/// 7, 7, 2, index 9 falls in segment 1. Indices past the end report the last segment.
	/// </summary>
	public int GetTransformForSubTransform(int i)
	{
		for (int j = 0; j < m_segmentsInSubCurve.Length; j++)
		{
			if (i < m_segmentsInSubCurve[j])
			{
				return j;
			}
			i -= m_segmentsInSubCurve[j];
		}
		return m_segmentsInSubCurve.Length - 1;
	}

	private void BuildMesh()
	{
		ConformTransforms(m_partDesc.m_pipeType == PartDescPipe.PipeType.Rigid, m_transforms);
		// Circumference / 0.005, at least 3, plus the seam vertex: radius 0.01 gives 12 + 1 = 13.
		m_radialPoints = Math.Max(3, (int)(Mathf.PI * m_desc.m_radius * 2f / VERTS_PER_CIRCUM)) + 1;
		int numPoints = 0;
		m_segmentsInSubCurve = new int[m_transforms.Length - 1];
		for (int i = 0; i < m_transforms.Length - 1; i++)
		{
			Vector3[] arr = GetPointsForSegment(i);
			int segmentPoints = arr.Length;
			m_segmentsInSubCurve[i] = segmentPoints;
			numPoints += segmentPoints;
		}
		int materialCount = 2;
		// Two equal cylinders are stored back to back, the inner block first and then the outer,
		// matching the two submeshes.
		m_numVerts = numPoints * m_radialPoints * materialCount;
		m_mesh = new Mesh();
		m_mesh.vertices = new Vector3[m_numVerts];
		m_mesh.normals = new Vector3[m_numVerts];
		m_mesh.uv = new Vector2[m_numVerts];
		m_mesh.subMeshCount = materialCount;
		List<int>[] indArr = new List<int>[m_mesh.subMeshCount];
		int counter = 0;
		for (int j = 0; j < materialCount; j++)
		{
			// Rings from all segments form one continuous grid per cylinder, so triangles also
			// join the last ring of one segment to the first ring of the next.
			GenerateCylinderInds(counter, ref indArr[j], numPoints, m_radialPoints);
			counter += numPoints * m_radialPoints;
		}
		for (int k = 0; k < indArr.Length; k++)
		{
			m_mesh.SetIndices(indArr[k].ToArray(), MeshTopology.Triangles, k);
		}
		MeshRenderer mr = base.gameObject.GetOrAddComponent<MeshRenderer>();
		// Submesh 0 (the inner cylinder) gets the empty-pipe material and submesh 1 (the outer)
		// gets the descriptor's material.
		mr.sharedMaterials = new Material[2]
		{
			PartsDatabase.GetEmptyPipeMaterial(),
			m_desc.GetMaterialInstance(m_partDesc)
		};
		m_meshFilter    = base.gameObject.GetOrAddComponent<MeshFilter>();

		int numSubTransforms = m_segmentsInSubCurve.Sum();
		m_subTransforms = new Transform[numSubTransforms];
		m_v = new float[numSubTransforms];
		for (int l = 0; l < numSubTransforms; l++)
		{
			m_subTransforms[l] = new GameObject().transform;
			m_subTransforms[l].gameObject.layer = 21;
			m_subTransforms[l].parent = base.transform;
			BoxCollider collider = m_subTransforms[l].gameObject.AddComponent<BoxCollider>();
			// The square cross-section's half-size is 0.707 of the radius, so its corners touch
			// the pipe circle. Dividing by the parent's x scale turns world size into local size;
			// the box length is set on each regeneration.
			Vector2 halfSize = new Vector2(m_desc.m_radius, m_desc.m_radius) * 0.707f;
			collider.size = new Vector3(halfSize.x, halfSize.y, 0f) * 2f / base.transform.parent.lossyScale.x;
			collider.transform.localScale = Vector3.one;
		}
		OnWillRenderObject();
	}

	/// <summary>
	/// Steps through the counts to reach the first sub-transform of each segment: counts 7, 7, 2
	/// give indices 0, 7 and 14.
	/// </summary>
	internal List<BoxCollider> GetFirstColliderOfEachSegment()
	{
		int i = 0;
		List<BoxCollider> muh = new List<BoxCollider>();
		foreach (int collidesInSeg in m_segmentsInSubCurve)
		{
			muh.Add(m_subTransforms[i].GetComponent<BoxCollider>());
			i += collidesInSeg;
		}
		return muh;
	}
	
	
	internal int GetNumSubTransformsInFirstSegment()
	{
		return m_segmentsInSubCurve[0];
	}

	internal int GetNumSubTransformsInLastSegment()
	{
		return m_segmentsInSubCurve[m_segmentsInSubCurve.Length - 1];
	}

	/// <summary>
	/// Orients interior control transforms in order, each taking the previous one's up, so roll
	/// carries down the chain; the two end transforms are left as they are. Rigid joints aim at the
	/// next point, and flexible joints aim along the sum of the unit incoming and outgoing
	/// directions.
	/// </summary>
	public static void ConformTransforms(bool rigidPipe, Transform[] transforms)
	{
		if (rigidPipe)
		{
			for (int i = 1; i < transforms.Length - 1; i++)
			{
				transforms[i].LookAt(transforms[i + 1].position, transforms[i - 1].transform.up);
			}
		}
		else
		{
			for (int j = 1; j < transforms.Length - 1; j++)
			{
				transforms[j].LookAt(transforms[j].position + (transforms[j + 1].position - transforms[j].position).normalized + (transforms[j].position - transforms[j - 1].position).normalized, transforms[j - 1].transform.up);
			}
		}
	}

	/// <summary>
	/// Connectors are updated first because rigid corner sampling depends on them. Samples are
	/// written in segment order, the same flat order RegenerateMesh reads.
	/// </summary>
	private void GenerateSubTransforms()
	{
		ConformTransforms(m_partDesc.m_pipeType == PartDescPipe.PipeType.Rigid, m_transforms);
		UpdateConnectors();
		int k = 0;
		for (int j = 0; j < m_transforms.Length - 1; j++)
		{
			Vector3[] points    = GetPointsForSegment(j);
			int numSegments     = m_segmentsInSubCurve[j];
			int denom           = ((j != m_transforms.Length - 2) ? 0 : (-1));
			for (int i = 0; i < points.Length; i++)
			{
				// t runs from 0 to just below 1 on non-last segments and reaches 1 on the last
				// segment's final sample; it blends the two control transforms' up vectors.
				float t         = (float)i / (float)(numSegments + denom);
				Transform segTransform = m_subTransforms[k];
				segTransform.position = points[i];
				Vector3 up      = Vector3.Slerp(m_transforms[j].up, m_transforms[j + 1].up, t);
				up.Normalize();
				segTransform.LookAt(segTransform.position + Vector3.forward, up);
				k++;
			}
		}
		// The first sub-transform faces opposite the start transform's forward, and the last takes
		// the end transform's rotation.
		m_subTransforms[0].rotation = m_transforms[0].rotation;
		m_subTransforms[0].Rotate(new Vector3(0f, 180f, 0f));
		Transform lastSubTransform = m_subTransforms[m_subTransforms.Length - 1];
		Transform lastTransform = m_transforms[m_transforms.Length - 1];
		lastSubTransform.rotation = lastTransform.rotation;
		float lastBoxEnd = 0f;
		k = 0;
		for (; k < m_subTransforms.Length; k++)
		{
			if (k < m_subTransforms.Length - 1)
			{
				// Sets the box length to the distance to the next sub-transform, centred half-way,
				// so it spans that gap once RegenerateMesh turns the box toward the next
				// sub-transform. The last box keeps the zero length it got in BuildMesh.
				float subLength = Vector3.Distance(m_subTransforms[k + 1].position, m_subTransforms[k].position);
				Vector3 lossyScale = base.transform.parent.lossyScale;
				float boxLength = subLength / lossyScale.x;
				BoxCollider collider = m_subTransforms[k].GetComponent<BoxCollider>();
				collider.size = collider.size.WithZ(boxLength);
				collider.center = collider.center.WithZ(boxLength / 2f);
			}
			float rightStart = lastBoxEnd;
			float rightStartPoint;
			if (k > 0)
			{
				float subLength2 = Vector3.Distance(m_subTransforms[k].position, m_subTransforms[k - 1].position);
				Vector3 lossyScale2 = base.transform.parent.lossyScale;
				rightStartPoint = subLength2 / lossyScale2.x;
			}
			else
			{
				rightStartPoint = 0f;
			}
			lastBoxEnd = rightStart + rightStartPoint;
			// Samples 0.01 apart advance V by 0.1 each.
			m_v[k] = lastBoxEnd / UV_PER_WORLD_DIST;
			Transform subTransform = m_subTransforms[k];
			// End frames follow the end transforms: along forward at the last one, against it at
			// the first. Interior frames face along the sum of the unit directions to their
			// neighbours.
			if (k == m_subTransforms.Length - 1)
			{
				subTransform.LookAt(subTransform.position + m_transforms[m_transforms.Length - 1].forward, subTransform.up);
			}
			else if (k == 0)
			{
				subTransform.LookAt(subTransform.position - m_transforms[0].forward, subTransform.up);
			}
			else
			{
				Vector3 prevPos = m_subTransforms[k - 1].position;
				Vector3 nextPos = m_subTransforms[k + 1].position;
				Vector3 tangent = (nextPos - subTransform.position).normalized;
				tangent += (subTransform.position - prevPos).normalized;
				subTransform.LookAt(subTransform.position + tangent, subTransform.up);
			}
			// Rolls each frame about its forward so its up matches the previous up projected onto
			// its cross-section, which keeps the rings from twisting. The angle is converted to
			// degrees, and its sign depends on which side of the frame the projected up lies.
			if (k > 0)
			{
				Vector3 up = m_subTransforms[k - 1].up;
				up -= subTransform.forward * Vector3.Dot(subTransform.forward, up);
				float angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(up.normalized, subTransform.up), -1f, 1f));
				if (angle > 0f)
				{
					subTransform.Rotate(new Vector3(0f, 0f, angle * 57.29578f * ((!(Vector3.Dot(subTransform.right, up) > 0f)) ? 1f : (-1f))));
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds all vertex data each call into buffers sized by BuildMesh's recorded counts.
	/// </summary>
	public void RegenerateMesh()
	{
		Vector3[] verts   = new Vector3[m_numVerts];
		Vector3[] normals = new Vector3[m_numVerts];
		Vector2[] uvs     = new Vector2[m_numVerts];
		GenerateSubTransforms();
		int vertI = 0;
		
		// Outer and inner cylinders
		for (int i = 0; i < 2; i++)
		{
			// Pass 0 writes the inner cylinder at the liquid radius into the first half of the
			// buffers, and pass 1 writes the outer cylinder at the pipe radius; both use outward
			// radial normals.
			bool inner = i == 0;
			Transform parent = base.transform.parent;
			int subTransI = 0;
			for (int j = 0; j < m_transforms.Length - 1; j++)
			{
				for (int k = 0; k < m_segmentsInSubCurve[j]; k++)
				{
					Transform subTransform    = m_subTransforms[subTransI];
					Vector3 position       = subTransform.position;
					Vector3 up             = subTransform.up;
					Vector3 right          = subTransform.right;
					int periPoints         = m_radialPoints;
					for (int n = 0; n < periPoints; n++)
					{
						// A ring's first and last vertices share an angle but have U of 0 and 1,
						// so the texture wraps cleanly; with 13 points, U steps by 1/12.
						float vertCircumPos = (float)n / (float)(periPoints - 1);
						float angle         = vertCircumPos * 2f * Mathf.PI;
						Vector2 radial     = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
						normals[vertI]      = parent.InverseTransformDirection(up * radial.y + right * radial.x);
						if (inner)
						{
							radial *= m_desc.m_liquidRadius;
						}
						else
						{
							radial *= m_desc.m_radius;
						}
						// Positions and normals are converted into the parent's local space, the
						// same space OnWillRenderObject uses for its change test.
						verts[vertI]        = parent.InverseTransformPoint(position + up * radial.y + right * radial.x);
						uvs[vertI]          = new Vector2(vertCircumPos, m_v[subTransI]);
						vertI++;
					}
					subTransI++;
				}
			}
		}
		m_mesh.vertices     = verts;
		m_mesh.uv           = uvs;
		m_mesh.normals      = normals;

		m_meshFilter.sharedMesh = null;
		m_mesh.RecalculateBounds();
		m_meshFilter.sharedMesh = m_mesh;

		WaterComponent waterComponent = base.gameObject.GetOrAddComponent<WaterComponent>();
		// The final V is the total length over 0.1, and capacity is that divided by 0.2: a pipe 1
		// unit long gives 10 and 50.
		waterComponent.m_maxV = m_v[m_subTransforms.Length - 1];
		waterComponent.m_capacity = waterComponent.m_maxV / 0.2f;
		// Runs after the mesh is built from the smoothed frames. GenerateSubTransforms resets
		// these rotations on its next call.
		for (int k = 0; k < m_subTransforms.Length - 1; k++)
		{
			m_subTransforms[k].transform.LookAt(m_subTransforms[k + 1]);
		}
	}

	/// <summary>
	/// Adds two triangles per quad between consecutive rings, where ring j, vertex i has index
	/// startId + j * radialPoints + i. Because of the seam duplicate, no quad wraps from the last
	/// vertex back to the first. A null list is created.
	/// </summary>
	private void GenerateCylinderInds(int startId, ref List<int> outInds, int segments, int radialPoints)
	{
		if (outInds == null)
		{
			outInds = new List<int>();
		}
		for (int i = 0; i < radialPoints - 1; i++)
		{
			for (int j = 0; j < segments - 1; j++)
			{
				int nextI = i + 1;
				int nextJ = j + 1;
				outInds.Add(startId + j       * radialPoints + i);
				outInds.Add(startId + nextJ    * radialPoints + i);
				outInds.Add(startId + j       * radialPoints + nextI);
				outInds.Add(startId + j       * radialPoints + nextI);
				outInds.Add(startId + nextJ    * radialPoints + i);
				outInds.Add(startId + nextJ    * radialPoints + nextI);
			}
		}
	}

	/// <summary>
	/// Lazily yields the connectors that still exist, skipping empty slots and destroyed objects.
	/// </summary>
	public IEnumerable<GameObject> GetConnectors()
	{
		if (m_connectors != null)
		{
			GameObject[] connectors = m_connectors;
			foreach (GameObject conn in connectors)
			{
				if (conn)
				{
					yield return conn;
				}
			}
		}
	}

	private void UpdateConnectors()
	{
		if (m_connectorDesc.m_startConnector)
		{
			// Steps from index 0 straight to the last index, so only the two ends are visited; end
			// connectors are positioned only when created.
			for (int i = 0; i < m_transforms.Length; i += m_transforms.Length - 1)
			{
				if (!m_connectors[i])
				{
					m_connectors[i]                    = AddConnector(m_connectorDesc.m_startConnector);
					m_connectors[i].transform.position = m_transforms[i].TransformPoint(m_connectorDesc.m_startConnector.transform.localPosition);
					m_connectors[i].transform.rotation = m_transforms[i].transform.rotation;
				}
			}
		}
		if (m_partDesc.m_pipeType == PartDescPipe.PipeType.Rigid)
		{
			for (int j = 1; j < m_transforms.Length - 1; j++)
			{
				Vector3 prevPos           = m_transforms[j - 1].transform.position;
				Vector3 jointPos          = m_transforms[j].transform.position;
				Vector3 nextPos          = m_transforms[j + 1].transform.position;
				Vector3 inDir          = jointPos - prevPos;
				float   inLength        = inDir.magnitude;
				Vector3 outDir          = nextPos - jointPos;
				float   outLength       = outDir.magnitude;
				bool    joinConnectorUsed = false;
				// Legs of 0.015 or less never get a joint connector. A dot product within 0.05 of
				// 0 marks a right-angle turn, and one within 0.05 of 0.707 marks a 45-degree turn.
				if (inLength > 0.0150000015f && outLength > 0.0150000015f)
				{
					inDir             /= inLength;
					outDir             /= outLength;
					if (Mathf.Abs(Vector3.Dot(inDir, outDir)) < 0.05f)
					{
						joinConnectorUsed = true;
						if (!m_connectors[j] && m_connectorDesc.m_90Connector)
						{
							m_connectors[j] = AddConnector(m_connectorDesc.m_90Connector);
						}
					}
					else if (Mathf.Abs(Vector3.Dot(inDir, outDir) - 0.707f) < 0.05f)
					{
						joinConnectorUsed = true;
						if (!m_connectors[j] && m_connectorDesc.m_45Connector)
						{
							m_connectors[j] = AddConnector(m_connectorDesc.m_45Connector);
						}
					}
				}
				// Any other joint loses its connector, so GetPointsForSegment rounds that corner
				// instead.
				if (m_connectors[j] && !joinConnectorUsed)
				{
					Destroy(m_connectors[j]);
				}
				if (m_connectors[j])
				{
					m_connectors[j].transform.position = jointPos;
					// Points the connector back along the incoming leg, with its up toward the
					// outgoing leg.
					m_connectors[j].transform.LookAt(prevPos, outDir);
				}
			}
		}
	}

	/// <summary>
	/// Creates the connector as a child of this pipe. If an outline exists on this object or above,
	/// every mesh renderer under this object, the new connector included, gets an outline with the
	/// same colour and enabled state.
	/// </summary>
	private GameObject AddConnector(GameObject prefab)
	{
		GameObject connector = Instantiate(prefab);
		connector.transform.localScale = prefab.transform.localScale;
		connector.transform.parent     = base.transform;
		CustomOutline outline           = connector.transform.parent.GetComponentInParent<CustomOutline>();
		if (outline)
		{
			MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in renderers)
			{
				CustomOutline customOutline = meshRenderer.gameObject.GetOrAddComponent<CustomOutline>();
				customOutline.color = outline.color;
				customOutline.enabled = outline.enabled;
			}
		}
		return connector;
	}
}
