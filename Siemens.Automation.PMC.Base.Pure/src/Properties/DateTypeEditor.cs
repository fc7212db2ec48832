/*
 * Shows a calendar drop-down in a property grid to edit a date that is stored as a long made by
 * DateTime.ToBinary. A value of zero opens on today's date, and the chosen day is returned in the
 * same binary form.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class DateTypeEditor : UITypeEditor
    {
        IWindowsFormsEditorService editorService;
        MonthCalendar calendar = new MonthCalendar();

        public DateTypeEditor()
            : base ()
        {
            // Limits the selection to one day, so SelectionStart is the chosen date.
            calendar.MaxSelectionCount = 1;  
            calendar.DateChanged += new DateRangeEventHandler(calendar_DateChanged);
        }

        void calendar_DateChanged(object sender, DateRangeEventArgs e)
        {

        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (editorService != null)
            {
                long val = Convert.ToInt64(value);
                // A zero value means no date has been set yet, so the calendar starts at midnight
                // today.
                if (val == 0)
                {
                    DateTime date = DateTime.Now;
                    date = date.Date;
                    val = date.ToBinary();
                }
                calendar.SetDate(DateTime.FromBinary(val));
                // DropDownControl returns only when the drop-down closes, so the selection is read
                // after the user is done.
                editorService.DropDownControl(calendar);
                // The result is converted back to the ToBinary form, so it round-trips through
                // FromBinary on the next edit.
                value = calendar.SelectionStart.ToBinary();
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // A drop-down style, rather than a modal dialog, lets EditValue host the calendar
            // through DropDownControl.
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
