/*
 * Button kind for IProperty.Button1; None is the default value.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public enum ButtonType
    {
        None,
        MlfbLinkValue,
        MlfbLinkText,
        Email,
        CockpitCommunication,
        CockpitSecurity
    }
}
