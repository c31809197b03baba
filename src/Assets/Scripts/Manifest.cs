/*
 * Lists the given parts in a scroll view, one StoredComponent row per part instance, replacing any
 * previous rows; back returns to the previous game state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manifest : MonoBehaviour {
    public ScrollRect m_itemList;
    public StoredComponent m_itemPrefab;

    public void Init(IEnumerable<PartInstance> parts) {
        // Clear list
        foreach (Transform child in m_itemList.content) {
            Destroy(child.gameObject);
        }
        // Fill list
        foreach (PartInstance part in parts) {
            Instantiate(m_itemPrefab, m_itemList.content).Init(part.GetPart());
        }
    }

    public void OnBack() {
        GameController.Get().GoToPreviousState();
    }
}
