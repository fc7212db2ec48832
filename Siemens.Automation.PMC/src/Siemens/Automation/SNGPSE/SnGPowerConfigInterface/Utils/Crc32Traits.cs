namespace Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils
{
    /// <summary>
    /// Crc traits for 32 bit items
    /// </summary>
    class Crc32Traits : ICrcTraits<uint>
    {
        /// <summary>
        /// The polynom
        /// </summary>
        public uint Poly { get { return 0x04C11DB7; } }

        /// <summary>
        /// The initial value
        /// </summary>
        public uint Seed { get { return 0; } }

        /// <summary>
        /// Determines if an overflow will occur
        /// </summary>
        /// <param name="register"></param>
        /// <returns></returns>
        public bool OverflowOccures(uint register)
        {
            // The top bit of the 32-bit register is the bit that a left shift pushes out.
            return (register & 0x80000000) != 0;
        }

        /// <summary>
        /// Shift register
        /// </summary>
        /// <param name="register"></param>
        /// <returns></returns>
        public uint ShiftRegister(uint register)
        {
            // Shifting a uint wraps inside 32 bits, so no mask is needed.
            return register << 1;
        }

        /// <summary>
        /// Applies the polynomial
        /// </summary>
        /// <param name="register"></param>
        /// <returns></returns>
        public uint ApplyPoly(uint register)
        {
            // The seed here is 0, not 0xFFFFFFFF, and no final XOR takes place, so results match
            // only a non-reflected zero-seeded variant of polynomial 0x04C11DB7.
            return register ^ Poly;
        }
    }
}
