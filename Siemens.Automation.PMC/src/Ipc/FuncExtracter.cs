/*
 * Lets any delegate supply the text that NodeComparer sorts by, in place of the default tree-node
 * lookup.
 */
using System;

namespace Siemens.Automation.PMC.Ipc
{
    public class FuncExtracter : NodeTextExtracter
    {
        private readonly Func<object, string> m_FuncExtracter;

        public FuncExtracter(Func<object, string> funcExtracter)
        {
            m_FuncExtracter = funcExtracter;
        }

        public override string GetText(object o)
        {
            return m_FuncExtracter(o);
        }
    }
}
