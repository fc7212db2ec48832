/*
 * Provides a drop-down property grid editor for IP addresses. EditValue looks up the current
 * address for the edited property by its key, shows it in a masked text box inside the grid's
 * drop-down, and returns the typed text unless Escape closed the drop-down. The text box, the
 * editor service and the Escape flag are fields shared by EditValue and the key handler, and each
 * edit replaces them.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Net;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    class IPAddressEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;
        private MaskedTextBox textBox;
        private bool escapePressed;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // With no context the base style applies; a property grid supplies one, so there the
            // editor opens as a drop-down.
            if (context != null)
                return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IPAddress ipAddress = IPAddress.Any;

            try
            {
                // manage IPAddresses dictionary
                Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor propertySpec = context.PropertyDescriptor as Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor;
                // Any failure (no Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor, key not in the dictionary) is swallowed
                // and leaves IPAddress.Any, so the box starts empty.
                ipAddress = ValuesContainer.IPAddressValuesDictionary[propertySpec.Key];
            }
            catch
            {
            }

            // The flag is a field, so it is reset here, before the previous drop-down's setting
            // can carry into this edit.
            escapePressed = false;
            // In the mask, # accepts a digit or a space, so each of the four groups takes up to
            // three digits between the literal dots.
            textBox = new MaskedTextBox(@"###\.###\.###\.###");
            textBox.PromptChar = ' ';
            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox_PreviewKeyDown);
            if (ipAddress != IPAddress.Any)
                textBox.Text = PconfConvert.ConvertIPAddressToString(ipAddress);
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // This call blocks until the drop-down closes, and by then the key handler has
            // recorded whether Escape ended it; an escaped edit returns the incoming value
            // untouched.
            editorService.DropDownControl(textBox);
            if (!escapePressed)
                value = textBox.Text;
            textBox.Dispose();
            return value;
        }

        private void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                escapePressed = true;
        }
    }
}
