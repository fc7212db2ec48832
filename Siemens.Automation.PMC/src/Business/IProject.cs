/*
 * Read view of a project; ProjectName is its only settable member.
 */
namespace Siemens.Automation.PMC.Business
{
    public interface IProject
    {
        Index Index { get; }
        bool IsStep7Project { get; }
        ObjectHandlerProject ObjectHandler { get; }
        string FileName { get; }
        string ProjectName { get; set; }
    }
}
