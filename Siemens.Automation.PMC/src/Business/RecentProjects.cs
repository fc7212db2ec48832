/*
 * Keeps a most-recent-first list of project name/path pairs, capped at
 * KernelSettings.Default.MaxNumberOfRecentMenuEntries. Add and Remove go through AddInternal and
 * RemoveInternal and raise EntriesChanged only when the list actually changed. Load rebuilds the
 * list from a settings string, and Save writes it back using the same two separators. Paths are
 * matched case-insensitively, so re-adding a path moves it to the front instead of duplicating it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
  public class RecentProjects
  {
    public static readonly string ProjectSeparator = "\n";
    public static readonly string ProjectsSeparator = "\n\n";

    public event EventHandler EntriesChanged;

    private readonly List<KeyValuePair<string, string>> m_Entries = new List<KeyValuePair<string, string>>();

    public int Count { get { return m_Entries.Count; } }

    public void Add(string projectName, string fileName)
    {
      if (AddInternal(projectName, fileName))
      {
        FireEntriesChanged();
      }
    }

    public void Remove(string fileName)
    {
      if (RemoveInternal(fileName))
      {
        FireEntriesChanged();
      }
    }

    public IEnumerable<KeyValuePair<string, string>> GetEntries()
    {
      return m_Entries;
    }

    public IEnumerable<string> GetNames()
    {
      return m_Entries.Select(x => x.Key);
    }

    public IEnumerable<string> GetPaths()
    {
      return m_Entries.Select(x => x.Value);
    }

    /// <summary>
    /// Blocks are separated by ProjectsSeparator, and name and path within a block by
    /// ProjectSeparator. Blocks are stored newest first and are reversed here because AddInternal
    /// inserts at the front: "A\na\n\nB\nb" adds B, then A, and ends as [A, B]. A one-line block is
    /// taken as a path and named after its file name. EntriesChanged fires even if nothing was
    /// added.
    /// </summary>
    public void Load(string settings)
    {
      m_Entries.Clear();
      foreach (string entry in settings.Split(new[] { ProjectsSeparator }, StringSplitOptions.RemoveEmptyEntries).Reverse())
      {
        string[] project = entry.Split(new[] { ProjectSeparator }, StringSplitOptions.RemoveEmptyEntries);
        if (project.Length > 1)
        {
          AddInternal(project[0], project[1]);
        }
        else
        {
          AddInternal(project[0]);
        }
      }

      FireEntriesChanged();
    }

    public string Save()
    {
      return m_Entries.Select(x => string.Format("{0}{1}{2}", x.Key, ProjectSeparator, x.Value)).ToString(ProjectsSeparator);
    }

    private bool AddInternal(string fileName)
    {
      if (!string.IsNullOrEmpty(fileName))
      {
        string projectName = System.IO.Path.GetFileNameWithoutExtension(fileName);
        return AddInternal(projectName, fileName);
      }
      else
        return false;
    }

    private bool AddInternal(string projectName, string fileName)
    {
      if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(fileName))
      {
        RemoveInternal(fileName);
        m_Entries.Insert(0, new KeyValuePair<string, string>(projectName, fileName));
        if (m_Entries.Count > KernelSettings.Default.MaxNumberOfRecentMenuEntries)
        {
          // Each add grows the list by at most one, so removing the single entry past the limit
          // brings it back to the cap.
          m_Entries.RemoveAt(KernelSettings.Default.MaxNumberOfRecentMenuEntries);
        }

        return true;
      }
      else
        return false;
    }

    private bool RemoveInternal(string fileName)
    {
      int index = m_Entries.FindIndex(x => string.Compare(x.Value, fileName, true) == 0);
      if (index != -1)
      {
        m_Entries.RemoveAt(index);
        return true;
      }
      else
        return false;
    }

    private void FireEntriesChanged()
    {
      if (EntriesChanged != null)
      {
        EntriesChanged(this, null);
      }
    }
  }
}
