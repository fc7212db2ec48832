/*
 * Wraps a set of ModbusFunctionCodes flags together with a 16-bit parameter. It converts the flags
 * to and from a "; "-separated text form for persistence, and an unparsable text falls back to
 * None.
 */
using System;
using System.Linq;

using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// The struct is needed because the code can contain several functioncodes,
    /// the Code should not accepted as written.
    /// </summary>
    [Serializable]
    public struct ModbusFunctionCodesStruct
    {
        private ModbusFunctionCodes m_Code;

        internal ModbusFunctionCodes Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }

        internal static ModbusFunctionCodesStruct FromCode(ModbusFunctionCodes code, ushort parameter = 0)
        {
            // The parameter defaults to 0 when only a code is given.
            return new ModbusFunctionCodesStruct() { Code = code, ModbusCodeParameter = parameter };
        }

        internal UInt16 ModbusCodeParameter { get; set; }

        internal string CodeToSave
        {
            get
            {
                // Each set flag of Code becomes one entry, so two flags A and B save as "A; B".
                var flags = Code.GetFlags();
                string result = string.Join("; ", flags.Select(x => x.ToString()));
                return result;
            }
            set
            {
                ModbusFunctionCodes code;
                // Semicolons are turned into commas because Enum.TryParse reads comma-separated
                // names as a flag combination. A text that fails to parse resets the code to None
                // instead of throwing, but a null value throws in Replace.
                if (Enum.TryParse(value.Replace(';', ','), out code))
                    m_Code = code;
                else
                    m_Code = ModbusFunctionCodes.None;
            }
        }
    }
}
