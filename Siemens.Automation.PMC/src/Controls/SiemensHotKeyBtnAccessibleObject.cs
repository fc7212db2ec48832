/*
 * Presents the hot-key button to accessibility clients as a push button. Its default-action text
 * follows the owner's IsDown flag, which tracks only a held mouse button, not Space. Its state
 * reads Unavailable while the owner is disabled. Invoking the default action raises the owner's
 * Click through PerformClick.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    // http://stackoverflow.com/questions/9444542/accessing-or-overriding-accessible-description-for-custom-control

    /// <summary>
    /// This class implements the AccessibleObject for SiemensHotKeyBtn.
    /// </summary>
    internal class SiemensHotkeyBtnAccessibleObject : Control.ControlAccessibleObject
    {
        public SiemensHotkeyBtnAccessibleObject(SiemensHotKeyBtn owner)
            : base(owner)
        {
        }

        public override string DefaultAction
        {
            get
            {
                if (((SiemensHotKeyBtn)Owner).IsDown)
                {
                    return "Button pressed";
                }
                else
                {
                    return "Press Button";
                }
            }
        }

        public override string Name
        {
            get
            {
                // A fixed fallback name is reported only when the owner has no AccessibleName; the
                // setter passes straight to the base, so this getter still decides what is read
                // back.
                string name = Owner.AccessibleName;
                if (name != null)
                {
                    return name;
                }
                return "AccHotKeyBtn";
            }
            set
            {
                base.Name = value;
            }
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.PushButton;
            }
        }

        public override AccessibleStates State
        {
            get
            {
                return Owner.Enabled ? AccessibleStates.Default : AccessibleStates.Unavailable;
            }
        }
        public override void DoDefaultAction()
        {
            ((SiemensHotKeyBtn)Owner).PerformClick();
        }
    }
}
