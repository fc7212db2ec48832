/*
 * Orders tree nodes by their extracted text, with numeric handling for two text shapes. Text that
 * starts a match with a number in parentheses followed by a space compares by that number. Text
 * ending in four dot-separated numbers after a space compares octet by octet. If neither rule
 * decides, plain string comparison is used. Because the numbers compare as integers, "(3) a" sorts
 * before "(12) b", although as plain text "(12)" would come first.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Ipc
{
    public class NodeComparer : IComparer
    {
        private readonly NodeTextExtracter m_Extracter;

        public NodeComparer() : this(new NodeTextExtracter())
        {
        }

        public NodeComparer(NodeTextExtracter extracter)
        {
            m_Extracter = extracter;
        }

        public NodeComparer(Func<object, string> funcExtracter)
        {
            m_Extracter = new FuncExtracter(funcExtracter);
        }

        int IComparer.Compare(object x, object y)
        {
            string xText = m_Extracter.GetText(x);
            string yText = m_Extracter.GetText(y);

            // compare profibus nets object
            Regex profibusRegex = new Regex(@"\((\d+)\) .+");
            Match profibusMatchX = profibusRegex.Match(xText);
            Match profibusMatchY = profibusRegex.Match(yText);

            // compare ethernet net object
            Regex ethernetRegex = new Regex(@".+ (\d+)\.(\d+)\.(\d+)\.(\d+)");
            Match ethernetMatchX = ethernetRegex.Match(xText);
            Match ethernetMatchY = ethernetRegex.Match(yText);

            // When x matches the parenthesised form, the dotted-number rule is never tried. If y
            // does not also match, the result comes from the plain text comparison.
            if (profibusMatchX.Success)
            {
                // compare profibus net object
                if (profibusMatchY.Success)
                {
                    // Equal numbers return 0 here directly, without falling back to comparing the
                    // rest of the text.
                    return Get(profibusMatchX, 1).CompareTo(Get(profibusMatchY, 1));
                }
            }
            else if (ethernetMatchX.Success && ethernetMatchY.Success)
            {
                // compare ethernet net object
                int ret = Get(ethernetMatchX, 1).CompareTo(Get(ethernetMatchY, 1));
                if (ret == 0)
                {
                    ret = Get(ethernetMatchX, 2).CompareTo(Get(ethernetMatchY, 2));
                    if (ret == 0)
                    {
                        ret = Get(ethernetMatchX, 3).CompareTo(Get(ethernetMatchY, 3));
                        if (ret == 0)
                        {
                            ret = Get(ethernetMatchX, 4).CompareTo(Get(ethernetMatchY, 4));
                        }
                    }
                }
                // Texts whose four numbers are all equal fall through, so the full text decides
                // between them.
                if (ret != 0)
                {
                    return ret;
                }
            }
            // This is a culture-sensitive string comparison, not an ordinal one.
            return xText.CompareTo(yText);
        }

        private static int Get(Match profibusMatchX, int index)
        {
            // Group values contain only digits, so parsing needs no culture handling.
            return int.Parse(profibusMatchX.Groups[index].Value);
        }
    }
}
