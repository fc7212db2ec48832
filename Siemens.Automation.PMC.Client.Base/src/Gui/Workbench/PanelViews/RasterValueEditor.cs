// Written from its caller (PropertyDictionary's Medium.RasterValue entry): picks a raster value, a division of 60
// as Medium.RasterValue accepts.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>
  /// Drop-down editor with the raster values 1..60 that divide 60.
  /// </summary>
  public class RasterValueEditor : UITypeEditor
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
      if ((context != null) && (provider != null))
      {
        this.service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        if (this.service != null)
        {
          ListBox listBox = new ListBox();
          listBox.BorderStyle = BorderStyle.None;
          for (int i = 1; i <= 60; i++)
          {
            if (60 % i == 0)
            {
              listBox.Items.Add(i);
            }
          }
          listBox.SelectedItem = value;
          listBox.Click += new EventHandler(listBox_Click);
          this.service.DropDownControl(listBox);
          if (listBox.SelectedItem != null)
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
