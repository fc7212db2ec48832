/*
 * Builds a consistency check option object from the plain enum value.
 */
namespace Siemens.Automation.PMC.Business.Devices.MassOperationOptions
{
    public interface IMassOperationConsistencyCheckerOptionFactory
    {
        IMassOperationConsistencyCheckOption Create(MassOperationConsistencyCheckOption option);
    }
}
