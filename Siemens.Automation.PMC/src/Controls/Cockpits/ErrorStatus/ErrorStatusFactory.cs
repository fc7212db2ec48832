/*
 * Turns a numeric error word into a list of error-name strings. The constructor converts the
 * nullable double to a 32-bit integer and keeps its bytes. GetErrorList then walks bits 0 to 31
 * and adds a fixed name for each defined bit that is set. Bits with no case (0, 2, 3 and 9) are
 * read but produce nothing. Names come out in ascending bit order, not in the order the cases are
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.ErrorStatus
{
    public class ErrorStatusFactory
    {
        /// <summary>
        /// Four bytes from BitConverter.GetBytes. On a little-endian host byte 0 holds the lowest
        /// eight bits, so BitArray index x is bit x of the integer.
        /// </summary>
        private readonly byte[] _bytes;

        /// <summary>
        /// A field rather than a local, so names added by one GetErrorList call are still in the
        /// list when the same instance is asked again.
        /// </summary>
        private List<string> ErrorList = new List<string>();

       
        /// <summary>
        /// A null argument is boxed as null, and Convert.ToInt32 turns it into 0, which gives an
        /// empty error list. A non-null value is rounded to the nearest integer with halves going
        /// to even, so 2.5 becomes 2. Values outside the Int32 range throw OverflowException here.
        /// </summary>
        public ErrorStatusFactory(double? bytes)
        {
            _bytes = BitConverter.GetBytes(Convert.ToInt32(bytes));
        }

        public List<string> GetErrorList()
        {
            // The BitArray built from four bytes holds 32 bits, with index 0 being the lowest bit
            // of byte 0.
            BitArray binary = new BitArray(_bytes);
            
            // The loop visits every one of the 32 positions, and the switch maps a set position to
            // its name. Example: input 144 (0x90) sets bits 4 and 7, so the result is the Rogo_L1
            // name followed by the Rogo_LN name.
            for (int x = 0; x <= 31; x++)
            {
                switch (x)
                {
                    // Bits 24 to 31 come from the highest byte. Input 16777216 (2^24) sets only
                    // bit 24 and yields just the UCP RAM name.
                    case 24:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_UCP_RAM_Error");
                        break;
                    case 25:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_UCP_ROM_Error ");
                        break;
                    case 26:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_UCA_RAM_Error");
                        break;
                    case 27:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_UCA_ROM_Error");
                        break;
                    case 28:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_RTP_Error");
                        break;
                    case 29:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_AFE_Error");
                        break;
                    case 30:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_IEP_uCP_Error");
                        break;
                    case 31:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_SKM_uCP_Error");
                        break;
                    // Bits 16 to 23 come from the third byte.
                    case 16:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_DKS_IR_Error");
                        break;
                    case 17:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_DKS_TR_Error");
                        break;
                    case 18:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_DKS_ISD_Error");
                        break;
                    case 19:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_DKS_TSD_Error");
                        break;
                    case 20:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_DKS_II_Error");
                        break;
                    case 21:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_IEP_uCA_Error");
                        break;
                    case 22:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_SKM_uCA_Error");
                        break;
                    case 23:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_FSMC_Error");
                        break;
                    // Bit 8 is the only one handled here; bit 9 has no case and is ignored.
                    case 8:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_CUBICLE_Error");
                        break;
                    // Bit 1 is the only defined bit in the lowest nibble; bits 0, 2 and 3 fall to
                    // the default branch.
                    case 1:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_RTC_Error");
                        break;
                    case 10:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_FW_Update_Error");
                        break;
                    case 11:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_uCCom_Error");
                        break;
                    case 12:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_TripLatch_Error");
                        break;
                    case 13:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_VTAP_Error");
                        break;
                    case 14:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_LifeTime_Error");
                        break;
                    case 15:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_Temperature_Error");
                        break;
                    case 4:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_Rogo_L1_Error");
                        break;
                    case 5:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_Rogo_L2_Error");
                        break;
                    case 6:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_Rogo_L3_Error");
                        break;
                    case 7:
                        if (binary[x])
                            ErrorList.Add("Etu_ETU_ERROR_FLAGS_TU_Rogo_LN_Error");
                        break;
                    // Positions without a case, and any case whose bit is clear, add nothing.
                    default:
                        break;
                }
            }

            // Returns the field itself, not a copy, so callers and later calls share one list.
            return ErrorList;
        }
    }
}
