using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siemens.Automation.PMC.Business.Properties
{
  /// <summary>
  /// Drop-down checklist editor; the derived editor gives the entries of the edited item, checks
  /// those the value names and turns the checked ones back into the value.
  /// </summary>
  public abstract class StringListTypeEditor : UITypeEditor
  {
    protected abstract IEnumerable<Entry> GetEntries(ParameterSetItem parameterSetItem);

    protected abstract object ReportSelectedValues(CheckedListBox checkedListBox1, List<Entry> entries);

    protected abstract void FillListBox(List<Entry> entries, object value, CheckedListBox checkedListBox1);

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if (context != null)
      {
        return UITypeEditorEditStyle.DropDown;
      }

      return base.GetEditStyle(context);
    }

    /// <summary>
    /// Only a ParameterSetItem instance has entries; for any other instance the value comes back
    /// unchanged.
    /// </summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      var parameterSetItem = context.Instance as ParameterSetItem;
      if (parameterSetItem == null)
      {
        return value;
      }

      List<Entry> entries = GetEntries(parameterSetItem).ToList();
      CheckedListBox checkedListBox1 = new CheckedListBox();
      FillListBox(entries, value, checkedListBox1);

      checkedListBox1.Sorted = false;
      checkedListBox1.Size = new Size(checkedListBox1.Width, (checkedListBox1.GetItemHeight(0) + 1) * (entries.Count + 1));

      var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      editorService.DropDownControl(checkedListBox1);

      object selectedValues = ReportSelectedValues(checkedListBox1, entries);
      checkedListBox1.Dispose();
      return selectedValues;
    }
  }
}
