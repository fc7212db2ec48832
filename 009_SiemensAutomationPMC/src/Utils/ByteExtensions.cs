namespace Siemens.Automation.PMC.Utils
{
    public static class ByteExtensions
    {
        /// <summary>
        /// True when every bit of mask is set in value.
        /// </summary>
        public static bool IsSet(this byte value, byte mask)
        {
            return (value & mask) == mask;
        }
    }
}
