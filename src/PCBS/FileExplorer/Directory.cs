/*
 * Wraps one file-system directory as a clickable explorer row, exposing its name, full path,
 * parent path, subdirectories and matching files. Listings are read through System.IO at each
 * call, so they reflect the disk as it is when asked.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace PCBS.FileExplorer
{
    public class Directory : InteractableRow
    {
        private const string k_nameFormat = "/{0}";
        /// <summary>
        /// Built from the constructor's path; relative paths resolve against the process's current
        /// directory.
        /// </summary>
        private readonly DirectoryInfo m_directoryInfo;

        public Directory(string path, InteractableRow.OnClickCall onClick) : base(onClick)
        {
            m_directoryInfo = new DirectoryInfo(path);
        }

        /// <summary>
        /// Tests the given path's Hidden attribute, not this directory's.
        /// </summary>
        public bool IsHidden(string path)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            return (dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
        }

        public string[] GetDirectoryPaths(bool IncludeHidden = false)
        {
            string[] directories = System.IO.Directory.GetDirectories(GetFullPath());
            // Hidden subdirectories are filtered out unless the caller asks for them.
            if (!IncludeHidden)
            {
                List<string> visibleDirectories = new List<string>();
                for (int i = 0; i < directories.Length; i++)
                {
                    if (!IsHidden(directories[i]))
                        visibleDirectories.Add(directories[i]);
                }
                return visibleDirectories.ToArray();
            }
            return directories;
        }

        public string[] GetFilePaths(string[] filters)
        {
            List<string> filenames = new List<string>();

            string path = GetFullPath();

            if (!string.IsNullOrEmpty(path))
            {
                // Each filter is a search pattern such as "*.png", and results are appended in
                // filter order. A file matching two patterns is therefore listed twice. An empty
                // filter array lists every file.
                if(filters.Length > 0)
                {
                    for (int i = 0; i < filters.Length; i++)
                    {
                        filenames.AddRange(System.IO.Directory.GetFiles(path, filters[i]));
                    }
                }
                else
                {
                    filenames.AddRange(System.IO.Directory.GetFiles(path));
                }
            }

            return filenames.ToArray();
        }

        public string GetParentFullPath()
        {
            if (m_directoryInfo.Parent != null)
            {
                return m_directoryInfo.Parent.FullName;
            }
            else
            {
                // A root directory has no parent and yields an empty string.
                return string.Empty;
            }
        }

        public override string GetName()
        {
            // Non-root names get a leading slash, so "Saves" shows as "/Saves"; a root keeps its
            // name unchanged.
            if (m_directoryInfo.Parent != null)
                return string.Format(k_nameFormat, m_directoryInfo.Name);
            else
                return m_directoryInfo.Name;
        }

        public override string GetFullPath()
        {
            return m_directoryInfo.FullName;
        }
    }
}
