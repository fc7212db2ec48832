/*
 * Lets a DateTime property of a PropertyTable be edited in a drop-down Janus CalendarCombo that
 * shows long time format with up-down buttons. The editor opens only when a context is present and
 * the host supplies an IWindowsFormsEditorService; otherwise the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Siemens.Automation.PMC.Base.Communication;
using Janus.Windows.CalendarCombo;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class TimeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        /// <summary>
        /// Without a context the base style is used, so no drop-down button appears.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                return UITypeEditorEditStyle.DropDown; 
            }
            else
            {
                return base.GetEditStyle(context);
            }
        }

        /// <summary>
        /// value must be a boxed DateTime, because it is unboxed directly, and context.Instance
        /// must be a PropertyTable, because it is cast directly.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if ((context != null) && (provider != null))
            {
                this.editorService = ((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService)));
                if (editorService != null)
                {
                    object type = ((PropertyTable)context.Instance).Entity;

                    //Set Calendar Combo
                    CalendarCombo calendarCombo = new CalendarCombo();
                    calendarCombo.Value = (DateTime)value;
                    calendarCombo.DateFormat = DateFormat.LongTime;
                    calendarCombo.ShowUpDown = true;
                    calendarCombo.MinuteIncrement = 15;
                    calendarCombo.ShowDropDown = false;

                    // Blocks until the drop-down closes; the chosen time is then read back and the
                    // control is disposed.
                    editorService.DropDownControl(calendarCombo);

                    value = calendarCombo.Value;
                    calendarCombo.Dispose();
                }
            }
            return value;
        }
    }
}
