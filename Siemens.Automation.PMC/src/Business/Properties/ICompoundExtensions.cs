/*
 * Finds a compound's elements by scanning all ICompoundElement instances in its
 * ParameterSetInstances and keeping those whose Compound has the same Name. The active list also
 * drops inactive elements and those filtered by supported tags. GetChildAtBitOffset returns the
 * first active element at the given offset, or null. The sorted list keeps inactive elements and
 * orders them by BitOffset.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties
{
    public static class ICompoundExtensions
    {
        public static ICompoundElement GetChildAtBitOffset(this ICompound compound, int bitOffset)
        {
            return
                compound.GetActiveCompoundElements().FirstOrDefault(
                    x => x.BitOffset == bitOffset);
        }

        public static IEnumerable<ICompoundElement> GetActiveCompoundElements(this ICompound compound)
        {
            return
                compound.ParameterSetInstances.GetAll<ICompoundElement>().Where(x => x.Compound.Name == compound.Name)
                    .Where(x => x.Active).Where(x => !x.FilteredBySupportedTags());
        }

        public static IEnumerable<ICompoundElement> GetSortedCompoundElements(this ICompound compound)
        {
            return
                compound.ParameterSetInstances.GetAll<ICompoundElement>().Where(x => x.Compound.Name == compound.Name).
                    OrderBy(x => x.BitOffset);
        }
    }
}
