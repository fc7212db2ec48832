namespace Siemens.Automation.PMC.Client.Base
{
    /// <summary>
    /// Marks the presenters that connect a view of the workbench with the active project.
    /// </summary>
    public interface IPresenter
    {
    }
}
