/*
 * Decides whether two parameter set items match, either by reference identity (Item) or, for Name,
 * by equal CompareId when both are non-null and neither reports Filtered(); any other Type value
 * yields false.
 */
using Siemens.Automation.PMC.Business.Properties;
using System;
using System.Windows;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public class Compare
    {
        public Compare(CompareType type)
        {
            Type = type;
        }

        public enum CompareType { Item, Name }

        public CompareType Type { get; set; }

        public bool IsEqual(IParameterSetItem item1, IParameterSetItem item2)
        {
            switch (Type)
            {
                case CompareType.Item: return item1 == item2;
                case CompareType.Name:
                    return item1 != null && !item1.Filtered() && item2 != null && !item2.Filtered() && item1.CompareId == item2.CompareId;
            }
            return false;
        }
    }
}
