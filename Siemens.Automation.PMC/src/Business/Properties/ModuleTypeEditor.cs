/*
 * Lets a property be edited as a checked list of plugged modules taken from the selected item's
 * parameter set. The current value is split on semicolons to pick which entries start checked, the
 * list is shown in a drop-down, and the checked entries are joined with "; " into the returned
 * string. When the edited object is not a ParameterSetItem, the value comes back as given, with
 * null turned into an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siemens.Automation.PMC.Business.Properties
{
  public class ModuleTypeEditor : UITypeEditor
  {
    private IWindowsFormsEditorService editorService;
    Dictionary<string, string> m_KnownNetworkTypes = new Dictionary<string, string>();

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
      ParameterSet parameterSet = null;
      string s = (string)value ?? "";

      if (context.Instance is ParameterSetItem)
      {
        parameterSet = (context.Instance as ParameterSetItem).ParameterSet;
      }

      if (parameterSet != null)
      {
        List<Entry> entries = new List<Entry>();
        string[] selected = s.Split(';');

        foreach (Item pluggedModule in parameterSet.DictionaryDropDown.Values)
        {
          // Only the drop-down named PluggedModule contributes, and its entry whose name without
          // the PluggedModule_ prefix is "No" is left out.
          if (pluggedModule.Name == "PluggedModule")
          {
            foreach (Item item in pluggedModule.Items)
            {
              if (!(item.Name.Replace("PluggedModule_", "") == "No"))
              {
                entries.Add(new Entry(item.Name, item.Text));
              }
            }
          }
        }

        CheckedListBox checkedListBox1 = new CheckedListBox();

        foreach (var item in entries)
        {
          bool isChecked = false;
          foreach (var currentValue in selected)
          {
            if (currentValue.Trim() == item.K)
            {
              isChecked = true;
            }
          }

          checkedListBox1.Items.Add(item.K, isChecked);
        }

        // Unsorted keeps list indexes equal to entry indexes, which the result built below relies
        // on.
        checkedListBox1.Sorted = false;
        int numberOfDropDownRows = entries.Count + 1;
        // One row per entry plus one spare: three entries with 13-pixel items give (13 + 1) * 4 =
        // 56 pixels.
        checkedListBox1.Size = new Size(checkedListBox1.Width, (checkedListBox1.GetItemHeight(0) + 1) * numberOfDropDownRows);
        checkedListBox1.SelectedValueChanged += new EventHandler(this.SelectedValueChanged);

        editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

        // Blocks until the drop-down closes, so the checked state read next is the user's final
        // choice.
        editorService.DropDownControl(checkedListBox1);

        s = "";
        if (checkedListBox1.CheckedIndices.Count > 0)
        {
          s = entries[checkedListBox1.CheckedIndices[0]].K;
          for (int i = 1; i < checkedListBox1.CheckedIndices.Count; i++)
          {
            s += "; " + entries[checkedListBox1.CheckedIndices[i]].K;
          }
        }

        checkedListBox1.Dispose();
      }

      return s;
    }

    private void SelectedValueChanged(object sender, EventArgs e)
    {
    }
  }
}
