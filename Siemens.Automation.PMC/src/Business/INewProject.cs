/*
 * Writes new-project data into the Project passed in.
 */
namespace Siemens.Automation.PMC.Business
{
    public interface INewProject
    {
        void WriteToProject(Project project);
    }
}
