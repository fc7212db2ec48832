/*
 * ConsistencyProblem is a flag set with one bit per problem, so problems combine, and None means
 * no bits; the modules enum is a plain sequence.
 */
using System;

namespace Siemens.Automation.PMC.Business
{
    [Flags]
    internal enum ConsistencyProblem
    {
        None = 0,
        SAR0574 = 1 << 0,
        SAR0591 = 1 << 1,
        SAR0639BDS = 1 << 2,
        SAR0639TD = 1 << 3
    }

    internal enum ConsistencyProblemModules
    {
        BDS,
        COM060,
        ETU,
        TD
    }
}
