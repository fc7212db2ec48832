/*
 * Wraps a WinForms UserControl with a settable read-only flag and a Validate call that returns a
 * bool.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IConfigurationControl
    {
        UserControl Control
        {
            get;
        }

        bool ReadOnly
        {
            get;
            set;
        }

        bool Validate();
    }
}
