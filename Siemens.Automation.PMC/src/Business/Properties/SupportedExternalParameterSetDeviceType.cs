/*
 * Serializable list of external parameter set device types; BDS is the only member.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System;

    [Serializable]
    public enum SupportedExternalParameterSetDeviceType
    {
        BDS
    }
}
