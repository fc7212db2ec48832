/*
 * Converts a list of 16-bit register values into the byte layout expected for a given
 * DeviceValueType. SwapByteOrder picks a routine per layout. Numeric types reverse the register
 * order and swap the two bytes of each register, UINT_8 also masks the high byte, IM0 structures
 * swap only selected registers, and timestamped floats append a swapped timestamp. Array layouts
 * come back untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class HoldingRegistersFormatter
    {
        /// <summary>
        /// The constructor replaces this empty list with the caller's list reference, so later
        /// changes the caller makes to that list are seen here.
        /// </summary>
        private List<UInt16> registers = new List<UInt16>();

        public HoldingRegistersFormatter(List<UInt16> registers)
        {
            this.registers = registers;
        }

        /// <summary>
        /// Each call reads the stored registers afresh. The result is a new list, except for the
        /// two array layouts, which return the stored list itself.
        /// </summary>
        public List<UInt16> SwapByteOrder(DeviceValueType layout)
        {
            switch (layout)
            {
                case DeviceValueType.BYTE_ARRAY:
                    return registers;
                case DeviceValueType.CHAR_ARRAY:
                    return registers;
                case DeviceValueType.UINT_8:
                    return FormatByte();
                case DeviceValueType.UINT_16:
                    // UINT_16 and SINT_16 take one register, UINT_32 and FP_32 take two, and
                    // UINT_64 and FP_64 take four; the count must match exactly.
                    return SwapRegisters(1);
                case DeviceValueType.UINT_32:
                    return SwapRegisters(2);
                case DeviceValueType.UINT_64:
                    return SwapRegisters(4);
                case DeviceValueType.SINT_16:
                    return SwapRegisters(1);
                case DeviceValueType.FP_32:
                    return SwapRegisters(2);
                case DeviceValueType.FP_64:
                    return SwapRegisters(4);
                case DeviceValueType.IM0_STRUCTURE:
                    return SwapIm0StructureBytes();
                case DeviceValueType.FP_32_TS:
                    return SwapTimestampedRegisters(2);
                default:
                    throw new ArgumentException("Formatter received register values with unknown data layout!");
            }
        }

        /// <summary>
        /// Needs exactly one register. Example: 0x1234 is swapped to 0x3412, then masked to 0x12.
        /// </summary>
        private List<UInt16> FormatByte()
        {
            List<UInt16> swappedRegisters = SwapRegisters(1);

            // the 8 most significant bits set to zeros
            swappedRegisters[0] &= 0xFF;

            return swappedRegisters;
        }

        /// <summary>
        /// Throws unless the list holds exactly quantity registers, then writes them in reverse
        /// order with each one byte-swapped. Example with quantity 2: [0x1234, 0xABCD] becomes
        /// [0xCDAB, 0x3412].
        /// </summary>
        private List<UInt16> SwapRegisters(int quantity)
        {
            if (registers.Count != quantity)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                                            string.Format("to format correctly! Should receive {0}, instead received: ", quantity) +
                                            string.Format("{0}", registers.Count));
            }

            UInt16[] swappedRegisters = new UInt16[registers.Count];
            for (int i = 0; i < quantity; i++)
            {
                swappedRegisters[i] = SwapRegisterBytes(registers[(quantity - 1) - i]);
            }

            return swappedRegisters.ToList();
        }

        /// <summary>
        /// There is no count check here. Fewer than quantity registers make the indexing throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<UInt16> SwapTimestampedRegisters(int quantity)
        {
            // Only the first registers form the value; they are swapped here, and the timestamp
            // step appends the registers that follow them.
            List<UInt16> swapped = new List<UInt16>();
            for (int i = 0; i < quantity; i++)
            {
                swapped.Add(SwapRegisterBytes(registers[(quantity - 1) - i]));
            }
            SwapTimestamp(swapped);
            return swapped;
        }

        /// <summary>
        /// Appends the last register, then the one before it, each byte-swapped, whatever the
        /// list's length. Example: [a, b, c, d] with quantity 2 gives swap(b), swap(a), swap(d),
        /// swap(c).
        /// </summary>
        private void SwapTimestamp(List<UInt16> swapped)
        {
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 1]));
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 2]));
        }

        private List<UInt16> SwapIm0StructureBytes()
        {
            //IM0.3.1 specifies structure with 27 registers
            if (registers.Count != 27)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values" +
                                            string.Format(" to format Uint8 correctly! Should receive 27, instead received: {0}", registers.Count));
            }
            // Starts from a copy of all 27 registers. Registers 0, 19, 22, 23, 24 and 26 are
            // byte-swapped, while 1–18, 20, 21 and 25 keep their bytes; register order is never
            // reversed.
            var deserializedValues = new List<UInt16>(registers);

            deserializedValues[0] = SwapRegisterBytes(registers[0]);
            for (int registerCounter = 1; registerCounter < 19; registerCounter++)
                deserializedValues[registerCounter] = registers[registerCounter];
            deserializedValues[19] = SwapRegisterBytes(registers[19]);
            deserializedValues[20] = registers[20];
            deserializedValues[21] = registers[21];
            deserializedValues[22] = SwapRegisterBytes(registers[22]);
            deserializedValues[23] = SwapRegisterBytes(registers[23]);
            deserializedValues[24] = SwapRegisterBytes(registers[24]);
            deserializedValues[25] = registers[25];
            deserializedValues[26] = SwapRegisterBytes(registers[26]);

            return deserializedValues;
        }

        /// <summary>
        /// BitConverter uses machine byte order both ways, so exchanging the two bytes in between
        /// gives the swapped value on any platform; for example, 0x1234 becomes 0x3412.
        /// </summary>
        private UInt16 SwapRegisterBytes(UInt16 register)
        {
            Byte[] registerBytes = BitConverter.GetBytes(register);
            Byte[] swappedBytes = new Byte[registerBytes.Length];
            swappedBytes[0] = registerBytes[1];
            swappedBytes[1] = registerBytes[0];
            return BitConverter.ToUInt16(swappedBytes, 0);
        }
    }
}
