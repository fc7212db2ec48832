namespace Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils
{
    /// <summary>
    /// Crc traits for 16 bit items
    /// </summary>
    class Crc16Traits : ICrcTraits<ushort>
    {
        /// <summary>
        /// The polynom
        /// </summary>
        public ushort Poly { get { return 0x8005; } }

        /// <summary>
        /// The initial value
        /// </summary>
        public ushort Seed { get { return 0xFFFF; } }

        /// <summary>
        /// Determines if an overflow will occur
        /// </summary>
        /// <param name="register"></param>
        /// <returns></returns>
        public bool OverflowOccures(ushort register)
        {
            // The top bit of the 16-bit register is the bit that a left shift pushes out.
            return (register & 0x8000) != 0;
        }

        /// <summary>
        /// Greatly simplified shift left method
        /// </summary>
        /// <param name="register">current register value</param>
        /// <returns>shifted register value</returns>
        public ushort ShiftRegister(ushort register)
        {
            // The cast back to ushort discards bit 16, because C# promotes the shift to int.
            return (ushort)(register << 1);
        }

        /// <summary>
        /// Greatly simplified appyPoly method that only applies the polynom.
        /// We have to have this "double method" idea because of the if statement
        /// in the Calculate method to keep performance as efficient as possible
        /// </summary>
        /// <param name="register">current register value</param>
        /// <returns>register exclusively or'd with the application polynom</returns>
        public ushort ApplyPoly(ushort register)
        {
            // The polynomial 0x8005 is applied after the shift, so it works on the register
            // without its old top bit. Starting from the 0xFFFF seed, no reflection and no final
            // XOR take place.
            return (ushort)(register ^ Poly);
        }
    }
}
