// Written from its callers (PropertyDictionary's V1..ReactiveEnergy slot entries, PropertyTable.OnSetValue and
// CommandFactory.getCommandForSlotManagement): picks the measuring point a device slot holds.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Base.DOM.Common.Entities;
  using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

  /// <summary>
  /// Drop-down editor listing the measuring points of the device; the first entry, named like DBNull, empties the slot.
  /// </summary>
  public class DeviceSlotEditor : UITypeEditor
  {
    private IWindowsFormsEditorService service;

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
      if ((context != null) && (provider != null) && (context.Instance is PropertyTable))
      {
        this.service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        Device device = ((PropertyTable)context.Instance).Entity as Device;
        if ((this.service != null) && (device != null))
        {
          ListBox listBox = new ListBox();
          listBox.BorderStyle = BorderStyle.None;
          listBox.Items.Add(new MeasuringPoint(System.DBNull.Value.ToString(), ""));
          foreach (MeasuringPoint mp in device.AssignedMeasuringPoints.Values)
          {
            listBox.Items.Add(mp);
          }
          listBox.DisplayMember = "Name";
          if (value is MeasuringPoint)
          {
            listBox.SelectedItem = value;
          }
          listBox.Click += new EventHandler(listBox_Click);
          this.service.DropDownControl(listBox);
          if ((listBox.SelectedItem != null) && (listBox.SelectedItem != value))
          {
            value = listBox.SelectedItem;
          }
          listBox.Dispose();
        }
      }
      return value;
    }

    private void listBox_Click(object sender, EventArgs e)
    {
      this.service.CloseDropDown();
    }
  }
}
