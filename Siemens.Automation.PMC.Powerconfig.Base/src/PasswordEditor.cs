/*
 * A drop-down password editor for a property grid shows a masked text box that hides its
 * characters and uses a mask of four "0" positions. EditValue opens the box and waits until the
 * drop-down closes. It then returns the typed text, or the original value if the key handler saw
 * Escape in the meantime.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Implements the PropertyGrid Popup Editor to edit a password (masked string).
    /// </summary>
    public class PasswordEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService = null;
        private Boolean escapePressed = false;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Reset for each edit, because a flag left true by an earlier Escape would discard
            // this edit.
            escapePressed = false;

            // display a text box to edit the password (masked string)
            MaskedTextBox textBox = new MaskedTextBox("0000");
            textBox.UseSystemPasswordChar = true;
            // Unfilled mask positions show as blanks.
            textBox.PromptChar = ' ';

            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox_PreviewKeyDown);

            //IServiceProvider at runtime is an IWindowsFormsEditorService.
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // This call blocks until the drop-down closes.
            editorService.DropDownControl(textBox);

            if (escapePressed == false)
                value = textBox.Text;

            textBox.Dispose();
            return value;
        }

        private void textBox_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Escape))
                escapePressed = true;
            
        }
    }
}
