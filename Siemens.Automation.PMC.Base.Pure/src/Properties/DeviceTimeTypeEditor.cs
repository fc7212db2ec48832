using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// Provides an editor for a UTC time value.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The editor displays the time as a local time value
    /// using the UtcToLocal and LocalToUtc
    /// conversion functions of the parameter set of the edited property.</para>
    /// </remarks>
    public class DeviceTimeTypeEditor : UITypeEditor
    {
        //This object is used to close our dialog when the user hits enter
        private IWindowsFormsEditorService editorService;
        //this editor uses a DateTimePicker for selection
        private DateTimePicker dateTimePicker = new DateTimePicker();

        /// <summary>
        /// Create a new editor instance.
        /// </summary>
        public DeviceTimeTypeEditor()
            : base()
        {
            // Enter closes the drop-down so the picked time is returned at once.
            dateTimePicker.KeyDown += new KeyEventHandler(dateTimePicker_KeyDown);
            dateTimePicker.Format = DateTimePickerFormat.Time;
            dateTimePicker.ShowUpDown = true;
        }
        /// <summary>
        ///  we use enter to close the drop down
        /// </summary>
        private void dateTimePicker_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Close the dialog when user hits enter.
                editorService.CloseDropDown();
            }
        }
        /// <summary>
        /// The picker edits local time while the stored value stays UTC; conversion goes through
        /// the ParameterSet of the property being edited.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                // editorService is kept in a field because the KeyDown handler needs it to close
                // the drop-down.
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            
            if (editorService != null)
            {
                // value must be a DateTime, or the cast throws.
                Property setting = Property.GetContextProperty(context);
                dateTimePicker.Value = setting.ParameterSet.UtcToLocal((DateTime)value);
                // Drop the dialog down.
                editorService.DropDownControl(dateTimePicker);
                // DropDownControl blocks until the drop-down closes, so the picker's value read
                // here is the user's final choice.
                return setting.ParameterSet.LocalToUtc(dateTimePicker.Value);
            }
            else
                return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
