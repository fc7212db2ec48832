namespace Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils
{
    /// <summary>
    /// CRC generic class
    /// </summary>
    /// <typeparam name="T">unsigned integer type</typeparam>
    /// <typeparam name="U">CRC traits</typeparam>
    internal class Crc<T, U> where U : ICrcTraits<T>, new()
    {
        /// <summary>
        /// The traits for this crc
        /// </summary>
        private static ICrcTraits<T> m_Traits = new U();

        /// <summary>
        /// Generic CRC calculator
        /// </summary>
        /// <param name="data">bytes to run the CRC on</param>
        /// <returns>type representing the CRC</returns>
        public static T CalculateCrc(byte[] data)
        {
            // There is one traits instance per closed generic type. It is created once by the
            // static field, so the traits should hold no per-call state.
            return CalculateCrc(m_Traits.Seed, data);
        }

        /// <summary>
        /// Generic CRC calculator
        /// </summary>
        /// <param name="seed">seed value</param>
        /// <param name="data">bytes to run the CRC on</param>
        /// <returns>type representing the CRC</returns>
        public static T CalculateCrc(T seed, byte[] data)
        {
            return CalculateCrc(seed, data, 0);
        }

        /// <summary>
        /// Generic CRC calculator
        /// </summary>
        /// <param name="seed">seed value</param>
        /// <param name="data">bytes to run the CRC on</param>
        /// <param name="offset">offset into data from which to start the calculation</param>
        /// <returns>type representing the CRC</returns>
        public static T CalculateCrc(T seed, byte[] data, int offset)
        {
            // A caller-supplied seed lets a CRC be carried on over data fed in chunks, by passing
            // the previous result as the seed.
            T register = seed;
            // Processing always runs to the end of the array. An offset equal to data.Length
            // returns the seed unchanged, and a null array throws.
            for (var i = offset; i < data.Length; i++)
            {
                // Bits are fed from the most significant bit first, which gives a non-reflected
                // CRC.
                for (var j = 7; j >= 0; j--)
                {
                    bool bit = (data[i] & (1 << j)) > 0;
                    bool shouldBeAppliedForLargerOpt = m_Traits.OverflowOccures(register);
                    // The polynomial is applied only when the incoming data bit differs from the
                    // register's top bit. This is the same as XORing the data bit into the top bit
                    // before the shift.
                    if (bit == shouldBeAppliedForLargerOpt)
                    {
                        register = m_Traits.ShiftRegister(register);
                    }
                    else
                    {
                        // The shift has to come before ApplyPoly, since the traits' polynomial
                        // leaves out the implicit top term.
                        register = m_Traits.ShiftRegister(register);
                        register = m_Traits.ApplyPoly(register);
                    }
                }
            }
            return register;
        }
    }

    /// <summary>
    /// 16 bit CRC implementation
    /// </summary>
    public static class Crc16
    {
        /// <summary>
        /// CRC calculation
        /// </summary>
        /// <param name="data">bytes to run the CRC on</param>
        /// <returns>16 bit CRC</returns>
        public static ushort Calculate(byte[] data)
        {
            return Crc<ushort, Crc16Traits>.CalculateCrc(data);
        }
    }

    /// <summary>
    /// 32 bit CRC implementation
    /// </summary>
    public static class Crc32
    {
        /// <summary>
        /// CRC calculation
        /// </summary>
        /// <param name="data">bytes to run the CRC on</param>
        /// <returns>32 bit CRC</returns>
        public static uint Calculate(byte[] data)
        {
            return Crc<uint, Crc32Traits>.CalculateCrc(data);
        }

        /// <summary>
        /// CRC calculation
        /// </summary>
        /// <param name="seed">seed value</param>
        /// <param name="data">bytes to run the CRC on</param>
        /// <returns>32 bit CRC</returns>
        public static uint Calculate(uint seed, byte[] data)
        {
            return Crc<uint, Crc32Traits>.CalculateCrc(seed, data);
        }
    }
}
