/*
 * Builds and keeps up to date a tube mesh that follows a chain of control transforms, with one
 * tube per wire plus an optional sleeve. Init stores the description, picks visuals and bundle
 * style, then calls BuildMesh. BuildMesh turns each pair of neighbouring transforms into a Bezier
 * curve from GetBezierForSegment and samples it into sub-segments. It also sizes the vertex
 * buffers, groups triangle indices by material, precomputes each wire's cross-section offsets and
 * creates one child transform (and optionally a box collider) per sub-segment. OnWillRenderObject
 * watches the control transforms in parent space and calls RegenerateMesh, which re-places the
 * children through GenerateSubTransforms and rewrites vertices, normals and UVs in place.
 */
using System.Linq;

public class CableMesh : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Applied to this object and to every sub-segment object; switched to 2 for non-interactive
	/// cables.
	/// </summary>
	private int m_layer = 20;

	/// <summary>
	/// Circumference divisor for ring size: a pin radius of 0.002 gives 0.01257 / 0.001, truncated
	/// to 12, plus 1 closing point, so 13 points.
	/// </summary>
	private const float VERTS_PER_CIRCUM = 0.001f;

	/// <summary>
	/// Curve-length divisor for sub-segments per curve: an estimated length of 0.155 gives 15
	/// sub-segments, with a floor of 3.
	/// </summary>
	private const float VERTS_PER_LENGTH = 0.010000001f;

	/// <summary>
	/// World length per unit of V, so 0.1 of accumulated cable length maps to V of about 5.
	/// </summary>
	private const float UV_PER_WORLD_DIST = 0.020000001f;

	/// <summary>
	/// Tangent strength at interior control points, multiplied by segment length / 0.2 in
	/// GetBezierForSegment.
	/// </summary>
	private const float CABLE_POINT_RIGIDITY = 0.06600001f;

	private const float UNBOUND_LENGTH = 0.060000002f;

	/// <summary>
	/// Control points from cable start to end; at least two are needed, since curves join
	/// neighbouring pairs.
	/// </summary>
	public UnityEngine.Transform[] m_transforms;

	/// <summary>
	/// One collider per sub-segment when collision is enabled, otherwise left unset.
	/// </summary>
	public UnityEngine.BoxCollider[] m_boxColliders;

	/// <summary>
	/// One child per sub-segment across all curves, in cable order; each ring of vertices is built
	/// around one of them.
	/// </summary>
	private UnityEngine.Transform[] m_subTransforms;

	/// <summary>
	/// Accumulated length per sub-transform divided by UV_PER_WORLD_DIST, used as the V coordinate.
	/// </summary>
	private float[] m_v;

	/// <summary>
	/// Parent-space positions from the last regeneration, compared against current ones to detect
	/// movement.
	/// </summary>
	private UnityEngine.Vector3[] m_localPositions;

	private UnityEngine.Vector3[] m_localDirs;

	private CableDesc m_desc;

	private CableVisuals m_visuals;

	/// <summary>
	/// Sub-segment count per curve, indexed by the curve's first control point.
	/// </summary>
	private int[] m_segmentsInSubCurve;

	/// <summary>
	/// Per wire and per wire sub-segment, the 2D offset of that wire inside the cable
	/// cross-section, already scaled by 0.2.
	/// </summary>
	private UnityEngine.Vector2[,] m_pinOffsets;

	/// <summary>
	/// Fixed at build time; RegenerateMesh writes into arrays of exactly this length.
	/// </summary>
	private int m_numVerts;

	private float m_startRigidity;

	private float m_endRigidity;

	/// <summary>
	/// Key is a start-plug pin index and Value an end-plug pin index; each entry becomes one wire.
	/// </summary>
	private System.Collections.Generic.KeyValuePair<int, int>[] m_pinConnect;

	private int m_radialPoints;

	private int m_radialPointsSleeve;

	private bool m_withStartPlug;

	private bool m_createCollision;

	private CableVisuals.Bundle m_bundle;

	private UnityEngine.MeshFilter m_meshFilter;

	private UnityEngine.Mesh m_mesh;

	public void Init(CableDesc desc, CableVisuals visuals, UnityEngine.Transform[] transforms, bool withStartPlug, float startRigidity, float endRigidity, bool createCollision = true)
	{
		m_desc = desc;

		if(desc.m_nonInteractive)
		{
			m_layer = 2; // Ignore Raycast
		}

		gameObject.layer = m_layer;

		m_transforms = transforms;
		m_localPositions = new UnityEngine.Vector3[ m_transforms.Length ];
		m_localDirs = new UnityEngine.Vector3[ m_transforms.Length ];

		transform.localScale = UnityEngine.Vector3.one;

		// Scale down for parent scale
		m_startRigidity = startRigidity * 0.2f;
		m_endRigidity = endRigidity * 0.2f;

		// The pin-out must exist before BuildMesh, which sizes everything from its length.
		m_pinConnect = m_desc.GeneratePinOut();

		if( m_desc.m_alwaysUseDefaulVisuals )
		{
			m_visuals = PartsDatabase.GetCableVisuals( PartsDatabase.GetDefaultCables() );
		}
		else
		{
			m_visuals = visuals;
		}
		m_bundle = m_visuals.m_bundle;

		// A forced sleeve overrides whatever bundle style the chosen visuals request.
		if( m_desc.m_alwaysSleeved )
		{
			m_bundle = CableVisuals.Bundle.Sleeved;
		}

		m_withStartPlug = withStartPlug;
		m_createCollision = createCollision;

		BuildMesh();
	}

	/// <summary>
	/// Because m_localDirs start as zero vectors while forward is unit length, the first call (made
	/// at the end of BuildMesh) always regenerates. Comparing in parent space means moving the
	/// whole parent does not trigger a rebuild.
	/// </summary>
	public void OnWillRenderObject()
	{
		bool needsRegenerate = false;

		UnityEngine.Transform parent = transform.parent;

		for( int i = 0; i < m_transforms.Length; ++i )
		{
			UnityEngine.Vector3 pos = parent.InverseTransformPoint( m_transforms[i].position );
			UnityEngine.Vector3 posDiff = pos - m_localPositions[i];

			if( posDiff.sqrMagnitude > 0.00001f ) // Arbitrary value, needs to be large enough to stop float error shift
			{
				needsRegenerate = true;
			}

			UnityEngine.Vector3 dir = parent.InverseTransformDirection( m_transforms[i].forward );
			UnityEngine.Vector3 dirDiff = dir - m_localDirs[i];

			if( dirDiff.sqrMagnitude > 0.000001f ) // Arbitrary value, needs to be large enough to stop float error shift
			{
				needsRegenerate = true;
			}
		}

		if( needsRegenerate )
		{
			// All caches are refreshed, not only the ones that moved, so the next comparison
			// starts from one consistent snapshot.
			for( int i = 0; i < m_transforms.Length; ++i )
			{
				UnityEngine.Vector3 pos = parent.InverseTransformPoint( m_transforms[i].position );
				m_localPositions[i] = pos;
				UnityEngine.Vector3 dir = parent.InverseTransformDirection( m_transforms[i].forward );
				m_localDirs[i] = dir;
			}

			RegenerateMesh();
		}
	}

	/// <summary>
	/// Tangent strength grows with segment length: a distance of 0.1 gives scale 0.5 and tangent
	/// 0.033. The first curve uses the negated start rigidity at its start, and the last curve uses
	/// the end rigidity at its end; a two-point chain gets both.
	/// </summary>
	public BezierCurve GetBezierForSegment( int c )
	{
		float scale = UnityEngine.Vector3.Distance( m_transforms[c].position, m_transforms[c + 1].position );

		if( scale > 0.0f )
		{
			scale = scale / 0.2f;
		}

		return new BezierCurve(
			m_transforms[c],
			m_transforms[c + 1],
			(c != 0				   ) ? (CABLE_POINT_RIGIDITY * scale) : (-m_startRigidity),
			(c != m_transforms.Length - 2) ? (CABLE_POINT_RIGIDITY * scale) :  (m_endRigidity)
		);
	}

	private void BuildMesh()
	{
		// Radial point counts come from circumference; the trailing +1 duplicates the first point
		// so the seam can carry U = 1.
		m_radialPoints = UnityEngine.Mathf.Max(3, (int)((3.1415927f * m_desc.m_pinRadius * 2) / VERTS_PER_CIRCUM)) + 1;
		m_radialPointsSleeve = UnityEngine.Mathf.Max(3, (int)((3.1415927f * m_desc.m_sleeveRadius * 2) / VERTS_PER_CIRCUM)) + 1;

		int numPins = m_pinConnect.Length;
		// A fully sleeved cable draws no separate wires, so the pin-out is emptied and only the
		// sleeve tube remains.
		if (m_bundle == CableVisuals.Bundle.Sleeved)
		{
			numPins = 0;
			m_pinConnect = new System.Collections.Generic.KeyValuePair<int, int>[0];
		}

		UnityEngine.Material[] materials = GetMaterials();

		// Each distinct non-null material becomes one submesh, in order of first appearance; the
		// sleeve material is appended last, which is why the sleeve indices go to the final
		// submesh.
		System.Collections.Generic.IEnumerable<UnityEngine.Material> distinct = materials.Where(x => x != null).Distinct();

		if (m_bundle == CableVisuals.Bundle.Sleeved || m_bundle == CableVisuals.Bundle.PartialSleeved)
		{
			distinct = distinct.Concat(new []{ m_visuals.m_materials[(int)CableVisuals.MaterialUse.Sleeve] }); // Sleeved
		}

		UnityEngine.Material[] materialsArr = distinct.ToArray();

		int totalSegmentsForPins = 0;
		int totalSegmentsForSleeve = 0;

		m_segmentsInSubCurve = new int[ m_transforms.Length - 1 ];

		for( int c = 0; c < m_transforms.Length - 1; ++c )
		{
			BezierCurve bez = GetBezierForSegment( c );

			int numSegs = UnityEngine.Mathf.Max(3, (int)(bez.EstimateLength() / VERTS_PER_LENGTH));

			// The last curve gets one extra sample; GenerateSubTransforms divides by numSegs - 1
			// there, so that sample lands exactly on the end control point.
			if( c == (m_transforms.Length - 2) ) // weird off by one issue in base function
			{
				++numSegs;
			}

			m_segmentsInSubCurve[c] = numSegs;

			// In PartialSleeved mode only the first and last curves count as sleeve; the middle
			// curves count as separate wires.
			if (m_bundle == CableVisuals.Bundle.Sleeved || (m_bundle == CableVisuals.Bundle.PartialSleeved && (c == 0 || c == m_transforms.Length - 2)))
			{
				totalSegmentsForSleeve += numSegs;
			}
			else
			{
				totalSegmentsForPins += numSegs;
			}
		}

		// Wire blocks come first, then the sleeve: 2 wires × 10 segments × 13 points gives 260
		// vertices, plus the sleeve block.
		m_numVerts = (totalSegmentsForPins * numPins * m_radialPoints) + (totalSegmentsForSleeve * m_radialPointsSleeve);

		m_mesh = new UnityEngine.Mesh();

		m_mesh.vertices = new UnityEngine.Vector3[ m_numVerts ];
		m_mesh.normals  = new UnityEngine.Vector3[ m_numVerts ];
		m_mesh.uv       = new UnityEngine.Vector2[ m_numVerts ];
		m_mesh.subMeshCount = materialsArr.Count();

		System.Collections.Generic.List<int>[] inds = new System.Collections.Generic.List<int>[m_mesh.subMeshCount];
		int nextId = 0;

		if (totalSegmentsForPins > 0)
		{
			for( int i = 0; i < m_pinConnect.Length; ++i )
			{
				int p1 = m_pinConnect[i].Key;

				// A wire with no material still reserves its vertex block, so later blocks keep
				// the offsets RegenerateMesh writes to.
				if (!materials[p1])
				{
					nextId += totalSegmentsForPins * m_radialPoints;
					continue;
				}

				int mat = System.Array.IndexOf(materialsArr, materials[p1]);

				GenerateWireInds(nextId, ref inds[mat], totalSegmentsForPins, m_radialPoints);

				nextId += totalSegmentsForPins * m_radialPoints;
			}
		}

		if (totalSegmentsForSleeve > 0)
		{
			GenerateWireInds(nextId, ref inds[inds.Length - 1], totalSegmentsForSleeve, m_radialPointsSleeve);
		}

		// Every submesh gets an index list, even an empty one, so the renderer's material slots
		// stay aligned with the submesh indices.
		for( int i = 0; i < inds.Length; ++i )
		{
			if (inds[i] != null)
			{
				m_mesh.SetIndices(inds[i].ToArray(), UnityEngine.MeshTopology.Triangles, i);
			}
			else
			{
				m_mesh.SetIndices(new int[0], UnityEngine.MeshTopology.Triangles, i);
			}
		}

		m_pinOffsets = new UnityEngine.Vector2[ m_pinConnect.Length, totalSegmentsForPins ];

		System.Collections.Generic.List<UnityEngine.Vector2> freeCableOffsets = new System.Collections.Generic.List<UnityEngine.Vector2>();

		// One random candidate position per wire, inside a disc that keeps the wire within the
		// sleeve radius.
		for( int i = 0; i < numPins; ++i )
		{
			freeCableOffsets.Add(UnityEngine.Random.insideUnitCircle * (m_desc.m_sleeveRadius - m_desc.m_pinRadius));
		}

		for( int i = 0; i < m_pinConnect.Length; ++i )
		{
			int p1 = m_pinConnect[i].Key;
			int p2 = m_pinConnect[i].Value;
			UnityEngine.Vector2 s = UnityExt.xy(m_desc.m_start.m_pins[p1].localPosition);

			float bestDistance = float.MaxValue;
			int bestIdx = -1;

			// Finds the candidate nearest to this wire's start pin; the search uses squared
			// distances, which is enough for comparison.
			for( int j = 0; j < freeCableOffsets.Count; ++j )
			{
				UnityEngine.Vector2 diff = freeCableOffsets[j] - s;
				float d = diff.sqrMagnitude;

				if( d < bestDistance )
				{
					bestDistance = d;
					bestIdx = j;
				}
			}

			// With a start plug the wire leaves from its real pin position; without one it leaves
			// from the nearest candidate.
			UnityEngine.Vector2 p0 = m_withStartPlug ? s : freeCableOffsets[bestIdx];
			UnityEngine.Vector2 p2P = UnityExt.xy(m_desc.m_end.m_pins[p2].localPosition);
			UnityEngine.Vector2 middle = (p0 + p2P) / 2;

			// Length of each blend ramp at the wire's ends, capped at 5 sub-segments and at half
			// the wire.
			int untilStart = UnityEngine.Mathf.Min(5, totalSegmentsForPins / 2);

			if (m_bundle == CableVisuals.Bundle.Loose)
			{
				untilStart = totalSegmentsForPins / 2;
				// Loose wires blend for half their length toward a random middle point within the
				// loose radius.
				middle = UnityEngine.Random.insideUnitCircle * m_desc.m_looseRadius;
			}
			else if (m_bundle == CableVisuals.Bundle.Ribbon)
			{
				// Ribbon wires are laid out by end pin row and column: with 10 in the top row and
				// end pin 13, rowX = 1 and idx = 3. With two rows, middle = (2, 0.5) × 2 × pin
				// radius.
				int rowX = 0;
				int idx = p2;
				int inTopRow = m_desc.m_end.m_pinsInFirstRow;
				if (idx >= inTopRow)
				{
					rowX = 1;
					idx -= inTopRow;
				}

				int rowLen = (inTopRow != m_desc.m_end.m_pins.Length) ? 2 : 1;

				middle = new UnityEngine.Vector2(-(idx - (inTopRow / 2.0f)), rowX - ((rowLen - 1) / 2.0f)) * m_desc.m_pinRadius * 2;
			}
			else // Tight
			{
				// Tight takes the nearest candidate and removes it. There are exactly as many
				// candidates as wires, so every wire gets one and no two wires share one.
				middle = freeCableOffsets[bestIdx];
				freeCableOffsets.RemoveAt(bestIdx);
			}

			// With 20 sub-segments and untilStart 5: sub-segments 0–4 blend from p0 to middle,
			// 5–15 stay at middle, and 16–19 blend to the end pin with t = 1/4 … 4/4, so the last
			// one sits on the end pin.
			for( int sSub = 0; sSub < totalSegmentsForPins; ++sSub )
			{
				int untilEnd = totalSegmentsForPins - untilStart;

				if (sSub < untilStart)
				{
					m_pinOffsets[i, sSub] = (UnityEngine.Vector3.Slerp( p0, middle, (float)(sSub) / (untilStart - 1) ) * 0.2f);
				}
				else if (sSub > untilEnd)
				{
					m_pinOffsets[i, sSub] = (UnityEngine.Vector3.Slerp( middle, p2P, (float)(sSub - untilEnd) / (untilStart - 1) ) * 0.2f);
				}
				else
				{
					m_pinOffsets[i, sSub] = (middle * 0.2f);
				}
			}
		}

		UnityEngine.MeshRenderer mr = this.gameObject.AddComponent<UnityEngine.MeshRenderer>();
		mr.materials = materialsArr.ToArray();
		// Shadows are turned off on this renderer.
		mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		mr.receiveShadows = false;

		m_meshFilter = this.gameObject.AddComponent<UnityEngine.MeshFilter>();

		int numSubSegments = m_segmentsInSubCurve.Sum();
		m_subTransforms = new UnityEngine.Transform[ numSubSegments ];
		m_v = new float[ numSubSegments ];

		if (m_createCollision)
		{
			m_boxColliders = new UnityEngine.BoxCollider[numSubSegments];
		}

		for( int i = 0; i < numSubSegments; ++i )
		{
			m_subTransforms[i] = ( new UnityEngine.GameObject() ).transform;
			m_subTransforms[i].parent = transform;
			m_subTransforms[i].transform.localScale = UnityEngine.Vector3.one;
			m_subTransforms[i].gameObject.layer = m_layer;

			if (m_createCollision)
			{
				UnityEngine.BoxCollider bc = m_subTransforms[i].gameObject.AddComponent<UnityEngine.BoxCollider>();

				UnityEngine.Vector2 maxRad;

				if (m_desc.m_alwaysSleeved)
				{
					maxRad = new UnityEngine.Vector2(m_desc.m_looseRadius * 0.5f, m_desc.m_looseRadius * 0.5f);
				}
				else
				{
					maxRad = new UnityEngine.Vector2(m_desc.m_sleeveRadius, m_desc.m_sleeveRadius);
				}

				// In PartialSleeved mode wire offsets begin after the first curve, so earlier
				// sub-segments give a negative index and use only the base radius.
				int pinSeg = (m_bundle == CableVisuals.Bundle.PartialSleeved) ? i - m_segmentsInSubCurve[0] : i;

				// Widens the box so it covers every wire's offset at this sub-segment.
				for (int j = 0; j < m_pinConnect.Length && pinSeg >= 0 && pinSeg < totalSegmentsForPins; ++j)
				{
					maxRad.x = UnityEngine.Mathf.Max(maxRad.x, UnityEngine.Mathf.Abs(m_pinOffsets[j, pinSeg].x));
					maxRad.y = UnityEngine.Mathf.Max(maxRad.y, UnityEngine.Mathf.Abs(m_pinOffsets[j, pinSeg].y));
				}

				// Radii are doubled into full sizes and divided by the parent's scale. Depth stays
				// 0 here and is set per sub-segment in GenerateSubTransforms.
				bc.size = new UnityEngine.Vector3(maxRad.x, maxRad.y, 0.0f) * 2.0f / transform.parent.lossyScale.x;

				m_boxColliders[i] = bc;
			}
		}

		OnWillRenderObject();
	}

	/// <summary>
	/// Returns one material per wire, in pin-out order, or an empty array when there are no wires.
	/// </summary>
	private UnityEngine.Material[] GetMaterials()
	{
		// Let the props build a single cable in an empty prefab
		if (m_pinConnect.Length == 0)
		{
			return new UnityEngine.Material[0];
		}

		int topRowPins = m_desc.m_end.m_pinsInFirstRow;

		UnityEngine.Material[] materialPerPin = new UnityEngine.Material[ m_pinConnect.Length ];

		for (int i = 0; i < m_pinConnect.Length; ++i)
		{
			int pinEnd = m_pinConnect[i].Value;

			// Column of the end pin within its row.
			int x = pinEnd < topRowPins ? pinEnd : pinEnd - topRowPins;

			UnityEngine.Material[] topRow = m_visuals.m_positionalMaterialsTopRow;

			// The bottom-row table is used only when it is present and non-empty; otherwise both
			// rows share the top row table.
			if( pinEnd >= topRowPins && m_visuals.m_positionalMaterialsBottomRow != null && m_visuals.m_positionalMaterialsBottomRow.Length > 0 )
			{
				topRow = m_visuals.m_positionalMaterialsBottomRow;
			}

			switch (m_visuals.m_order)
			{
				case CableVisuals.MaterialOrder.ByType:							materialPerPin[i] = m_visuals.m_materials      [(int)m_desc.m_pinOutFrom[i]]; break;
				// PositionFromEnds mirrors around the row's middle: with 10 pins, column 7 maps to
				// 10 - 7 - 1 = 2, clamped to the table's last entry.
				case CableVisuals.MaterialOrder.PositionFromEnds:				materialPerPin[i] = topRow[UnityEngine.Mathf.Min(x <= topRowPins / 2 ? x : topRowPins - x - 1, topRow.Length - 1)	   ]; break;
				case CableVisuals.MaterialOrder.PositionLoop:					materialPerPin[i] = topRow[x % topRow.Length											   ]; break;
				// SharedAcross spreads the table evenly over the row: column 7 of 10 with 4
				// materials gives 28 / 10 = 2.
				case CableVisuals.MaterialOrder.SharedAcross:					materialPerPin[i] = topRow[x * topRow.Length / topRowPins								   ]; break;
			}
		}

		return materialPerPin;
	}

	private void GenerateSubTransforms()
	{
		// We know how many subsegments there should be, we've got a lot of mesh data,
		// but we need a set of Transforms so we can place plugs at the end points.
		// We spin it out and encode the rotation in the quaternion.

		int subCurveIdx = 0;
		float totalLength = 0.0f;

		for( int s = 0; s < m_transforms.Length - 1; ++s )
		{
			BezierCurve c = GetBezierForSegment( s );

			// Rotational stability analysis
			float cupMax = float.MinValue;
			float crightMax = float.MinValue;

			const int RIGHT_HAND_RULE_TEST_STEPS = 5;

			UnityEngine.Vector3 lastCup = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 lastCright = UnityEngine.Vector3.zero;

			// Five samples build two candidate frames per curve: a right vector from the
			// interpolated up, and an up vector from the interpolated right. The largest reversal
			// between neighbouring samples is tracked for each, and the frame that reverses less
			// orients the sub-segments.
			for( float i = 0.0f; i < 1.0f; i += 1.0f / RIGHT_HAND_RULE_TEST_STEPS )
			{
				UnityEngine.Vector3 cfwd   = c.At(i + (1.0f / RIGHT_HAND_RULE_TEST_STEPS)) - c.At(i);
				UnityEngine.Vector3 cup    = UnityEngine.Vector3.Slerp(m_transforms[s    ].up  , m_transforms[s + 1].up   , i);
				// The first control point's right vector is negated on the first curve, matching
				// the 180° turn given to the first sub-transform below.
				UnityEngine.Vector3 cright = UnityEngine.Vector3.Slerp(m_transforms[s    ].right * (s != 0 ? 1 : -1), m_transforms[s + 1].right, i);
				UnityEngine.Vector3 crightTest = UnityEngine.Vector3.Cross( cup, cfwd );
				crightTest.Normalize();
				UnityEngine.Vector3 cupTest    = UnityEngine.Vector3.Cross( cright, cfwd );
				cupTest         = UnityEngine.Vector3.Cross( cupTest, cfwd );
				cupTest.Normalize();

				if (i > 0.0f)
				{
					cupMax    = UnityEngine.Mathf.Max(cupMax   , -UnityEngine.Vector3.Dot(crightTest, lastCup)   );
					crightMax = UnityEngine.Mathf.Max(crightMax, -UnityEngine.Vector3.Dot(cupTest   , lastCright));
				}

				lastCright = cupTest;
				lastCup    = crightTest;
			}

			bool rotateAroundCright = cupMax < crightMax;


			int numSegs = m_segmentsInSubCurve[s];

			// Earlier curves stop short of t = 1, because the next curve begins at that point. The
			// last curve divides by numSegs - 1: with 11 samples, t runs i / 10 and reaches 1.
			int offForStitching = (s != m_transforms.Length - 2) ? 0 : -1;

			for( int i = 0; i < numSegs; ++i )
			{
				float t = (float)(i) / (numSegs + offForStitching);

				UnityEngine.Transform subT = m_subTransforms[subCurveIdx];
				subT.position = c.At( t );

				if( rotateAroundCright )
				{
					UnityEngine.Vector3 normal = UnityEngine.Vector3.Slerp(m_transforms[s].up, m_transforms[s + 1].up, t);
					normal.Normalize();
					subT.LookAt(c.At( (float)(i + 1) / (numSegs + offForStitching) ), normal);
				}
				else
				{
					UnityEngine.Vector3 cright = UnityEngine.Vector3.Slerp(m_transforms[s].right  * (s != 0 ? 1 : -1), m_transforms[s + 1].right , t);
					cright.Normalize();
					subT.LookAtRight(c.At( (float)(i + 1) / (numSegs + offForStitching) ), cright);
				}

				if (subCurveIdx > 0)
				{
					// Distance back to the previous sub-transform, in parent-scale units, feeds
					// both the collider depth and the running V coordinate. The box is centred
					// half that distance back, so it spans the gap to the previous sample.
					float d = UnityEngine.Vector3.Distance(m_subTransforms[subCurveIdx - 1].position, m_subTransforms[subCurveIdx].position);

					d /= transform.parent.lossyScale.x;

					if (m_createCollision)
					{
						UnityEngine.BoxCollider bc = subT.GetComponent<UnityEngine.BoxCollider>();
						bc.size = bc.size.WithZ(d);
						bc.center = bc.center.WithZ(-d / 2);
					}

					totalLength += d;
				}
				m_v[subCurveIdx] = totalLength / UV_PER_WORLD_DIST;

				++subCurveIdx;
			}
		}

		m_subTransforms[0].rotation = m_transforms[0].rotation; // copy exactly
		m_subTransforms[0].Rotate( new UnityEngine.Vector3( 0.0f, 180.0f, 0.0f ) ); // to keep backwards compatible and work with regenerate.

		m_subTransforms[m_subTransforms.Length - 1].rotation = m_transforms[m_transforms.Length - 1].rotation; // copy exactly
	}

	public void RegenerateMesh()
	{
		// Fresh arrays each time; they are assigned to the mesh at the end in one step.
		UnityEngine.Vector3[] verts   = new UnityEngine.Vector3[ m_numVerts ];
		UnityEngine.Vector3[] normals = new UnityEngine.Vector3[ m_numVerts ];
		UnityEngine.Vector2[] uvs     = new UnityEngine.Vector2[ m_numVerts ];

		GenerateSubTransforms();

		// The extra pass after all wires writes the sleeve block.
		int extra = (m_bundle == CableVisuals.Bundle.Sleeved || m_bundle == CableVisuals.Bundle.PartialSleeved) ? 1 : 0;

		// U shift for the sleeve's right half, the sleeve width expressed as a fraction of half
		// the circumference.
		float sleeveStretch = m_desc.m_sleeveWidth / (3.1415927f * m_desc.m_sleeveRadius);
		
		int vOut = 0;

		for (int p = 0; p < m_pinConnect.Length + extra; ++p)
		{
			bool pin = p < m_pinConnect.Length;
			UnityEngine.Transform parent = this.transform.parent;

			int n = 0;
			int sOff = 0;

			for( int s = 0; s < m_transforms.Length - 1; ++s )
			{
				// In PartialSleeved mode, wires skip the first and last curves, which the sleeve
				// covers. n still advances, but the wire offset index does not.
				bool partialSkip = pin && m_bundle == CableVisuals.Bundle.PartialSleeved && (s == 0 || s == m_transforms.Length - 2);

				for( int i = 0; i < m_segmentsInSubCurve[s]; ++i )
				{
					UnityEngine.Transform subT = m_subTransforms[n];

					UnityEngine.Vector3 p0 = subT.position;
					UnityEngine.Vector3 up = subT.up;
					UnityEngine.Vector3 right = subT.right;

					if( !partialSkip )
					{
						int numPoints = pin ? m_radialPoints : m_radialPointsSleeve;
						for( int j = 0; j < numPoints; ++j )
						{
							// The last point gets roff = 1 at the same angle as the first, closing
							// the seam with separate UVs.
							float roff = (float)(j) / (numPoints - 1);

							float jRot = roff * 2.0f * 3.1415927f;
							UnityEngine.Vector2 circOff = new UnityEngine.Vector2( UnityEngine.Mathf.Sin( jRot ), UnityEngine.Mathf.Cos( jRot ) );

							// Normals come from the unwidened circle, so they stay round even
							// where the sleeve is stretched.
							normals[vOut] = parent.InverseTransformDirection( up * circOff.y + right * circOff.x );

							if( pin )
							{
								// Be wary about Z being the long axis - something I got wrong a few times.
								circOff = circOff * m_desc.m_pinRadius + m_pinOffsets[ p, sOff ];
							}
							else
							{
								circOff = circOff * m_desc.m_sleeveRadius;

								// Hard threshold for snapping... close enough when you can't see the seam really.
								if( circOff.x < -0.001f )
								{
									circOff.x -= m_desc.m_sleeveWidth;
								}
								else if( circOff.x > 0.001f )
								{
									// The sleeve's halves are pushed apart by the sleeve width,
									// giving a flattened cross-section. The right half's U is
									// shifted by sleeveStretch.
									circOff.x += m_desc.m_sleeveWidth;

									roff += sleeveStretch;
								}
							}

							// Positions and normals are stored in parent space.
							verts[vOut] = parent.InverseTransformPoint( p0 + up * circOff.y + right * circOff.x );
							uvs[vOut] = new UnityEngine.Vector2( roff, m_v[n] ); // V is time. U is circumference.

							++vOut;
						}

						if( pin )
						{
							++sOff;
						}
					}

					++n;
				}
			}
		}

		m_mesh.vertices = verts;
		m_mesh.uv = uvs;
		m_mesh.normals = normals;

		m_meshFilter.sharedMesh = null; // recalculate
		m_mesh.RecalculateBounds();
		m_meshFilter.sharedMesh = m_mesh;	
	}

	/// <summary>
	/// Vertices are laid out as consecutive rings of radialPoints each, one ring per segment. Each
	/// quad between rings i and i+1 and points j and j+1 yields two triangles. For example, 13
	/// points and 10 segments give 12 × 9 × 2 = 216 triangles. The list is created on first use, so
	/// several wires sharing a material append to one list.
	/// </summary>
	private void GenerateWireInds(int startId, ref System.Collections.Generic.List<int> outInds, int segments, int radialPoints)
	{
		if (outInds == null)
		{
			outInds = new System.Collections.Generic.List<int>();
		}

		for( int j = 0; j < radialPoints - 1; ++j )
		{
			for( int i = 0; i < segments - 1; ++i )
			{
				// Right handed front facing geometry to match points in circle pointing to +X +Y.
				// 01
				// 23
				// below are offsets from buildStart

				int i1 = j + 1;
				int i2 = i + 1;

				// Clockwise
				// 23
				// 01
				outInds.Add(startId + (i * radialPoints) + (j));
				outInds.Add(startId + (i2 * radialPoints) + (j));
				outInds.Add(startId + (i * radialPoints) + (i1));

				// 31
				// 20
				outInds.Add(startId + (i * radialPoints) + (i1));
				outInds.Add(startId + (i2 * radialPoints) + (j));
				outInds.Add(startId + (i2 * radialPoints) + (i1));
			}
		}
	}
}
