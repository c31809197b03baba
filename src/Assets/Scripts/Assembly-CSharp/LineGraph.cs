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
		for (int num = m_values.Count - 1; num >= 0; num--)
		{
			index = num;
			if ((0f - (m_xOffset - m_values[num].x)) * m_scaleX < 0f - rect.width)
			{
				break;
			}
		}
		int num2 = m_values.Count - 1 - index;
		m_mesh.Clear();
		if (num2 <= 0 || rect.width <= 0f)
		{
			m_rend.SetMesh(null);
			m_rend.SetMesh(m_mesh);
			return;
		}
		List<Vector3> list = new List<Vector3>();
		List<Color> list2 = new List<Color>();
		float num3 = rect.height / (m_maxValue - m_minValue);
		int num4 = 0;
		Color color = new Color(1f, 1f, 1f, m_gradientStrength);
		Color color2 = new Color(1f, 1f, 1f, 0f);
		int num5 = ((!(m_gradientFill > 0f)) ? 1 : 0);
		for (int i = num5; i < 2; i++)
		{
			bool flag = i == 0;
			Vector3 vector = Vector3.zero;
			for (int j = index; j < m_values.Count; j++)
			{
				Vector3 vector2 = new Vector3((0f - (m_xOffset - m_values[j].x)) * m_scaleX, (m_values[j].y - m_minValue) * num3, 0f);
				if (flag)
				{
					list.Add(vector2);
					list.Add(vector2.WithY(vector2.y - m_gradientFill));
					list2.Add(color);
					list2.Add(color2);
				}
				else
				{
					Vector3 vector3 = new Vector3(-1f, 0f, 0f);
					if (j > 0)
					{
						vector3 = vector2 - vector;
						vector3.Normalize();
					}
					if (j < m_values.Count - 1)
					{
						Vector3 vector4 = (new Vector3((0f - (m_xOffset - m_values[j + 1].x)) * m_scaleX, (m_values[j + 1].y - m_minValue) * num3, 0f) - vector2).normalized;
						vector3 = vector3 * 0.5f + vector4 * 0.5f;
					}
					float x = vector3.x;
					vector3.x = vector3.y;
					vector3.y = 0f - x;
					vector3 *= m_lineWidth;
					list.Add(vector2 + vector3);
					list.Add(vector2 - vector3);
					list2.Add(Color.white);
					list2.Add(Color.white);
				}
				vector = vector2;
			}
			if (flag)
			{
				num4 = list.Count;
			}
		}
		int num6 = list.Count - num4;
		m_mesh.SetVertices(list);
		m_mesh.SetColors(list2);
		int num7 = (num6 - 2) * 3 * ((!(m_gradientFill > 0f)) ? 1 : 2);
		int[] array = new int[num7];
		int num8 = 0;
		int num9 = 0;
		int num10 = ((!(m_gradientFill > 0f)) ? 1 : 0);
		for (int k = num10; k < 2; k++)
		{
			for (int l = 0; l < num6 - 2; l++)
			{
				int num11 = l + num8;
				array[num9++] = num11;
				array[num9++] = ((num11 % 1 != 0) ? (num11 + 2) : (num11 + 1));
				array[num9++] = ((num11 % 1 != 0) ? (num11 + 1) : (num11 + 2));
			}
			num8 += num6;
		}
		m_mesh.SetIndices(array, MeshTopology.Triangles, 0);
		m_rend.SetMesh(null);
		m_rend.SetMesh(m_mesh);
		Canvas componentInParent = GetComponentInParent<Canvas>();
		Rect rect2 = (componentInParent.transform as RectTransform).rect.Union(rect.Transform(base.transform, componentInParent.transform));
		m_rend.EnableRectClipping(rect2);
	}
}
