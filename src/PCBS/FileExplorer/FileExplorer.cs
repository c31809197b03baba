/*
 * A Unity file browser that first lists the logical drives, then the subfolders and files of
 * whichever folder row is clicked, and rebuilds the UI rows each time. Directory and File row
 * models are created with this component's SetCurrentDirectory or SetSelectedFile as their click
 * callback, so FileExplorerRow clicks come back here. The current folder and the selected file are
 * kept in fields. Choosing a different file raises FileSelectedEvent, after which callers can read
 * the file's name or a decoded sprite preview. The path label is blanked while the drive list is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace PCBS.FileExplorer
{
    public class FileExplorer : MonoBehaviour
    {
        [SerializeField]
        private FileExplorerRow m_rowPrefab;
        [SerializeField]
        private Transform m_container;
        [SerializeField]
        private Text m_currentPathLabel;
        [SerializeField]
        private Button m_goToParent;

        /// <summary>
        /// Passed to Directory.GetFilePaths; an empty array means no extension filter is applied
        /// (see IsExtensionFilterEnabled).
        /// </summary>
        [SerializeField]
        private string[] m_fileFilters;
        [SerializeField]
        private bool m_showHiddenDirectories;
        public event EventHandler FileSelectedEvent;

        
        private Directory m_currentDirectory;
        private File m_selectedFile;

        /// <summary>
        /// Live row objects under m_container; ClearRows destroys them and empties this list before
        /// each reload.
        /// </summary>
        private List<FileExplorerRow> m_rows = new List<FileExplorerRow>();

        private void Start()
        {
            if (m_goToParent)
            {
                m_goToParent.onClick.AddListener(GoToParentDirectory);
            }

            LoadLogicalDrives();
        }

        private void ClearRows()
        {
            // DestroyImmediate removes the old rows at once, so they are gone from the container
            // before the replacement rows are instantiated in the same frame.
            for (int i = m_rows.Count - 1; i >= 0; i--)
            {
                DestroyImmediate(m_rows[i].gameObject);
            }

            m_rows.Clear();
        }

        public Directory CreateDirectoryRow(string directoryPath)
        {
            if (Tools.DirectoryExists(directoryPath))
            {
                // Clicking this row calls SetCurrentDirectory with it; null is returned for empty
                // or missing paths.
                return new Directory(directoryPath, SetCurrentDirectory);
            }

            return null;
        }

        public File CreateFileRow(string filePath)
        {
            return new File(filePath, SetSelectedFile);
        }

        /// <summary>
        /// Attempts to access parent directory from currentDirectory; if it has no parent, the logical drives are loaded instead.
        /// </summary>
        private void GoToParentDirectory()
        {
            // If no folder has been opened yet, the drive list is already showing and the button
            // does nothing. At a drive root the parent path is empty, so the drive list is
            // reloaded; m_currentDirectory still holds the root, so pressing again just reloads
            // the drives.
            if (m_currentDirectory != null)
            {
                string parentPath = m_currentDirectory.GetParentFullPath();

                if (!string.IsNullOrEmpty(parentPath))
                {
                    SetCurrentDirectory(CreateDirectoryRow(parentPath));
                }
                else
                {
                    LoadLogicalDrives();
                }
            }
        }

        private void LoadLogicalDrives()
        {
            ClearRows();
            string[] drives = System.IO.Directory.GetLogicalDrives();
            for (int i = 0; i < drives.Length; i++)
            {
                Directory row = CreateDirectoryRow(drives[i]);
                if (row != null)
                {
                    m_rows.Add(InstantiateRow(row));
                }
            }

            SetLabelPathText(string.Empty);
        }

        private void LoadCurrentDirectoryRows()
        {
            if (m_currentDirectory != null)
            {
                ClearRows();

                // Folders are added before files so they appear first in the list.
                List<InteractableRow> rows = new List<InteractableRow>();
                rows.AddRange(GetCurrentDirectories());
                rows.AddRange(GetCurrentFiles());

                for (int i = 0; i < rows.Count; i++)
                {
                    m_rows.Add(InstantiateRow(rows[i]));
                }
                m_rows.TrimExcess();
            }
        }

        private FileExplorerRow InstantiateRow(InteractableRow rowInfo)
        {
            return m_rowPrefab.Instantiate(rowInfo, m_container);
        }

        public bool IsExtensionFilterEnabled()
        {
            // True when at least one filter is configured.
            return m_fileFilters.Length > 0;
        }

        private Directory[] GetCurrentDirectories()
        {
            string[] directories = m_currentDirectory.GetDirectoryPaths(m_showHiddenDirectories);
            Directory[] dirInfos = new Directory[directories.Length];
            for (int i = 0; i < dirInfos.Length; i++)
            {
                dirInfos[i] = CreateDirectoryRow(directories[i]);
            }
            return dirInfos;
        }

        private File[] GetCurrentFiles()
        {
            string[] filePaths = m_currentDirectory.GetFilePaths(m_fileFilters);
            File[] fileInfos = new File[filePaths.Length];
            for (int i = 0; i < fileInfos.Length; i++)
            {
                fileInfos[i] = CreateFileRow(filePaths[i]);
            }
            return (fileInfos);
        }

        /// <summary>
        /// Returns selected file.
        /// </summary>
        public File GetSelectedFile()
        {
            return m_selectedFile;
        }

        public string GetSelectedFileName()
        {
            if (m_selectedFile != null)
                return m_selectedFile.GetName();
            return string.Empty;
        }

        public Sprite GetSelectedFilePreview()
        {
            if (m_selectedFile != null)
            {
                // The file is read and decoded again on each call; the result is null when nothing
                // is selected or when the bytes cannot be decoded as an image.
                return Tools.LoadSpriteFromFilePath(m_selectedFile.GetFullPath());
            }
            return null;
        }

        private void SetCurrentDirectory(InteractableRow newDirectory)
        {
            // Typed as InteractableRow to match the OnClickCall delegate; rows that are not
            // Directory instances are ignored.
            Directory info = newDirectory as Directory;
            if (info != null)
            {
                m_currentDirectory = info;
                LoadCurrentDirectoryRows();

                SetLabelPathText(m_currentDirectory.GetFullPath());
            }
        }

        private void SetSelectedFile(InteractableRow item)
        {
            File file = item as File;
            // The comparison is by reference, and every reload builds new File objects, so
            // clicking the same path after leaving the folder and coming back still raises the
            // event.
            if (file != null && (file != m_selectedFile))
            {
                m_selectedFile = file;
                if (FileSelectedEvent != null)
                {
                    FileSelectedEvent(this, EventArgs.Empty);
                }
            }
        }

        private void SetLabelPathText(string path)
        {
            if (m_currentPathLabel)
            {
                m_currentPathLabel.text = path; 
            }
        }
    }
}
