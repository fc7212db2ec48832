/*
 * Converts lists of Modbus holding registers between byte orders according to the value type.
 * Single- and multi-register numbers have their register order reversed and the two bytes of each
 * register swapped. The 8-bit case also masks off the high byte. Timestamped floats and the
 * 27-register IM0 structure get their own patterns, and byte and char arrays pass through
 * unchanged. A register count that does not match the value type throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
   

    public class HoldingRegistersFormatter
    {
        /// <summary>
        /// The constructor replaces this list with the caller's list without copying it, so the
        /// BYTE_ARRAY and CHAR_ARRAY cases hand back that same instance.
        /// </summary>
        private List<ushort> registers = new List<ushort>();

        public HoldingRegistersFormatter(List<ushort> registers)
        {
            this.registers = registers;
        }

        /// <summary>
        /// The value type sets the expected register count: 1 for 8- and 16-bit values, 2 for
        /// 32-bit, 4 for 64-bit and FP_32_TS, 27 for IM0_STRUCTURE, and any count for byte and char
        /// arrays.
        /// </summary>
        public List<ushort> SwapByteOrder(DeviceValueType layout)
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

        private List<ushort> FormatByte()
        {
            // Example: 0x12AB is swapped to 0xAB12, and the mask keeps the low byte, giving
            // 0x0012.
            List<ushort> swapped = SwapRegisters(1);

            swapped[0] &= 0x00FF;

            return swapped;
        }

        /// <summary>
        /// The count must equal quantity exactly. Example for two registers: [0x1234, 0x5678]
        /// becomes [0x7856, 0x3412].
        /// </summary>
        private List<ushort> SwapRegisters(int quantity)
        {
            if (registers.Count != quantity)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                                             string.Format("to format correctly! Should receive {0}, instead received: ",
                                                            quantity) +
                                             string.Format("{0}", registers.Count));
            }

            var copy = new ushort[registers.Count];
            for (int i = 0; i < quantity; ++i)
            {
                // For FP_32_TS only the first two of the four registers are passed in here, so
                // quantity equals the count.
                copy[i] = SwapRegisterBytes(registers[quantity - 1 - i]);
            }
            return copy.ToList();
        }

        private List<ushort> SwapTimestampedRegisters(int quantity)
        {
            if (registers.Count != quantity + 2)
            {
                throw new ArgumentException(string.Format("Formatter received incorrect amount of register values to format correctly! Should receive {0}, instead received: {1}",
                                                          quantity + 2, registers.Count));
            }
            // A new formatter over just the first quantity registers lets SwapRegisters pass its
            // exact-count check.
            var swapped = new HoldingRegistersFormatter(registers.Take(quantity).ToList()).SwapRegisters(quantity);
            SwapTimestamp(swapped);
            
            return swapped;
        }

        /// <summary>
        /// Appends the last register and then the second-to-last, each byte-swapped, so [a, b, c,
        /// d] ends as [s(b), s(a), s(d), s(c)], where s is the byte swap.
        /// </summary>
        private void SwapTimestamp(List<ushort> swapped)
        {
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 1]));
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 2]));
        }

        private List<ushort> SwapIm0StructureBytes()
        {
            const int REGISTER_COUNT = 27;
            if (registers.Count != REGISTER_COUNT)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values" +
                                            string.Format(
                                                    " to format Uint8 correctly! Should receive 27, instead received: {0}",
                                                   registers.Count));
            }

            // Starting from a copy keeps registers 1 to 18, 20, 21 and 25 as they are; only
            // indices 0, 19, 22, 23, 24 and 26 get their two bytes swapped.
            List<ushort> swapped = new List<ushort>(registers);

            swapped[0] = SwapRegisterBytes(registers[0]); //swap first 2 bytes
            for (int i = 1; i <= 18; ++i)          // don't swap the next 18 bytes
            {
                swapped[i] = registers[i];
            }
            swapped[19] = SwapRegisterBytes(registers[19]);   // swap the next 2 bytes
            swapped[20] = registers[20];              // skip next 2 bytes
            swapped[21] = registers[21];              // skip next 2 bytes
            swapped[22] = SwapRegisterBytes(registers[22]);
            swapped[23] = SwapRegisterBytes(registers[23]);
            swapped[24] = SwapRegisterBytes(registers[24]);
            swapped[25] = registers[25];              // don't swap the next 2 bytes
            swapped[26] = SwapRegisterBytes(registers[26]);

            return swapped;
        }

        /// <summary>
        /// BitConverter reads and writes in the same machine byte order, so exchanging the two
        /// bytes in between swaps them on any platform: 0x1234 becomes 0x3412.
        /// </summary>
        private ushort SwapRegisterBytes(ushort register)
        {
            byte[] temperarayArray = BitConverter.GetBytes(register);
            byte[] swappedArray = new byte[temperarayArray.Length];
            swappedArray[0] = temperarayArray[1];
            swappedArray[1] = temperarayArray[0];

            return BitConverter.ToUInt16(swappedArray, 0);
        }
    }
}
