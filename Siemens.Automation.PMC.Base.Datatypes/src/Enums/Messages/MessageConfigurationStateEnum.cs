/*
 * Whether a message is configured; Configured, at zero, is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	public enum MessageConfigurationStateEnum
	{
		Configured,
		NotConfigured
	}
}
