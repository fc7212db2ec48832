// Written from its caller (PropertyDictionary's ReportATask.TypeName entry): opens the report's settings dialog.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
  using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;

  /// <summary>
  /// Modal editor that shows the ReportA dialog of the task; the dialog stores its changes itself.
  /// </summary>
  public class ReportContainerEdtior : UITypeEditor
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
      if ((context != null) && (provider != null) && (context.Instance is PropertyTable))
      {
        IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        ReportATask task = ((PropertyTable)context.Instance).Entity as ReportATask;
        if ((service != null) && (task != null))
        {
          using (ReportA dlg = new ReportA(task))
          {
            service.ShowDialog(dlg);
          }
        }
      }
      return base.EditValue(context, provider, value);
    }
  }
}
