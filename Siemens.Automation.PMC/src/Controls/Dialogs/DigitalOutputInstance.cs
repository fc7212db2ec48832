using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    /// <summary>
    /// A class that holds the state of a digital output, mostly used as items in the ChangingDigitalOutputsDialog.
    /// </summary>
    public class DigitalOutputInstance
    {
        /// <summary>
        /// The current state of a digital output. It is important to note that when saving this value has to be accessed.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// The text that is shown in the Dialog.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// A user defined custom parameter for special cases.
        /// </summary>
        public object CustomParam { get; set; }

        /// <summary>
        /// The value in uShort compatible to DCP.
        /// </summary>
        public ushort UValue
        {
            get
            {
                // DCP expects 1 for an active output and 0 otherwise; any other stored value is
                // never produced here.
                if (Value)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        public DigitalOutputInstance()
        {
        }

        /// <summary>
        /// A constructor for creating a DigitalOutput from a defined crumb.
        /// </summary>
        /// <param name="crumb">The crumb @see:ICompoundElement.</param>
        public DigitalOutputInstance(ICompoundElement crumb)
        {
            // Only an exact 1 counts as set, so 0, 2 or any other value reads as off.
            Value = crumb.Value.ToInt() == 1;
            Text = crumb.Text;
            // Keeps the source crumb so the caller can map the edited state back to it when
            // saving.
            CustomParam = crumb;
        }
    }
}
