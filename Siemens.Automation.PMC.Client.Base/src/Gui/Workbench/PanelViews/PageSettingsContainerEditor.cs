// Written from its callers (PropertyDictionary's PrintablePageSettingsForEditing entries): opens the PageSetup dialog.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Base.DOM.Tasks;
  using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;

  /// <summary>
  /// Modal editor of the page settings of a printable task; PageSetup runs the update command on OK.
  /// </summary>
  public class PageSettingsContainerEditor : UITypeEditor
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
      if ((context != null) && (provider != null) && (value is PrintablePageSettings))
      {
        IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        if (service != null)
        {
          using (PageSetup dlg = new PageSetup())
          {
            dlg.PageSettings = (PrintablePageSettings)value;
            service.ShowDialog(dlg);
          }
        }
      }
      return base.EditValue(context, provider, value);
    }
  }
}
