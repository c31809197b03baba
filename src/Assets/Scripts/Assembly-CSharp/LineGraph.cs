/*
 * Draws a scrolling line graph, with an optional gradient fill under the line, as a mesh on a
 * CanvasRenderer it adds to itself. Init sets the horizontal scale and vertical range. SetValues
 * and SetXOffset supply the points and rebuild the mesh, and Update rebuilds it whenever the
 * transform changes. A point whose x equals m_xOffset lands at local x 0, and earlier points run
 * to the left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LineGraph : MonoBehaviour
{
	public Material m_material;

	private CanvasRenderer m_rend;

	private Mesh m_mesh;

	private Material m_rendMat;

	private float m_gradientFill;

	private float m_gradientStrength;

	private float m_scaleX;

	private float m_maxValue;

	private float m_minValue;

	protected float m_xOffset;

	private float m_lineWidth = 1f;

	protected List<Vector3> m_values = new List<Vector3>();

	/// <summary>
	/// Does not rebuild. The new scale and range apply at the next SetValues, SetXOffset or
	/// transform change.
	/// </summary>
	public void Init(float scaleX, float minValue, float maxValue)
	{
		m_scaleX = scaleX;
		m_minValue = minValue;
		m_maxValue = maxValue;
	}

	public void SetXOffset(float ofs)
	{
		m_xOffset = ofs;
		RegenerateMesh();
	}

	/// <summary>
	/// Like SetLineWidth, this only takes effect at the next rebuild.
	/// </summary>
	public void SetGradientFill(float fill, float strength)
	{
		m_gradientFill = fill;
		m_gradientStrength = strength;
	}

	public void SetLineWidth(float width)
	{
		m_lineWidth = width;
	}

	public void SetValues(List<Vector3> values)
	{
		// Keeps the caller's list itself, so later edits to it appear at the next rebuild.
		m_values = values;
		RegenerateMesh();
	}

	private void Awake()
	{
		m_rend = base.gameObject.AddComponent<CanvasRenderer>();
		SetColor(Color.white);
		m_mesh = new Mesh();
		m_rend.SetMesh(m_mesh);
	}

	public void SetColor(Color col)
	{
		// Makes a fresh copy of m_material on each call, so m_material must be assigned before
		// Awake.
		m_rendMat = new Material(m_material);
		m_rendMat.SetColor("_Color", col);
		m_rend.materialCount = 1;
		m_rend.SetMaterial(m_rendMat, 0);
	}

	private void Update()
	{
		if (base.transform.hasChanged)
		{
			RegenerateMesh();
			base.transform.hasChanged = false;
		}
	}

	protected void RegenerateMesh()
	{
		Rect rect = (base.transform as RectTransform).rect;
		int index = 0;
		// Walks back from the newest point to the first one left of -rect.width. That point is
		// kept so the line reaches the left edge. For example, with scale 10, offset 100 and width
		// 200, a point at x 75 maps to -250 and ends the walk.
		for (int valueIndex = m_values.Count - 1; valueIndex >= 0; valueIndex--)
		{
			index = valueIndex;
			if ((0f - (m_xOffset - m_values[valueIndex].x)) * m_scaleX < 0f - rect.width)
			{
				break;
			}
		}
		// This is the number of segments drawn. A single point gives 0 and an empty mesh.
		int visibleCount = m_values.Count - 1 - index;
		m_mesh.Clear();
		if (visibleCount <= 0 || rect.width <= 0f)
		{
			m_rend.SetMesh(null);
			m_rend.SetMesh(m_mesh);
			return;
		}
		List<Vector3> vertices = new List<Vector3>();
		List<Color> colors = new List<Color>();
		// For example, min 0, max 100 and height 50 place a value of 40 at y 20.
		float yScale = rect.height / (m_maxValue - m_minValue);
		int fillVertCount = 0;
		Color fillColor = new Color(1f, 1f, 1f, m_gradientStrength);
		Color fadeColor = new Color(1f, 1f, 1f, 0f);
		// Pass 0 builds the fill and runs only when m_gradientFill is above zero. Pass 1 builds
		// the line.
		int firstPass = ((!(m_gradientFill > 0f)) ? 1 : 0);
		for (int i = firstPass; i < 2; i++)
		{
			bool isFillPass = i == 0;
			Vector3 prevPoint = Vector3.zero;
			for (int j = index; j < m_values.Count; j++)
			{
				Vector3 point = new Vector3((0f - (m_xOffset - m_values[j].x)) * m_scaleX, (m_values[j].y - m_minValue) * yScale, 0f);
				if (isFillPass)
				{
					vertices.Add(point);
					// Each fill column goes from the point down by m_gradientFill, fading from
					// m_gradientStrength alpha to clear.
					vertices.Add(point.WithY(point.y - m_gradientFill));
					colors.Add(fillColor);
					colors.Add(fadeColor);
				}
				else
				{
					Vector3 lineOffset = new Vector3(-1f, 0f, 0f);
					if (j > 0)
					{
						lineOffset = point - prevPoint;
						lineOffset.Normalize();
					}
					if (j < m_values.Count - 1)
					{
						Vector3 nextDir = (new Vector3((0f - (m_xOffset - m_values[j + 1].x)) * m_scaleX, (m_values[j + 1].y - m_minValue) * yScale, 0f) - point).normalized;
						// Incoming and outgoing directions are averaged without renormalising, so
						// the line narrows at sharp bends.
						lineOffset = lineOffset * 0.5f + nextDir * 0.5f;
					}
					// Rotates the direction 90 degrees to get the side offset. The two vertices
					// lie m_lineWidth to either side.
					float x = lineOffset.x;
					lineOffset.x = lineOffset.y;
					lineOffset.y = 0f - x;
					lineOffset *= m_lineWidth;
					vertices.Add(point + lineOffset);
					vertices.Add(point - lineOffset);
					colors.Add(Color.white);
					colors.Add(Color.white);
				}
				prevPoint = point;
			}
			if (isFillPass)
			{
				fillVertCount = vertices.Count;
			}
		}
		int lineVertCount = vertices.Count - fillVertCount;
		m_mesh.SetVertices(vertices);
		m_mesh.SetColors(colors);
		// Both passes add two vertices per point, so they need equal index counts. For example, 4
		// points give 8 vertices, 6 triangles and 18 indices, or 36 with fill.
		int indexCount = (lineVertCount - 2) * 3 * ((!(m_gradientFill > 0f)) ? 1 : 2);
		int[] indices = new int[indexCount];
		int vertOffset = 0;
		int writePos = 0;
		int firstIndexPass = ((!(m_gradientFill > 0f)) ? 1 : 0);
		for (int k = firstIndexPass; k < 2; k++)
		{
			for (int l = 0; l < lineVertCount - 2; l++)
			{
				// Fill vertices come first in the vertex list, so the fill pass starts at offset 0
				// and the line pass starts after them.
				int vertIndex = l + vertOffset;
				indices[writePos++] = vertIndex;
				indices[writePos++] = ((vertIndex % 1 != 0) ? (vertIndex + 2) : (vertIndex + 1));
				indices[writePos++] = ((vertIndex % 1 != 0) ? (vertIndex + 1) : (vertIndex + 2));
			}
			vertOffset += lineVertCount;
		}
		m_mesh.SetIndices(indices, MeshTopology.Triangles, 0);
		// Clears the renderer's mesh and sets the rebuilt one again.
		m_rend.SetMesh(null);
		m_rend.SetMesh(m_mesh);
		Canvas canvas = GetComponentInParent<Canvas>();
		Rect clipRect = (canvas.transform as RectTransform).rect.Union(rect.Transform(base.transform, canvas.transform));
		m_rend.EnableRectClipping(clipRect);
	}
}
