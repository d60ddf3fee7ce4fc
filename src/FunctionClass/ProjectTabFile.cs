/*
 * Keeps a list of project entries, each a name and a directory, read from and written back to a
 * text file with one "name|directory" line per entry. Each constructor loads the file at once.
 * Callers change the list with the add and delete methods, then call Save or SaveProject to
 * rewrite the whole file from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using TelveVik.DataSturct;

namespace TelveVik.FunctionClass
{
    public class ProjectTabInfo
    {
        public string Name;
        public string Directory;

        public ProjectTabInfo()
        { }
    }
    public class ProjectTabFile
    {
        List<ProjectTabInfo> m_TalsaTecProjects;
        string m_ProjectTabFilePath;
        public ProjectTabInfo[] ProjectsArray
        {
            // ToArray gives a new array, but its elements are the stored instances, so editing one
            // changes the list.
            get { return m_TalsaTecProjects.ToArray(); }
        }
        public ProjectTabFile()
        {
            m_TalsaTecProjects = new List<ProjectTabInfo>();
            m_ProjectTabFilePath = TalsaTecSys.ProjectsTabFilePath;
            LoadProjectsTabFile();
        }
        public ProjectTabFile(string filePath)
        {
            m_TalsaTecProjects = new List<ProjectTabInfo>();
            m_ProjectTabFilePath = filePath;
            LoadProjectsTabFile();
        }
        private void LoadProjectsTabFile()
        {
            // Clearing first keeps a reload from duplicating entries.
            m_TalsaTecProjects.Clear();
            ProjectTabInfo projInfo;
            string tabFileDir;
            // Any exception, such as a missing file or a line with no '|' (nameInfo[1] then
            // throws), ends loading silently and keeps the entries read so far.
            try
            {
                using (StreamReader sr = new StreamReader(m_ProjectTabFilePath))
                {
                    string currentLine;
                    while (!sr.EndOfStream)
                    {
                        currentLine = sr.ReadLine();
                        string[] nameInfo = currentLine.Split('|');
                        projInfo = new ProjectTabInfo();
                        projInfo.Name = nameInfo[0];
                        projInfo.Directory = nameInfo[1];
                        // Example: "Alpha|D:\old" with D:\old gone and the tab file in C:\tabs is
                        // retried as C:\tabs\Alpha.
                        if (!Directory.Exists(projInfo.Directory))
                        {
                            tabFileDir = Path.GetDirectoryName(m_ProjectTabFilePath);
                            if (Directory.Exists(tabFileDir + "\\" + projInfo.Name))
                                projInfo.Directory = tabFileDir + "\\" + projInfo.Name;
                        }
                        // An entry is kept only if "<Directory>\<Name>.mprh" exists, so stale
                        // entries drop out on load.
                        if (File.Exists(projInfo.Directory + "\\" + projInfo.Name + ".mprh"))
                            m_TalsaTecProjects.Add(projInfo);
                    }
                }
            }
            catch
            {
            }
        }
        public bool Save()
        {
            string projPath;
            try
            {
                using (StreamWriter sw = new StreamWriter(m_ProjectTabFilePath))
                {
                    // The current project goes on the first line, its name being the file name
                    // without extension.
                    if (!string.IsNullOrEmpty(TalsaTecSys.CurrentProjectPath))
                    {
                        sw.WriteLine(Path.GetFileNameWithoutExtension(TalsaTecSys.CurrentProjectPath) + "|" + Path.GetDirectoryName(TalsaTecSys.CurrentProjectPath));
                    }
                    foreach (ProjectTabInfo projInfo in m_TalsaTecProjects)
                    {
                        projPath = projInfo.Directory + "\\" + projInfo.Name + ".mprh";
                        // Exact string comparison skips the current project's own entry, so it is
                        // written only once, at the top.
                        if (projPath == TalsaTecSys.CurrentProjectPath) continue;
                        sw.WriteLine(projInfo.Name + "|" + projInfo.Directory);
                    }
                }
            }
            catch
            {
                // Any failure while opening or writing returns false.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike Save, this writes the list as it stands, with no current-project line.
        /// </summary>
        public bool SaveProject()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(m_ProjectTabFilePath))
                {
                    foreach (ProjectTabInfo projInfo in m_TalsaTecProjects)
                    {
                        sw.WriteLine(projInfo.Name + "|" + projInfo.Directory);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        public bool AddProjectInfo(ProjectTabInfo Info)
        {
            // An entry counts as a duplicate only when both name and directory match exactly; the
            // passed instance itself is stored.
            if (-1 == m_TalsaTecProjects.FindIndex(delegate(ProjectTabInfo i)
            {
                return i.Name == Info.Name && i.Directory == Info.Directory;
            }))
            {
                m_TalsaTecProjects.Add(Info);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each entry is copied into a new instance and added with no duplicate check.
        /// </summary>
        public void AddProjectInfo(ProjectTabInfo[] Info)
        {
            ProjectTabInfo tabInfo;
            foreach (ProjectTabInfo info in Info)
            {
                tabInfo = new ProjectTabInfo();
                tabInfo.Name = info.Name;
                tabInfo.Directory = info.Directory;
                m_TalsaTecProjects.Add(tabInfo);
            }
        }
        public void DeleteProjectInfo(ProjectTabInfo Info)
        {
            // Only the first entry matching both fields is removed; with no match the list is
            // unchanged.
            int idx = m_TalsaTecProjects.FindIndex(delegate(ProjectTabInfo i)
            {
                return i.Name == Info.Name && i.Directory == Info.Directory;
            });
            if (-1 != idx)
                m_TalsaTecProjects.RemoveAt(idx);
        }

    }
}
