/*
 * Reads the first HTML table in a text asset into objects keyed by an "Id" column. The constructor
 * finds the table and reads its first row as the header of property names. NextRow then refills
 * m_columns with each later row's tag-stripped cell text, skipping rows whose first cell starts
 * with "//" and rows that are entirely empty. ReadContents creates one T per row and passes each
 * header/cell pair to ImportProp. The static Get*FromString helpers convert cells and log errors
 * with a caller-supplied location.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class HTMLTableReader {
	private string m_path;
	private string m_html;
	private int m_row;
	/// <summary>
	/// Scan position in m_html. Every search starts here, and the position only moves forward.
	/// </summary>
	private int m_cursor;
	/// <summary>
	/// Index of "&lt;/table&gt;". A row starting past it ends reading.
	/// </summary>
	private int m_endOfTable;

	public List<string> m_columns = new List<string>();

	public HTMLTableReader(TextAsset asset) {
		m_path = asset.name;
		m_html = asset.text;
		FindTable();
	}

	public static Dictionary<string, T> GetContents<T>(TextAsset asset) where T : HTMLTableReadable, new() {
		var r = new HTMLTableReader(asset);
		return r.ReadContents(new Dictionary<string, T>());
	}

	public static Dictionary<string, T> GetContents<T>(TextAsset asset, Dictionary<string, T> dict) where T : HTMLTableReadable, new() {
		var r = new HTMLTableReader(asset);
		return r.ReadContents(dict);
	}

	public static T[] GetContentsArray<T>(TextAsset asset) where T : HTMLTableReadable, new() {
		var r = new HTMLTableReader(asset);
		var dict = r.ReadContents(new Dictionary<string, T>());
		T[] arr = new T[dict.Count];
		dict.Values.CopyTo(arr,0);
		return arr;
	}

	/// <summary>
	/// An unknown value logs an error and returns 0, the first name's index.
	/// </summary>
	public static int GetEnumFromString(GetString errorStack, string[] names, string value) {
		int i = Array.IndexOf(names, value);
		if (i != -1) {
			return i;
		} else {
			Debug.LogErrorFormat("Unknown type {0} in {1}", value, errorStack());
			return 0;
		}
	}

	/// <summary>
	/// Components are 0–255 integers, so "255,0,0" gives (1,0,0). Empty or malformed input gives
	/// black.
	/// </summary>
	public static Color GetColorFromString(GetString errorStack, string value) {
		if (value == string.Empty) return Color.black;
		var parts = value.Split(',');
		if (parts.Length != 3) {
			Debug.LogErrorFormat("Color doesn't have 3 components: '{0}' in {1}", value, errorStack());
			return Color.black;
		}
		return new Color(GetIntFromString(errorStack, parts[0]) / 255f, GetIntFromString(errorStack, parts[1]) / 255f, GetIntFromString(errorStack, parts[2]) / 255f);
	}

	public static bool GetBoolFromString(GetString errorStack, string value) {
		if (value == "Yes") {
			return true;
		} else if (value == "No") {
			return false;
		} else {
			Debug.LogErrorFormat("Boolean type should be 'Yes' or 'No', not '{0}' in {1}", value, errorStack());
			return false;
		}
	}

	public static int GetIntFromString(GetString errorStack, string value) {
		if (value == string.Empty) return 0;

		int i;
		if (int.TryParse(value, out i)) {
			return i;
		} else {
			Debug.LogErrorFormat("{0} is not an integer in {1}", value, errorStack());
			return 0;
		}
	}

	public static float GetFloatFromString(GetString errorStack, string value) {
		if (value == string.Empty) return 0;

		float f;
		if (float.TryParse(value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out f)) {
			return f;
		} else {
			Debug.LogErrorFormat("{0} is not a float in {1}", value, errorStack());
			return 0;
		}
	}

	private Dictionary<string, T> ReadContents<T>(Dictionary<string, T> toDict) where T : HTMLTableReadable, new() {
		// The header is copied before NextRow overwrites m_columns.
		var propStrings = m_columns.ToArray();
		int idIndex = Array.IndexOf(propStrings, "Id");
		if (idIndex == -1) {
			Debug.LogError("No Id column in " + Describe());
			return toDict;
		}
		while (NextRow()) {
			string id = m_columns[idIndex];
			// A duplicate id is logged and skipped, so the first row with that id is kept.
			if (toDict.ContainsKey(id)) {
				Debug.LogError("Id " + id + " is already in use " + Describe());
				continue;
			}
			var entry = new T();

			for (int i = 0; i < propStrings.Length; i++) {
				// Blank header cells are skipped. A row shorter than the header passes an empty
				// string for its missing cells.
				if (propStrings[i] == string.Empty) continue;
				if (i < m_columns.Count && m_columns[i].Trim() != m_columns[i]) {
					// This might be okay, I'm just not sure, so this will *warn* but config won't fail.
					Debug.LogWarningFormat("Trailing or leading white space in cell '{0}' : {1}", m_columns[i], Describe());
				}
				if (i < m_columns.Count) {
					entry.ImportProp(propStrings[i], m_columns[i], Describe);
				} else {
					entry.ImportProp(propStrings[i], string.Empty, Describe);
				}
			}

			toDict[id] = entry;
		}
		return toDict;
	}

	private bool FindTable() {
		if (!AdvancePastNext("table")) {
			Debug.LogError("No table in " + m_path);
			return false;
		}
		m_endOfTable = m_html.IndexOf("</table>", m_cursor);
		m_row = 0;
		NextRow();
		return true;
	}

	public string GetColumn(int index) {
		if (index < m_columns.Count) {
			return m_columns[index];
		} else {
			return string.Empty;
		}
	}

	public string Describe() {
		return m_path + ":Row " + m_row;
	}

	public bool NextRow() {
		while (AdvanceRow()) {
			if (GetColumn(0).StartsWith("//")) {
				// Skip commented-out lines
				continue;
			}
			foreach (var col in m_columns) {
				if (col != string.Empty) {
					return true;
				}
			}
		}
		return false;
	}

	private bool AdvanceRow() {
		m_columns.Clear();
		// Past the end, the cursor is pinned to the table end so later calls also fail.
		if (!AdvancePastNext("tr") || m_cursor > m_endOfTable) {
			m_cursor = m_endOfTable;
			return false;
		}
		++m_row;
		int nextRow = m_html.IndexOf("</tr>", m_cursor);
		// Reads cells until "</tr>". A "</td>" found beyond the row end stops the loop.
		while (m_cursor < nextRow) {
			if (!AdvancePastNext("td")) break;
			int tdEnd = m_html.IndexOf("</td>", m_cursor);
			if (tdEnd > nextRow) break;
			m_columns.Add(RemoveTags(m_html.Substring(m_cursor, tdEnd - m_cursor)));
		}
		m_cursor = nextRow;
		return true;
	}

	private string RemoveTags(string v) {
		return Regex.Replace(v, "<[^>]*>", string.Empty);
	}

	private bool AdvancePastNext(string tag) {
		int tokenStart = m_html.IndexOf("<" + tag, m_cursor);
		if (tokenStart != -1) {
			// Moves past the '>' of the opening tag, so any attributes are skipped.
			m_cursor = m_html.IndexOf('>', tokenStart) + 1;
			return true;
		}
		return false;
	}
}
