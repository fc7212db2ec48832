/*
 * Order number details: type id, EtuType and Mlfb string.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    public interface IOrderNumber
    {
        TypeId TypeId { get; }

        string EtuType { get; }

        string Mlfb { get; }
    }
}
