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

        /// <summary>
        /// The count bytes starting at offset, as a new array.
        /// </summary>
        public static byte[] ToArray(this byte[] bytes, int offset, int count)
        {
            var part = new byte[count];
            System.Array.Copy(bytes, offset, part, 0, count);
            return part;
        }
    }
}
