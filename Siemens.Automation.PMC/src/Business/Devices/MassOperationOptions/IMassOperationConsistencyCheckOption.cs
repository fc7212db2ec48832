/*
 * Pairs a consistency checker status with the plain MassOperationConsistencyCheckOption enum,
 * which serves as its serializable form.
 */
namespace Siemens.Automation.PMC.Business.Devices.MassOperationOptions
{
    public interface IMassOperationConsistencyCheckOption
    {
        ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Result { get; }
        MassOperationConsistencyCheckOption SerializableResult { get; }
    }
}
