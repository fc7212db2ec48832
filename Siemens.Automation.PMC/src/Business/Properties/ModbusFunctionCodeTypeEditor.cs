/*
 * Lets a property editor show the ModbusFunctionCodes enum as a checked list and turn the checked
 * items back into one combined value. FillListBox ticks the entries whose names match flags set in
 * the current value, and ReportSelectedValues ORs the checked items back together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class ModbusFunctionCodeTypeEditor : StringListTypeEditor
    {
        protected override IEnumerable<Entry> GetEntries(ParameterSetItem parameterSetItem)
        {
            // Lists every enum member except None, using its name as both parts of the entry.
            return (from ModbusFunctionCodes x in Enum.GetValues(typeof(ModbusFunctionCodes)) where x != ModbusFunctionCodes.None select new Entry(x.ToString(), x.ToString()));
        }

        protected override object ReportSelectedValues(CheckedListBox checkedListBox1, List<Entry> entries)
        {
            // Starting from None means that when nothing is checked, None is returned.
            ModbusFunctionCodes result = ModbusFunctionCodes.None;
            for (int i = 0; i < checkedListBox1.CheckedIndices.Count; i++)
            {
                var textValue = entries[checkedListBox1.CheckedIndices[i]].K;
                ModbusFunctionCodes value;
                // Keys that do not parse as a member are skipped.
                if (Enum.TryParse(textValue, out value))
                {
                    result |= value;
                }
            }
            return result;
        }

        protected override void FillListBox(List<Entry> entries, object value, CheckedListBox checkedListBox1)
        {
            ModbusFunctionCodes functionCodes = (ModbusFunctionCodes)value;

            List<string> selectedFunctionCodes = (from ModbusFunctionCodes x in Enum.GetValues(typeof(ModbusFunctionCodes)) where functionCodes.HasFlag(x) select x.ToString()).ToList();

            foreach (var entry in entries)
            {
                // Entries are matched to the set flags by name.
                checkedListBox1.Items.Add(entry.K, selectedFunctionCodes.Any(x => x == entry.K));
            }
        }
    }
}
