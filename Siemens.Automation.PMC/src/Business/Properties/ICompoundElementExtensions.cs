/*
 * Cuts one compound element's bytes out of a transport value: after conversion, ByteOffset bytes
 * are skipped and ByteCount bytes taken. Offset 2 with count 1 gives the third byte, and a short
 * value yields a shorter array.
 */
using System.Linq;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Properties
{
    public static class ICompoundElementExtensions
    {
        public static byte[] GetBytes(this ICompoundElement compoundElement, ushort[] transportValue)
        {
            return TransportValueConverter.TransportValueToCrumbs(transportValue).Skip(compoundElement.ByteOffset).Take(
                compoundElement.ByteCount).ToArray();
        }
    }
}
