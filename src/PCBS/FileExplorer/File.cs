/*
 * Row model for a single file in the explorer list, giving its name and full path from a FileInfo
 * that is built only when the path exists.
 */
using System.IO;

namespace PCBS.FileExplorer
{
    public class File : InteractableRow
    {
        private FileInfo m_file;

        public File (string path, OnClickCall onClick) : base(onClick)
        {
            if (Tools.FileExists(path))
            {
                m_file = new FileInfo(path);
            }
        }

        public override string GetName()
        {
            return m_file.Name;
        }

        public override string GetFullPath()
        {
            return m_file.FullName;
        }
    }
}
