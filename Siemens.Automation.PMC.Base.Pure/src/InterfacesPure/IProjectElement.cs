/*
 * Read-only ID and name shared by project elements; IConfig extends this interface.
 */
namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IProjectElement
    {
        int ID { get; }
        string Name { get; }
    }
}
