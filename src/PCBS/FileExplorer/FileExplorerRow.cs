/*
 * Clickable UI row that shows an InteractableRow's name and forwards button clicks to that row's
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PCBS.FileExplorer
{
    public class FileExplorerRow : MonoBehaviour
    {
        [SerializeField]
        private Button m_button;

        [SerializeField]
        private Text m_rowName;

        private InteractableRow m_item;

        private void Awake()
        {
            m_button.onClick.AddListener(ClickOnItem);
        }

        public FileExplorerRow Instantiate(InteractableRow item, Transform parent)
        {
            // Called on the prefab; the clone, not the prefab, receives the item and the label
            // text.
            FileExplorerRow fileExplorerRow = Instantiate(this, parent);
            fileExplorerRow.m_item = item;
            fileExplorerRow.m_rowName.text = item.GetName();
            return fileExplorerRow;
        }

        public void ClickOnItem()
        {
            m_item.OnClick();
        }
    }
}
