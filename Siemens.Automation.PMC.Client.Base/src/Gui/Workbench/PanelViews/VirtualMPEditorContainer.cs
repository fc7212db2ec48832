// Written from its callers (PropertyDictionary's FormulaString entries of VirtualMeasuringPoint and
// CostCenterFormulaMeasuringPoint): edits the formula in FormulaEditorForm, as the report dialogs do.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Base.DOM.Framework;

  /// <summary>
  /// Modal editor for the formula string of a measuring point with a formula.
  /// </summary>
  public class VirtualMPEditorContainer : UITypeEditor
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
        PropertyTable pt = (PropertyTable)context.Instance;
        IElementWithFormula element = pt.Entity as IElementWithFormula;
        if ((service != null) && (element != null))
        {
          using (FormulaEditorForm feForm = new FormulaEditorForm())
          {
          feForm.ConfigurableElement = pt.Entity;
          feForm.Formula = element.FormulaString;
          feForm.ProjectContainer = pt.ActiveProjectContainer;
          if (service.ShowDialog(feForm) == DialogResult.OK)
          {
            return feForm.Formula;
          }
          }
        }
      }
      return base.EditValue(context, provider, value);
    }
  }
}
