/*
 * Locates a project for a PLC id, either at a given new-style file path or in one of several older
 * versioned subfolders under a root, and reports whether conversion from the older location is
 * needed. Each query checks the file system again, so the results follow files created or moved
 * after construction.
 */
using System.Collections.Generic;
using System.IO;

namespace Siemens.Automation.PMC.Business.Conversion
{
    public class ProjectInfoTci
    {
        /// <summary>
        /// Searched in this order and the first folder holding the file wins, so entries earlier in
        /// the list take precedence.
        /// </summary>
        private static readonly List<string> s_PmcProjectDirectoriesInStep7 = new List<string>
        {
            "powerconfig V3.16", "powerconfig V3.15", "powerconfig V3.9", "powerconfig V3.8", "powerconfig V3.7",
            "powerconfig V3.6",
            "powerconfig V3.5", "powerconfig V3.4", "powerconfig V3.3", "powerconfig V3.2", "powerconfig V3.1",
            "powerconfig V3.0",
            "SENTRON powerconfig"
        };

        private readonly string m_ProjectFileName;

        private readonly string m_ProjectRoot;

        private readonly string m_PlcId;

        public ProjectInfoTci(string projectFileName, string projectRoot, string plcId)
        {
            m_ProjectFileName = projectFileName;
            m_ProjectRoot = projectRoot;
            m_PlcId = plcId;
        }

        public bool ProjectExists
        {
            // True when either the new file or an old one exists.
            get { return File.Exists(m_ProjectFileName) || (string.IsNullOrEmpty(GetOldProjectFileName()) == false); }
        }

        internal bool IsConversionNecessary
        {
            get
            {
                // Conversion is needed only when a new file name is set, that file does not exist
                // yet, and an old file was found.
                return string.IsNullOrEmpty(m_ProjectFileName) == false
                       && File.Exists(m_ProjectFileName) == false
                       && string.IsNullOrEmpty(GetOldProjectFileName()) == false;
            }
        }

        internal string ProjectFileName
        {
            get { return m_ProjectFileName; }
        }

        internal string ProjectRoot
        {
            get { return m_ProjectRoot; }
        }

        internal string PlcId
        {
            get { return m_PlcId; }
        }

        internal string GetProjectFileName()
        {
            // Once the new file exists it is preferred over any old one.
            if (File.Exists(m_ProjectFileName))
            {
                return m_ProjectFileName;
            }

            return GetOldProjectFileName();
        }

        private string GetOldProjectFileName()
        {
            foreach (var directoryInStep7 in s_PmcProjectDirectoriesInStep7)
            {
                var simaticSetPath = Path.Combine(m_ProjectRoot, directoryInStep7);
                simaticSetPath = Path.Combine(simaticSetPath, m_PlcId);
                // The old path is root\folder\id\id.spl; for example, plcId "P1" gives
                // root\folder\P1\P1.spl.
                var oldTpfFile = Path.Combine(simaticSetPath, m_PlcId + ".spl");

                if (File.Exists(oldTpfFile))
                {
                    return oldTpfFile;
                }
            }

            // An empty string, not null, means no old file was found; callers test for it with
            // IsNullOrEmpty.
            return "";
        }
    }
}
