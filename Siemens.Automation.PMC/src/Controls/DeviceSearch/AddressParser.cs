/*
 * Checks and expands address range text such as "1-3,7" into distinct integers. ValidateText and
 * ParseRanges both rely on GetCorrectRangeText, which strips one trailing comma and then one
 * trailing dash. Text is Error when that trimming changes it. ParseRanges parses the trimmed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    class AddressParser
    {
        internal enum AddressValidity
        {
            Unset,
            Empty,
            Error,
            Ok
        }

        public static AddressValidity ValidateText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return AddressValidity.Empty;
            }
            // Only a dangling trailing comma or dash makes the text differ from its trimmed form;
            // this method does no other character check.
            if (text != GetCorrectRangeText(text))
            {
                return AddressValidity.Error;
            }
            return AddressValidity.Ok;
        }
        public static IEnumerable<int> ParseRanges(string multipleRange)
        {
            multipleRange = (GetCorrectRangeText(multipleRange));
            var tempList = new List<int>();
            multipleRange.Split(',').ForEach(x =>
            {
                var y = x.Split('-');
                if (y.Length > 1)
                {
                    // Sorting the bounds makes a reversed range such as "5-3" expand like "3-5":
                    // Range(3, 5 - 3 + 1) yields 3, 4, 5.
                    var h = y.Select(int.Parse).OrderBy(y2 => y2).ToArray();
                    var range = Enumerable.Range(h[0], h[1] - h[0] + 1);
                    tempList.AddRange(range);
                }
                else
                {
                    tempList.Add(int.Parse(y[0])); //One address found.
                }
            });

            // Grouping drops duplicates and keeps first-seen order, so "1-3,2" yields 1, 2, 3.
            return tempList.GroupBy(x => x).Select(y => y.Key).ToList();
        }

        private static string GetCorrectRangeText(string multipleRange)
        {
            // The comma is trimmed before the dash, so "4-," becomes "4-" and then "4".
            multipleRange = TrimUnneeded(TrimUnneeded(multipleRange, ","), "-");
            return multipleRange;
        }

        private static string TrimUnneeded(string multipleRange, string character)
        {
            if (multipleRange.EndsWith(character))
            {
                // Only one trailing occurrence is removed, so "2,," becomes "2,".
                multipleRange = multipleRange.Substring(0, multipleRange.LastIndexOf(character));
            }
            return multipleRange;
        }
    }
}
