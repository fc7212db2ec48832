namespace Siemens.Automation.PMC.Utils.Converter {
    // Big-endian reads at an offset of a byte array, as BigEndianConverter reads them.
    public static class ByteArrayExtensions {
        public static ushort ToUInt16(this byte[] array, int offset) {
            return BigEndianConverter.ToUInt16(array, offset);
        }

        public static uint ToUInt32(this byte[] array, int offset) {
            return BigEndianConverter.ToUInt32(array, offset);
        }
    }
}
