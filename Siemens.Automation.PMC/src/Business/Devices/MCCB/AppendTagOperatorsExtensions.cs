/*
 * Maps an append-tag operator to the boolean operator text, padded with spaces, that
 * AppendTagOnItem puts between the bracketed existing tag expression and the new tag.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    public static class AppendTagOperatorsExtensions
    {
        public static string GetTagOperatorSymbol(this ParameterSetItemWrapper.AppendTagOperators tagOperatorEnum)
        {
            switch (tagOperatorEnum)
            {
                case ParameterSetItemWrapper.AppendTagOperators.And:
                    return " && ";
                case ParameterSetItemWrapper.AppendTagOperators.Or:
                    return " || ";
                default:
                    // Invalid and any undefined value have no symbol and throw.
                    throw new ArgumentOutOfRangeException(nameof(tagOperatorEnum));
            }
        }
    }
}
