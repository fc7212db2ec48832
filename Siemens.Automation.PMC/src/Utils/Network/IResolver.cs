namespace Siemens.Automation.PMC.Utils.Network
{
    /// <summary>
    /// Resolves a device name to its IP address text ("" when unknown).
    /// </summary>
    public interface IResolver
    {
        string ResolveByName(string name);
    }
}
