/*
 * Keeps projects in a Hashtable keyed by each project's ID, adding each ID at most once and
 * letting callers count, look up and remove entries by Guid.
 */
using System;
using System.Collections;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    /// <summary>
    ///  This class stores the list of the projects.
    /// </summary>
    public class ProjectList
    {
        private Hashtable projectList = new Hashtable();

        public ProjectList()
        {

        }

        /// <summary>
        /// Adds the project in the the hash table, if not already present.
        /// </summary>
        /// <param name="project"></param>
        public void AddProject(ProjectBase project)
        {
            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            // A duplicate ID is ignored, so the project added first under that ID stays and a
            // later one is dropped silently.
            if (true == projectList.ContainsKey(project.ID))
            {
                //Do nothing
            }
            else
            {
                projectList[project.ID] = project;
            }
        }
        public int Length
        {
            get
            {
                return projectList.Count;
            }
        }

        public void RemoveProject(Guid projectGuid)
        {
            try
            {
                // The Hashtable indexer returns null for a missing key, so removing an unknown
                // Guid does nothing.
                if (this[projectGuid] != null)
                    projectList.Remove(projectGuid);
            }
            catch (Exception)
            {
                // Any exception from the lookup or removal is reported as ArgumentNullException
                // for projectGuid.
                throw new ArgumentNullException("projectGuid");
            }
        }

        public ProjectBase this[Guid projectGuid]
        {
            get
            {
                return (ProjectBase)(projectList[projectGuid]);
            }
        }
    }
}
