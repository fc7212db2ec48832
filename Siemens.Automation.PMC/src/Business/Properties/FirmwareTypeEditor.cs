/*
 * Backs a checked-list editor for firmware revisions: the choices come from the item's parameter
 * set, an existing semicolon-separated value decides which ones start checked, and the checked
 * ones are joined back into one string. The list box items are added in the same order as the
 * entries, so checked indexes map straight back to entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Properties
{
  public class FirmwareTypeEditor : StringListTypeEditor 
  {
    protected override IEnumerable<Entry> GetEntries(ParameterSetItem parameterSetItem)
    {
      // Both constructor arguments get the same revision string.
      return parameterSetItem.ParameterSet.SupportedFirmwareRevisions.Select(x => new Entry(x, x));
    }

    protected override object ReportSelectedValues(CheckedListBox checkedListBox1, List<Entry> entries)
    {
      if (checkedListBox1.CheckedIndices.Count <= 0)
      {
        return "";
      }

      StringBuilder builder = new StringBuilder();
      builder.Append(entries[checkedListBox1.CheckedIndices[0]].K);

      // Joins with "; ", so checking indexes 0 and 2 of A, B, C gives "A; C".
      for (int i = 1; i < checkedListBox1.CheckedIndices.Count; i++)
      {
        builder.Append("; " + entries[checkedListBox1.CheckedIndices[i]].K);
      }

      return builder.ToString();
    }

    protected override void FillListBox(List<Entry> entries, object value, CheckedListBox checkedListBox1)
    {
      var multiSelectString = value as string;
      // A non-string value adds every item unchecked.
      if (multiSelectString == null)
      {
        multiSelectString = string.Empty;
      }

      string[] selected = multiSelectString.Split(';');

      foreach (var currentEntry in entries)
      {
        bool isChecked = false;
        foreach (var currentValue in selected)
        {
          if (currentValue.Trim() == currentEntry.K)
          {
            isChecked = true;
          }
        }

        checkedListBox1.Items.Add(currentEntry.K, isChecked);
      }
    }
  }
}
