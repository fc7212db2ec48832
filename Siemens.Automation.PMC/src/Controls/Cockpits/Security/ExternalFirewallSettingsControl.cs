namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the external firewall: its logic registers the same settings as
    /// the internal firewall's (see InternalFirewallSettingsControl), captioned as the external's.
    /// </summary>
    public class ExternalFirewallSettingsControl : InternalFirewallSettingsControl
    {
        public ExternalFirewallSettingsControl()
            : base("External")
        {
        }
    }
}
