/*
 * Stateless helpers, most of them extension methods, for random picks, hierarchy searches, box,
 * rect and ray geometry, scrolling a ScrollRect to an item, checking for a focused text field,
 * vector and colour shorthands, PNG saving, and bool arrays in PlayerPrefs. ScrollTo uses the Rect
 * Transform helper to bring the item into content space. All randomness comes from
 * UnityEngine.Random, so it follows that generator's seed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class UnityExt {

	// Random choice

	public static T ChooseRandom<T>(this IEnumerable<T> seq) {
		// A sequence that is already a list is indexed as it is, and any other sequence is copied
		// once; empty input gives default(T).
		IList<T> list = seq as IList<T> ?? seq.ToList();
		if (list.Count == 0) {
			return default(T);
		}
		// The int overload of Random.Range excludes its maximum, so any index from 0 to Count - 1
		// can come up.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	// Picks from an ordered sequence, the last element being `slope` times as likely as the first.
	public static T ChooseRandomSlope<T>(this IEnumerable<T> seq, float slope) {
		IList<T> list = seq as IList<T> ?? seq.ToList();
		if (list.Count <= 1) {
			return list.Count == 0 ? default(T) : list[0];
		}
		// Element i weighs 1 + step * i, rising evenly from 1 to slope, and total is the sum of
		// those weights; for example, three elements with slope 3 give weights 1, 2 and 3 and a
		// total of 3 + 1 * 3 * 2 / 2 = 6.
		float step = (slope - 1f) / (list.Count - 1);
		float total = list.Count + step * list.Count * (list.Count - 1) / 2f;
		float pick = UnityEngine.Random.Range(0f, total);
		for (int i = 0; i < list.Count; i++) {
			// Weights are taken off in order until pick goes below zero: in the example, pick 2.5
			// leaves 1.5 and then -0.5, so the second element is chosen.
			pick -= 1f + step * i;
			if (pick < 0f) {
				return list[i];
			}
		}
		// The float Random.Range can return total itself, which leaves pick at exactly zero after
		// the loop.
		return list[list.Count - 1];
	}

	public static T RemoveRandom<T>(this List<T> list) {
		if (list.Count == 0) {
			return default(T);
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}

	// Hierarchy and components

	public static void DestroyAllChildren(this Transform t) {
		for (int i = t.childCount - 1; i >= 0; i--) {
			UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
		}
	}

	public static T GetOrAddComponent<T>(this GameObject go) where T : Component {
		T component = go.GetComponent<T>();
		if (component == null) {
			component = go.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// Starts at t itself and climbs to the root, returning the nearest match; with includeInactive
	/// false, inactive objects are skipped, but their parents are still searched.
	/// </summary>
	public static T GetComponentInParent<T>(Transform t, bool includeInactive) where T : Component {
		for (; t != null; t = t.parent) {
			if (!includeInactive && !t.gameObject.activeInHierarchy) {
				continue;
			}
			T component = t.GetComponent<T>();
			if (component != null) {
				return component;
			}
		}
		return null;
	}

	public static RectTransform rectTransform(this GameObject go) {
		return go.transform as RectTransform;
	}

	public static RectTransform rectTransform(this Transform t) {
		return t as RectTransform;
	}

	public static string GetPath(Transform t) {
		StringBuilder path = new StringBuilder(t.name);
		for (Transform p = t.parent; p != null; p = p.parent) {
			path.Insert(0, p.name + "/");
		}
		return path.ToString();
	}

	// World-space bounds of the renderers under the object; false if there are none.
	public static bool GetBounds(this GameObject go, ref Bounds bounds) {
		// The first renderer's bounds replace the caller's value instead of growing it; with no
		// renderers, bounds keeps what was passed in and the result is false.
		bool found = false;
		foreach (Renderer rend in go.GetComponentsInChildren<Renderer>()) {
			if (!found) {
				bounds = rend.bounds;
				found = true;
			} else {
				bounds.Encapsulate(rend.bounds);
			}
		}
		return found;
	}

	public static Vector3[] GetWorldCorners(this BoxCollider bc) {
		Vector3[] corners = new Vector3[8];
		Vector3 extents = bc.size / 2f;
		int i = 0;
		// z changes fastest, then y, then x: corner 0 is (-,-,-), 1 is (-,-,+), 2 is (-,+,-) and 7
		// is (+,+,+), all in world space with the transform's rotation and scale applied.
		for (int x = -1; x <= 1; x += 2) {
			for (int y = -1; y <= 1; y += 2) {
				for (int z = -1; z <= 1; z += 2) {
					corners[i++] = bc.transform.TransformPoint(bc.center + new Vector3(x * extents.x, y * extents.y, z * extents.z));
				}
			}
		}
		return corners;
	}

	// Points the forward axis at `target`, turning about it so that the right axis follows `right`.
	public static void LookAtRight(this Transform t, Vector3 target, Vector3 right) {
		Vector3 forward = target - t.position;
		if (forward.sqrMagnitude < 1e-12f) {
			return;
		}
		// LookRotation's right axis is up × forward, which with up = forward × right is the part
		// of right at right angles to forward, so right need not be exactly perpendicular; if
		// right runs along forward, up is zero and world up is used instead.
		Vector3 up = Vector3.Cross(forward, right);
		if (up.sqrMagnitude < 1e-12f) {
			t.rotation = Quaternion.LookRotation(forward);
		} else {
			t.rotation = Quaternion.LookRotation(forward, up);
		}
	}

	public static void SwapMaterial(Renderer rend, Material from, Material to) {
		Material[] materials = rend.sharedMaterials;
		for (int i = 0; i < materials.Length; i++) {
			if (materials[i] == from) {
				materials[i] = to;
			}
		}
		rend.sharedMaterials = materials;
	}

	// UI

	public static List<RaycastResult> Raycast(this GraphicRaycaster raycaster, Vector2 screenPos) {
		PointerEventData data = new PointerEventData(EventSystem.current);
		data.position = screenPos;
		List<RaycastResult> results = new List<RaycastResult>();
		raycaster.Raycast(data, results);
		return results;
	}

	// Scrolls the least distance that brings `target` (a child of the content) into view.
	public static void ScrollTo(this ScrollRect scroll, GameObject target) {
		RectTransform content = scroll.content;
		RectTransform view = scroll.viewport != null ? scroll.viewport : scroll.transform as RectTransform;
		RectTransform item = target.transform as RectTransform;
		if (content == null || view == null || item == null) {
			return;
		}
		Rect contentRect = content.rect;
		Rect viewRect = view.rect;
		Rect itemRect = item.rect.Transform(item, content);
		Vector2 pos = scroll.normalizedPosition;
		float overflowX = contentRect.width - viewRect.width;
		if (scroll.horizontal && overflowX > 0f) {
			// left is the content x currently at the viewport's left edge; for example, content
			// 1000 wide, a view 400 wide and pos.x 0.5 give overflow 600 and left = xMin + 300.
			float left = contentRect.xMin + pos.x * overflowX;
			// An item cut off on one side is aligned to that edge, and xMin is tested first, so an
			// item wider than the view shows its left end; the vertical pass tests yMax first, so
			// a tall item shows its top, and Clamp01 covers items reaching past the content.
			if (itemRect.xMin < left) {
				left = itemRect.xMin;
			} else if (itemRect.xMax > left + viewRect.width) {
				left = itemRect.xMax - viewRect.width;
			}
			pos.x = Mathf.Clamp01((left - contentRect.xMin) / overflowX);
		}
		float overflowY = contentRect.height - viewRect.height;
		if (scroll.vertical && overflowY > 0f) {
			float bottom = contentRect.yMin + pos.y * overflowY;
			if (itemRect.yMax > bottom + viewRect.height) {
				bottom = itemRect.yMax - viewRect.height;
			} else if (itemRect.yMin < bottom) {
				bottom = itemRect.yMin;
			}
			pos.y = Mathf.Clamp01((bottom - contentRect.yMin) / overflowY);
		}
		scroll.normalizedPosition = pos;
	}

	public static bool GameHasFocus() {
		// False while the window lacks focus or a selected legacy or TextMesh Pro input field is
		// focused; true when nothing is selected or no EventSystem exists.
		if (!Application.isFocused) {
			return false;
		}
		EventSystem events = EventSystem.current;
		GameObject selected = events == null ? null : events.currentSelectedGameObject;
		if (selected == null) {
			return true;
		}
		InputField input = selected.GetComponent<InputField>();
		if (input != null && input.isFocused) {
			return false;
		}
		TMPro.TMP_InputField tmpInput = selected.GetComponent<TMPro.TMP_InputField>();
		return tmpInput == null || !tmpInput.isFocused;
	}

	// Rects

	public static Vector2 GetPos(this Rect r, float x, float y) {
		return new Vector2(r.xMin + r.width * x, r.yMin + r.height * y);
	}

	// The rect, given in the local space of `from`, as seen in the local space of `to`.
	public static Rect Transform(this Rect r, Transform from, Transform to) {
		// Each corner (i & 1 picks x, i >> 1 picks y) goes through world space into to's local
		// space, and the result bounds all four, so a rotation between the two spaces gives a
		// larger rect than the original.
		Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
		Vector2 max = new Vector2(float.MinValue, float.MinValue);
		for (int i = 0; i < 4; i++) {
			Vector3 corner = to.InverseTransformPoint(from.TransformPoint(r.GetPos(i & 1, i >> 1)));
			min = Vector2.Min(min, corner);
			max = Vector2.Max(max, corner);
		}
		return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
	}

	public static Rect Encapsulate(this Rect r, Rect other) {
		return Rect.MinMaxRect(Mathf.Min(r.xMin, other.xMin), Mathf.Min(r.yMin, other.yMin),
			Mathf.Max(r.xMax, other.xMax), Mathf.Max(r.yMax, other.yMax));
	}

	public static Rect Union(this Rect r, Rect other) {
		return r.Encapsulate(other);
	}

	// Vectors and colours

	public static Vector2 WithX(this Vector2 v, float x) {
		return new Vector2(x, v.y);
	}

	public static Vector2 WithY(this Vector2 v, float y) {
		return new Vector2(v.x, y);
	}

	public static Vector3 WithX(this Vector3 v, float x) {
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 WithY(this Vector3 v, float y) {
		return new Vector3(v.x, y, v.z);
	}

	public static Vector3 WithZ(this Vector3 v, float z) {
		return new Vector3(v.x, v.y, z);
	}

	public static Vector2 xy(this Vector3 v) {
		return new Vector2(v.x, v.y);
	}

	public static Vector2 xz(this Vector3 v) {
		return new Vector2(v.x, v.z);
	}

	public static Vector3 xyz(this Vector4 v) {
		return new Vector3(v.x, v.y, v.z);
	}

	public static Vector3 Div(Vector3 a, Vector3 b) {
		return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
	}

	// Index of the axis with the largest magnitude.
	public static int MaxDim(this Vector3 v) {
		Vector3 a = new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		return a.x >= a.y ? (a.x >= a.z ? 0 : 2) : (a.y >= a.z ? 1 : 2);
	}

	// Index of the axis with the smallest magnitude.
	public static int MinDim(this Vector3 v) {
		Vector3 a = new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		return a.x <= a.y ? (a.x <= a.z ? 0 : 2) : (a.y <= a.z ? 1 : 2);
	}

	public static bool TestSphere(Ray ray, Vector3 centre, float radius) {
		Vector3 dir = ray.direction.normalized;
		// along is the distance to the point on the ray nearest the centre, clamped at zero so
		// that a sphere behind the origin is measured from the origin; for example, a ray along +x
		// from the origin, centre (3, 1, 0) and radius 1 give along 3 and squared distance 1,
		// which is a hit.
		float along = Mathf.Max(0f, Vector3.Dot(centre - ray.origin, dir));
		return (ray.origin + dir * along - centre).sqrMagnitude <= radius * radius;
	}

	public static Color WithAlpha(this Color c, float a) {
		return new Color(c.r, c.g, c.b, a);
	}

	// 0xRRGGBB
	public static Color NewColour(int rgb) {
		// For example, 0xFF8000 gives r 1, g 128/255 and b 0; alpha is always 1, and bits above
		// the lowest 24 are ignored.
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
	}

	// Files and preferences

	public static void SavePNG(Texture2D tex, string path) {
		File.WriteAllBytes(path, tex.EncodeToPNG());
	}

	// A bool array is kept as one string of '0' and '1'; a missing or shorter entry leaves the rest of the array as it is.
	public static void Prefs_GetBoolArray(string key, bool[] values) {
		if (values == null || !PlayerPrefs.HasKey(key)) {
			return;
		}
		string stored = PlayerPrefs.GetString(key);
		// A shorter stored string sets only the first entries, extra characters are ignored, and
		// any character but '1' reads as false.
		for (int i = 0; i < values.Length && i < stored.Length; i++) {
			values[i] = stored[i] == '1';
		}
	}

	public static void Prefs_SetBoolArray(string key, bool[] values) {
		if (values == null) {
			return;
		}
		StringBuilder stored = new StringBuilder(values.Length);
		foreach (bool value in values) {
			stored.Append(value ? '1' : '0');
		}
		PlayerPrefs.SetString(key, stored.ToString());
	}
}
