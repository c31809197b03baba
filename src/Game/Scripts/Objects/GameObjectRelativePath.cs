using System;
using System.Collections.Generic;
using UnityEngine;

// Used to store the hierarchy path from one game object to another
[Serializable]
public class GameObjectRelativePath {
	public GameObjectRelativePath(GameObject obj /* e.g. The player workstation camera */ , GameObject parent /* e.g. The Apex PC Build map */) {
		m_path = new List<string>();
		// Names are collected leaf-first and reversed after the loop. The parent's own name is
		// never stored. If obj equals parent, the path is empty and GetFor returns its argument.
		for (;
			  obj && obj != parent;
			  obj = obj.transform.parent.gameObject) {
			m_path.Add(obj.name);
			if (obj.transform.parent == null) {
				// We're not a child of parent
				m_path = null;
				break;
			}
		}

		if (m_path != null) {
			m_path.Reverse();
		}
	}

	public GameObject GetFor(GameObject parent) {
		// Null when obj was not under parent.
		if (m_path == null) return null;

		foreach (var objName in m_path) {
			bool found = false;
			foreach (Transform child in parent.transform) {
				// The first child with a matching name wins, so duplicate sibling names may
				// resolve to another object.
				if (child.name == objName) {
					found = true;
					parent = child.gameObject;
					break;
				}
			}
			if (!found) return null;
		}

		return parent;
	}

	private List<string> m_path;
}
