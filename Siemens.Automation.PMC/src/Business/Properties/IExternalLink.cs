/*
 * Link to a parameter set of an external device type, and BDS is the only type listed.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IExternalLink
    {
        SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType
        {
            get;
            set;
        }

        ParameterSet ParameterSet { get; }
    }
}
