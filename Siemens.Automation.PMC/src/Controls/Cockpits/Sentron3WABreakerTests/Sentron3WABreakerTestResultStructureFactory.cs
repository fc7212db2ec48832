/*
 * Builds a breaker test result from a raw byte buffer by reading bytes 2 through 5 as one 32-bit
 * field. Two groups of eight bits each collapse into one flag, which is set when any bit in its
 * group is 1. Bits 28 and 29 each set one flag directly. Bits 0-3, 8, 13-20 and 30 are ignored,
 * and a flag stays false unless a matching bit is 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class Sentron3WABreakerTestResultStructureFactory
    {
        private readonly byte[] _bytes;

        public Sentron3WABreakerTestResultStructureFactory(byte[] bytes)
        {
            _bytes = bytes;
        }

        public Sentron3WABreakerTestResult BreakerTestResults()
        {
            var sentron3WABreakerTestResult = new Sentron3WABreakerTestResult();
            // BitArray numbers bits from the low bit of the first byte taken, so index 0 is bit 0
            // of byte 2 and index 31 is bit 7 of byte 5. A buffer shorter than six bytes gives
            // fewer than 32 bits, and the indexing below then throws.
            var actionAlarmBitField = new BitArray(_bytes.Skip(2).Take(4).ToArray());

            var memoryTestBoolList = new List<bool>();
            var transducerTestBoolList = new List<bool>();

            // The loop runs through bit 31, so every grouped bit is read.
            for (int i = 0; i <= 31; i++)
            {
                switch (i)
                {
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 31:
                        memoryTestBoolList.Add(actionAlarmBitField[i]);
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        transducerTestBoolList.Add(actionAlarmBitField[i]);
                        break;
                    default:
                        continue;

                }
            }
            // One set bit is enough, so the loop stops at the first one found.
            foreach (bool boolean in memoryTestBoolList)
            {
                if (boolean)
                {
                    // Set global variable Memory_Test to True
                    sentron3WABreakerTestResult.Memory_Test = true;
                    break;
                }

            }

            foreach (bool boolean in transducerTestBoolList)
            {
                if (boolean)
                {
                    // Set global variable Transducer_Test to True
                    sentron3WABreakerTestResult.Transducer_Test = true;
                    break;
                }
            }

            // A single bit decides each of these flags, with no grouping.
            if (actionAlarmBitField[28] == true)
            {
                // Set global variable Option_plug_Test to True
                sentron3WABreakerTestResult.Option_plug_Test = true;
            }
            if (actionAlarmBitField[29] == true)
            {
                // Set global variable Measuring_circuit_Test to True
                sentron3WABreakerTestResult.Measuring_circuit_Test = true;
            }

            return sentron3WABreakerTestResult;
        }
    }
}
