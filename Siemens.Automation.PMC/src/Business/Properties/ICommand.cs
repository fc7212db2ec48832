namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Parameter set item that wraps an executable command.
    /// </summary>
    public interface ICommand : IParameterSetItem
    {
        Command Command { get; }
    }
}
