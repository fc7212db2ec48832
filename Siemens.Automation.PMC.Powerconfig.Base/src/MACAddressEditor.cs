/*
 * Supplies the MAC address counterpart of the IP editor, plus a string converter for address
 * properties. MACAddressEditor reads the current PhysicalAddress for the edited property from
 * ValuesContainer by the property's key. It prefills a masked box with that address, shows the box
 * as a grid drop-down and returns its text unless Escape closed it. AddressConverter refuses
 * conversion from typed input and passes values through for display.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Net.NetworkInformation;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    class MACAddressEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;
        private MaskedTextBox textBox;
        private bool escapePressed;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null)
                return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            PhysicalAddress macAddress = PhysicalAddress.None;

            try
            {
                // manage MACAddresses dictionary
                Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor propertySpec = context.PropertyDescriptor as Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor;
                // A missing key, or a descriptor of another type, throws here and is caught, which
                // leaves PhysicalAddress.None so the box starts blank.
                macAddress = ValuesContainer.MACAddressValuesDictionary[propertySpec.Key];
            }
            catch
            {
            }

            escapePressed = false;
            // In the mask, A requires an alphanumeric character, giving six two-character groups
            // separated by literal hyphens.
            textBox = new MaskedTextBox(@"AA\-AA\-AA\-AA\-AA\-AA");
            textBox.PromptChar = ' ';
            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox_PreviewKeyDown);
            if (macAddress != PhysicalAddress.None)
                textBox.Text = PconfConvert.ConvertPhysicalAddressToString(macAddress);
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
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

    #region ipaddress converter
    public class AddressConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Rejecting every source type stops the grid from turning typed text into a value, so
            // changes come in through the editor instead.
            return false;
        }

        public override object
            ConvertTo(ITypeDescriptorContext context,
                      System.Globalization.CultureInfo culture,
                      object value, Type destinationType)
        {
            // Returns the object itself for every destination type, without formatting it.
            return value;
        }
    }
    #endregion
}
