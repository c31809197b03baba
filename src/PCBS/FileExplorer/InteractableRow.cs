/*
 * Abstract row model that holds a click callback; OnClick passes the row itself so the owner can
 * tell which row was clicked.
 */
namespace PCBS.FileExplorer
{
    public abstract class InteractableRow
    {
        protected OnClickCall m_onClick;
        public InteractableRow(OnClickCall onClick)
        {
            m_onClick = onClick;
        }

        public void OnClick()
        {
            m_onClick(this);
        }

        /// <summary>
        /// The base name and path are empty; File overrides both.
        /// </summary>
        public virtual string GetName()
        {
            return string.Empty;
        }

        public virtual string GetFullPath()
        {
            return string.Empty;
        }

        public delegate void OnClickCall(InteractableRow onClick);

    }
}
