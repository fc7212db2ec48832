/*
 * Lets a property grid edit a device's driver container through a modal dialog. GetEditStyle asks
 * for a modal editor whenever a context exists. EditValue then takes the Device behind the
 * selected PropertyTable and hands the control of its first configuration control to a
 * DriverContainerForm titled with the device name. It shows that form through the grid's editor
 * service. On OK it returns an empty string rather than anything read from the form, and multiple
 * selections are refused with a message.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Base.DOM.Common.Entities;
  using Siemens.Automation.PMC.Base.Interfaces;
  using Siemens.Automation.PMC.Properties;
  using Siemens.Automation.PMC.Base.DOM.Framework;

  public class DriverContainerEditor : UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if (context != null)
      {
        return UITypeEditorEditStyle.Modal;
      }
      return base.GetEditStyle(context);
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      if ((context != null) && (provider != null))
      {
        // A property grid passes a multi-selection as an object array; only a single selected
        // PropertyTable is edited here.
        if (!(context.Instance is object[]))
        {
          IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
          if (service != null)
          {
            DriverContainerForm driverContainerForm = new DriverContainerForm();
            PropertyTable pt = (PropertyTable)context.Instance;
            // get generic Entity
            Siemens.Automation.PMC.Base.DOM.Common.Entities.Device device = (Device)pt.Entity;
            IConfigurationControl[] configurationControlList = device.GetConfigurationControlList();
            // Only the first configuration control is used, so the list must hold at least one
            // entry. It becomes read-only when the grid reports this property as read-only.
            configurationControlList[0].ReadOnly = context.PropertyDescriptor.IsReadOnly;

            driverContainerForm.PropertyData = configurationControlList[0].Control;
            driverContainerForm.Text = driverContainerForm.Text + " " + device.Name;
            DialogResult dialogResult = service.ShowDialog(driverContainerForm);
            // The result was already captured by ShowDialog, so the form can be disposed before it
            // is checked.
            driverContainerForm.Dispose();
            if (dialogResult == DialogResult.OK)
            {
              return "";
            }
          }
        }
        else
        {
          ExceptionService.Show(Resources.msgNoMultiSelectionSupported);
        }
      }
      // Reached on cancel, on a missing editor service or after the multi-selection message; the
      // base editor hands back the value unchanged.
      return base.EditValue(context, provider, value);
    }
  }
}
