/*
 * Protection command settings: a silent flag and a ushort protection value.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public interface IProtectionCommand
    {
        bool Silent { get; set; }

        ushort SetProtection { get; set; }
    }
}
