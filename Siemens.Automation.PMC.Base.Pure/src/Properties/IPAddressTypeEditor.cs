/*
 * Edits an IPv4 address that is stored as a UInt32, using a masked text box in a property-grid
 * drop-down. The value is split into four bytes and shown as zero-padded three-digit groups. When
 * the drop-down closes, the text is converted through the context Property, unless Escape was
 * pressed, in which case the original value is kept.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class IPAddressTypeEditor : UITypeEditor
    {
        IWindowsFormsEditorService editorService = null;
        MaskedTextBox textBox;
        /// <summary>
        /// Set by the key handler while the drop-down is open and reset at the start of each edit.
        /// </summary>
        bool escapePressed;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                // Without a context there is no Property to convert the text, so the base style is
                // used instead.
                return UITypeEditorEditStyle.DropDown;
            }
            else
                return base.GetEditStyle(context);
        }

        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            escapePressed = false;
            // Each group takes exactly three digits, and the space prompt character means empty
            // positions show as blanks.
            textBox = new MaskedTextBox(@"###\.###\.###\.###");
            textBox.PromptChar = ' ';
            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox_PreviewKeyDown);

            Byte[] parts = new Byte[4];

            UInt32 ipAddress = Convert.ToUInt32(value);

            // The bytes are extracted low byte first: 0x0A000001 gives parts[3]=1 and parts[0]=10.
            parts[3] = Convert.ToByte(ipAddress & 0x000000FF);
            ipAddress = ipAddress >> 8;
            parts[2] = Convert.ToByte(ipAddress & 0x000000FF);
            ipAddress = ipAddress >> 8;
            parts[1] = Convert.ToByte(ipAddress & 0x000000FF);
            ipAddress = ipAddress >> 8;
            parts[0] = Convert.ToByte(ipAddress & 0x000000FF);

            textBox.Text = string.Format("{0}.{1}.{2}.{3}", parts[3].ToString("000"), parts[2].ToString("000"), parts[1].ToString("000"), parts[0].ToString("000"));

            editorService =
            (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            editorService.DropDownControl(textBox);
            // The text is read before Dispose because the box is created anew for each edit.
            string text = textBox.Text;
            textBox.Dispose();

            if (!escapePressed)
            {
                Property prop = Property.GetContextProperty(context);
                return prop.ConvertFromString(text);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// PreviewKeyDown sees Escape before the drop-down closes, so the flag is already set when
        /// EditValue resumes.
        /// </summary>
        private void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                escapePressed = true;
            }
        }
    }
}
