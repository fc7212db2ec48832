/*
 * Decodes the typed values of received frames and manages where this driver's ION configuration
 * comes from. ParseStateB turns one length-prefixed big-endian field into an int, uint, float,
 * complex pair or raw bytes at a caller-chosen offset of a value buffer. ParseStateE reads a
 * compact nibble-coded unsigned number. ParseStateF reads a structure header and then calls
 * ParseStateA until an element of type 10 closes the list; for the exception structure it
 * publishes the error text in the MD_LastErr register. All three move the shared Offset and Nibble
 * cursors by reference, and the configuration methods load handle lists and the password from the
 * SQL database, fall back to ReloadConfig, write the data back, report when a download is complete
 * and expand array-style input entries.
 */
#region Using Directives

using System;

#endregion

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIION : DDI
    {
        #region Parse GroupA
        /// <summary>
        /// Reads one field: a type/length nibble, an optional extended length, then Len payload
        /// bytes, stored in Value at ValueOffset according to the type code the caller passes in
        /// ValType. LenUsed reports how many bytes of Value were filled when something was stored:
        /// 4 for integer and float32 forms, 8 for complex, and Len for raw and float64 copies. On
        /// return Offset normally points past the payload, so consecutive calls walk a frame field
        /// by field.
        /// </summary>
        private void ParseStateB(byte[] Data, ref int Offset, ref byte[] Value, int ValueOffset, int ValLen, ref int ValType, out int LenUsed, ref int Nibble)
        {
            byte TypeLenNibble = GetNibble(Data, ref Offset, ref Nibble);
            // Nibble values 0 to 12 are the length itself; 13 means the real length is the next
            // byte, e.g. nibble 13 followed by 0x20 gives Len 32.
            int Len = TypeLenNibble == 13 ? Data[Offset] : TypeLenNibble;
            
            if (TypeLenNibble == 13 && Offset < MAXFRAMEPKT) Offset++;
            // Nibble 14 means a 4-byte big-endian length follows: bytes 00 00 01 00 give 1*256 =
            // 256. A top byte of 0x80 or more wraps the int to a negative value, which the
            // capacity check below treats as unusable.
            if (TypeLenNibble == 14 && Offset + 4 < MAXFRAMEPKT)
            {
                Len = Data[Offset] * 16777216 + Data[Offset + 1] * 65536 + Data[Offset + 2] * 256 + Data[Offset + 3];
                Offset += 4;
            }
            
            // Nibble 15 carries no payload and marks the end of a list: ValType becomes 10, the
            // value the ParseStateF loops stop on, and Offset is not advanced further.
            if (TypeLenNibble == 15)
            {
                ValType = 10;
                LenUsed = 0;
                return;
            }

            // From here LenUsed stays 0 until a case actually writes into Value.
            LenUsed = 0;

            // With no destination buffer, or a length that is negative or larger than the capacity
            // ValLen, the payload is skipped rather than decoded so the next field still starts at
            // the right offset; the offset stays put if the skip would run past MAXFRAMEPKT.
            if (Value == null || Len < 0 || Len > ValLen)
            {
                if (Len >= 0 && Len < MAXFRAMEPKT - Offset) Offset += Len;
                return;
            }

            switch (ValType)
            {
                // These type codes are copied verbatim, Len bytes as they appear in the frame.
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                    // The copy is skipped when Len bytes would reach MAXFRAMEPKT, but LenUsed
                    // still reports Len.
                    if (Len < MAXFRAMEPKT - Offset) memcpy(ref Value, ValueOffset, Data, Offset, Len);
                    LenUsed = Len;
                    break;
                // A signed 16-bit value is widened and stored as a 4-byte int. One byte is
                // sign-extended through sbyte (0xFF gives -1); two bytes are big-endian (0x01 0x02
                // gives 258).
                case DDI.INT16:
                    short SValue = (short)(sbyte)Data[Offset];
                    if (Len == 2) SValue = (short)(Data[Offset] * 256 + Data[Offset + 1]);
                    DDI.SetInt(ref Value, ValueOffset, SValue);
                    LenUsed = 4;
                    break;
                // A float64 is not converted: its 8 bytes are read as two big-endian 32-bit words,
                // the first written at ValueOffset and the second at ValueOffset+4. Any other
                // length writes nothing but still reports Len as used.
                case DDI.FLOAT64:
                    if (Offset + 8 < MAXFRAMEPKT)
                    {
                        if (Len == 8) DDI.SetUInt(ref Value, ValueOffset, Data[Offset + 0] * 16777216u + Data[Offset + 1] * 65536u + Data[Offset + 2] * 256u + Data[Offset + 3]);
                        if (Len == 8) DDI.SetUInt(ref Value, ValueOffset + 4, Data[Offset + 4] * 16777216u + Data[Offset + 5] * 65536u + Data[Offset + 6] * 256u + Data[Offset + 7]);
                    }
                    LenUsed = Len;
                    break;
                // Zero-extends a 1- to 4-byte big-endian number, e.g. 01 02 03 gives 0x010203 =
                // 66051; a length of 0 or above 4 stores 0. Nothing is stored and LenUsed stays 0
                // if the field would reach MAXFRAMEPKT.
                case DDI.UINT32:
                    if (Offset + 4 < MAXFRAMEPKT)
                    {
                        uint UIValue = 0;
                        if (Len == 0) UIValue = 0;
                        else if (Len == 1) UIValue = Data[Offset];
                        else if (Len == 2) UIValue = Data[Offset] * 256u + Data[Offset + 1];
                        else if (Len == 3) UIValue = (uint)(Data[Offset] * 65536u + Data[Offset + 1] * 256 + Data[Offset + 2]);
                        else if (Len == 4) UIValue = (uint)(Data[Offset] * 16777216u + Data[Offset + 1] * 65536 + Data[Offset + 2] * 256 + Data[Offset + 3]);

                        DDI.SetUInt(ref Value, ValueOffset, UIValue);
                        LenUsed = 4;
                    }
                    break;
                // Same big-endian reading as UINT32, but a set top bit in the first byte fills the
                // unused high bytes with ones so the sign is kept: FF FE gives 0xFFFE + 0xFFFF0000
                // = 0xFFFFFFFE, stored as -2.
                case DDI.INT32:
                    if (Offset + 4 < MAXFRAMEPKT)
                    {
                        uint UIValue = 0;
                        if (Len == 0) UIValue = 0;
                        else if (Len == 1)
                        {
                            UIValue = Data[Offset];
                            if ((Data[Offset] & 0x80) != 0) UIValue += 0xFFFFFF00u;
                        }
                        else if (Len == 2)
                        {
                            UIValue = Data[Offset] * 256u + Data[Offset + 1u];
                            if ((Data[Offset] & 0x80) != 0) UIValue += 0xFFFF0000u;
                        }
                        else if (Len == 3)
                        {
                            UIValue = (uint)(Data[Offset] * 65536u + Data[Offset + 1] * 256 + Data[Offset + 2]);
                            if ((Data[Offset] & 0x80) != 0) UIValue += 0xFF000000u;
                        }
                        else if (Len == 4) UIValue = (uint)(Data[Offset] * 16777216u + Data[Offset + 1] * 65536 + Data[Offset + 2] * 256 + Data[Offset + 3]);

                        DDI.SetInt(ref Value, ValueOffset, (int)UIValue);
                        LenUsed = 4;
                    }
                    break;
                // Wire order is big-endian; the bytes are copied in reverse into DecFlt, so the
                // last wire byte becomes DecFlt[0], before DDI.Float or DDI.Double convert them.
                // Whatever the wire width, the result is stored as a 4-byte float and needs ValLen
                // of at least 4.
                case DDI.FLOAT32:
                    byte[] DecFlt = new byte[10];

                    // An empty field stands for 0.0; LenUsed is not set in this branch.
                    if (Len == 0)
                    {
                        if (ValLen >= 4) DDI.SetFloat(ref Value, ValueOffset, 0);
                    }

                    if (Len == 4)
                    {
                        if (Offset + 4 < MAXFRAMEPKT)
                        {
                            DecFlt[0] = Data[Offset + 3];
                            DecFlt[1] = Data[Offset + 2];
                            DecFlt[2] = Data[Offset + 1];
                            DecFlt[3] = Data[Offset + 0];
                            if (ValLen >= 4)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, DDI.Float(DecFlt));
                                LenUsed = 4;
                            }
                        }
                    }
                    // An 8-byte double is read and then narrowed to float.
                    if (Len == 8)
                    {
                        if (Offset + 8 < MAXFRAMEPKT)
                        {
                            DecFlt[0] = Data[Offset + 7];
                            DecFlt[1] = Data[Offset + 6];
                            DecFlt[2] = Data[Offset + 5];
                            DecFlt[3] = Data[Offset + 4];
                            DecFlt[4] = Data[Offset + 3];
                            DecFlt[5] = Data[Offset + 2];
                            DecFlt[6] = Data[Offset + 1];
                            DecFlt[7] = Data[Offset + 0];
                            if (ValLen >= 4)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, (float)DDI.Double(DecFlt));
                                LenUsed = 4;
                            }
                        }
                    }
                    // A 10-byte value is reversed, passed to DDI.Double and narrowed to float; a
                    // debug entry is logged each time this form arrives.
                    if (Len == 10)
                    {
                        if (Offset + 10 < MAXFRAMEPKT)
                        {
                            DecFlt[0] = Data[Offset + 9];
                            DecFlt[1] = Data[Offset + 8];
                            DecFlt[2] = Data[Offset + 7];
                            DecFlt[3] = Data[Offset + 6];
                            DecFlt[4] = Data[Offset + 5];
                            DecFlt[5] = Data[Offset + 4];
                            DecFlt[6] = Data[Offset + 3];
                            DecFlt[7] = Data[Offset + 2];
                            DecFlt[8] = Data[Offset + 1];
                            DecFlt[9] = Data[Offset + 0];
                            if (ValLen >= 4)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, (float)DDI.Double(DecFlt));
                                LogWriteEntry(DDI.LogLevel.DEBUG, "DDIION: long double not yet supported!", System.Diagnostics.EventLogEntryType.Error);
                                LenUsed = 4;
                            }
                        }
                    }
                    break;

                // A complex value is two parts of equal width: the first is stored as a float at
                // ValueOffset and the second at ValueOffset+4, so ValLen must be at least 8.
                // Lengths 8, 16 and 20 mean parts of 4, 8 and 10 bytes, each byte-reversed like
                // FLOAT32.
                case DDI.FCOMPLEX:
                    byte[] Dbl2Int = new byte[10];
                    byte[] Dbl2Int2 = new byte[10];

                    // An empty complex field stores 0.0 in both parts.
                    if (Len == 0) { if (ValLen >= 8) { DDI.SetFloat(ref Value, ValueOffset, 0); DDI.SetFloat(ref Value, ValueOffset + 4, 0); LenUsed = 8; } }

                    if (Len == 8)
                    {
                        if (Offset + 8 < MAXFRAMEPKT)
                        {
                            // Bytes 0-3 are the first part and bytes 4-7 the second, each reversed
                            // into its own buffer.
                            Dbl2Int[0] = Data[Offset + 3];
                            Dbl2Int[1] = Data[Offset + 2];
                            Dbl2Int[2] = Data[Offset + 1];
                            Dbl2Int[3] = Data[Offset + 0];
                            Dbl2Int2[0] = Data[Offset + 7];
                            Dbl2Int2[1] = Data[Offset + 6];
                            Dbl2Int2[2] = Data[Offset + 5];
                            Dbl2Int2[3] = Data[Offset + 4];
                            if (ValLen >= 8)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, DDI.Float(Dbl2Int));
                                DDI.SetFloat(ref Value, ValueOffset + 4, DDI.Float(Dbl2Int2));
                                LenUsed = 8;
                            }
                        }
                    }
                    else if (Len == 16)
                    {
                        // Bytes 0-7 and 8-15 each hold a double that is narrowed to float.
                        if (Offset + 16 < MAXFRAMEPKT)
                        {
                            Dbl2Int[0] = Data[Offset + 7];
                            Dbl2Int[1] = Data[Offset + 6];
                            Dbl2Int[2] = Data[Offset + 5];
                            Dbl2Int[3] = Data[Offset + 4];
                            Dbl2Int[4] = Data[Offset + 3];
                            Dbl2Int[5] = Data[Offset + 2];
                            Dbl2Int[6] = Data[Offset + 1];
                            Dbl2Int[7] = Data[Offset + 0];
                            Dbl2Int2[0] = Data[Offset + 15];
                            Dbl2Int2[1] = Data[Offset + 14];
                            Dbl2Int2[2] = Data[Offset + 13];
                            Dbl2Int2[3] = Data[Offset + 12];
                            Dbl2Int2[4] = Data[Offset + 11];
                            Dbl2Int2[5] = Data[Offset + 10];
                            Dbl2Int2[6] = Data[Offset + 9];
                            Dbl2Int2[7] = Data[Offset + 8];
                            if (ValLen >= 8)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, (float)DDI.Double(Dbl2Int));
                                DDI.SetFloat(ref Value, ValueOffset + 4, (float)DDI.Double(Dbl2Int2));
                                LenUsed = 8;
                            }
                        }
                    }
                    else if (Len == 20)
                    {
                        // Bytes 0-9 and 10-19 each hold a 10-byte value; as with FLOAT32, a debug
                        // entry is logged.
                        if (Offset + 20 < MAXFRAMEPKT)
                        {
                            Dbl2Int[0] = Data[Offset + 9];
                            Dbl2Int[1] = Data[Offset + 8];
                            Dbl2Int[2] = Data[Offset + 7];
                            Dbl2Int[3] = Data[Offset + 6];
                            Dbl2Int[4] = Data[Offset + 5];
                            Dbl2Int[5] = Data[Offset + 4];
                            Dbl2Int[6] = Data[Offset + 3];
                            Dbl2Int[7] = Data[Offset + 2];
                            Dbl2Int[8] = Data[Offset + 1];
                            Dbl2Int[9] = Data[Offset + 0];
                            Dbl2Int2[0] = Data[Offset + 19];
                            Dbl2Int2[1] = Data[Offset + 18];
                            Dbl2Int2[2] = Data[Offset + 17];
                            Dbl2Int2[3] = Data[Offset + 16];
                            Dbl2Int2[4] = Data[Offset + 15];
                            Dbl2Int2[5] = Data[Offset + 14];
                            Dbl2Int2[6] = Data[Offset + 13];
                            Dbl2Int2[7] = Data[Offset + 12];
                            Dbl2Int2[8] = Data[Offset + 11];
                            Dbl2Int2[9] = Data[Offset + 10];
                            if (ValLen >= 8)
                            {
                                DDI.SetFloat(ref Value, ValueOffset, (float)DDI.Double(Dbl2Int));
                                DDI.SetFloat(ref Value, ValueOffset+4, (float)DDI.Double(Dbl2Int2));
                                LogWriteEntry(DDI.LogLevel.DEBUG, "DDIION: long double not yet supported!", System.Diagnostics.EventLogEntryType.Error);
                                LenUsed = 8;
                            }
                        }
                    }

                    break;
                default:
                    break;
            }

            // Skips the payload whichever type case ran, including unknown types that wrote
            // nothing, unless doing so would pass MAXFRAMEPKT.
            if (Len < MAXFRAMEPKT - Offset)
                Offset += Len;
        }
        #endregion

        #region Parse GroupE
        /// <summary>
        /// Overload that writes the number at the start of Value.
        /// </summary>
        private void ParseStateE(byte[] Data, ref int Offset, ref byte[] Value, int ValLen, ref int Nibble)
        {
            ParseStateE(Data, ref Offset, ref Value, 0, ValLen, ref Nibble);
        }
        /// <summary>
        /// Decodes an unsigned number into a 4-byte uint at ValueOffset. Without room for 4 bytes
        /// nothing is read and Offset does not move. A first nibble of 0 to 13 is the value itself.
        /// </summary>
        private void ParseStateE(byte[] Data, ref int Offset, ref byte[] Value, int ValueOffset, int ValLen, ref int Nibble)
        {
            if (ValLen < 4) return;
            DDI.SetUInt(ref Value, ValueOffset, GetNibble(Data, ref Offset, ref Nibble));

            // Nibble 14 means the value is the next two nibbles, high first: nibbles 14, 3, 10
            // give 3*16+10 = 58.
            if (DDI.UInt(Value) == 14)
            {
                DDI.SetUInt(ref Value, ValueOffset,  GetNibble(Data, ref Offset, ref Nibble) * 16u); // Initializing a byte with a specific Nibble
                DDI.SetUInt(ref Value, ValueOffset, DDI.UInt(Value) + GetNibble(Data, ref Offset, ref Nibble));
                return;
            }

            // Nibble 15 means eight more nibbles follow, most significant first. The loop shifts
            // the total left by 4 bits before adding each one, so nibbles 0,0,0,0,0,1,2,3 give
            // 0x123 = 291.
            if (DDI.UInt(Value) == 15)
            {
                DDI.SetUInt(ref Value, ValueOffset, 0);
                for (int i = 0; i < 8; i++)
                {
                    DDI.SetUInt(ref Value, ValueOffset, DDI.UInt(Value) * 16); // Initializing an integer by a Nibble variable
                    DDI.SetUInt(ref Value, ValueOffset, DDI.UInt(Value) + GetNibble(Data, ref Offset, ref Nibble));
                }
            }
        }
        #endregion
        
        #region Parse GroupF
        /// <summary>
        /// Overload that places the structure's elements from the start of Value.
        /// </summary>
        private void ParseStateF(byte[] Data, ref int Offset, ref byte[] Value, int ValLen, out int ValType, out int LenUsed, ref int Nibble)
        {
            ParseStateF(Data, ref Offset, ref Value, 0, ValLen, out ValType, out LenUsed, ref Nibble);
        }
        /// <summary>
        /// The first nibble selects the structure type reported in ValType. Elements are then
        /// parsed with ParseStateA, each written at ValueOffset plus the bytes already used and
        /// given the remaining capacity, until an element of type 10 ends the list. LenUsed returns
        /// the total the elements filled. Selector 7 is an exception reply and is handled
        /// completely here.
        /// </summary>
        private void ParseStateF(byte[] Data, ref int Offset, ref byte[] Value, int ValueOffset, int ValLen, out int ValType, out int LenUsed, ref int Nibble)
        {
            int LastValType = -1;
            int LastLenUsed = 0;
            switch (GetNibble(Data, ref Offset, ref Nibble))
            {
                case 0: ValType = 31; break;
                case 1: ValType = 33; break;
                case 2:
                    ValType = 37;
                    LenUsed = 0;
                    do
                    {
                        // Before each element, the type of the previous one is written into the
                        // last byte of Value; on the first pass LastValType is -1, so that byte
                        // becomes 255.
                        Value[ValLen - 1] = (byte)LastValType;
                        ParseStateA(Data, ref Offset, ref Value, ValueOffset + LenUsed, ValLen - LenUsed, out LastValType, out LastLenUsed, false);
                        LenUsed += LastLenUsed;
                    } while (LastValType != 10);
                    return;
                case 3: ValType = 34; break;
                case 4: ValType = 36; break;
                case 5: ValType = 35; break;
                case 6: ValType = 32; break;
                // An exception reply: its elements are read into a 100-byte scratch buffer. The
                // value DDI.UInt reads from its start is the error code, and the bytes from offset
                // 8 on hold optional zero-terminated text. The caller gets ValType 11 and LenUsed
                // 0, while the message goes to the logs and the MD_LastErr register.
                case 7:
                    int i;
                    LenUsed = 0;
                    int maxLen = 100;
                    byte[] Exception = new byte[100];

                    do
                    {
                        ParseStateA(Data, ref Offset, ref Exception, LenUsed, maxLen - LenUsed, out ValType, out LastLenUsed, false);
                        LenUsed += LastLenUsed;
                    } while (ValType != 10);

                    string exceptionVal;
                    switch (DDI.UInt(Exception))
                    {
                        case 1: exceptionVal = "Underflow"; break;
                        case 2: exceptionVal = "Overflow"; break;
                        case 3: exceptionVal = "Not Valid"; break;
                        case 4: exceptionVal = "Not Supported"; break;
                        case 5: exceptionVal = "Not Available"; break;
                        case 6: exceptionVal = "Invalid Method"; break;
                        case 7: exceptionVal = "Loss of Precision"; break;
                        case 8: exceptionVal = "Internal Error"; break;
                        case 9: exceptionVal = "Does Not Exist"; break;
                        case 10: exceptionVal = "Hardware Lockout"; break;
                        case 11: exceptionVal = "Invalid Password"; break;
                        // Unknown codes clear byte 8, so no bracketed text is appended; e.g. code
                        // 42 produces just "Unknown exception 42".
                        default: exceptionVal = string.Format("Unknown exception {0}", DDI.UInt(Exception)); Exception[8] = 0; break;
                    }
                    bool found;
                    System.Text.StringBuilder s = new System.Text.StringBuilder(exceptionVal);
                    // Codes with text produce, for example, "Overflow [abc]" for code 2 and text
                    // abc; copying stops at the first zero byte or after 92 characters.
                    if (Exception[8] != 0)
                        s.Append(" [");
                    for (i = 0; ((i < (maxLen - 8)) && (Exception[8 + i] != 0)); i++)
                        s.Append((char)Exception[8 + i]);
                    if (Exception[8] != 0)
                        s.Append("]");

                    // This log line is written before the register context is appended below, so
                    // it holds only the code and text.
                    LogMsg(("DDIION Receive: **** Exception returned from meter: " + s.ToString()), DDI.LogType.PacketIO);
                    // For an invalid password, the event log and MD_LastErr get this hint instead
                    // of the device text.
                    if (DDI.UInt(Exception) == 11)
                        s = new System.Text.StringBuilder("Password invalid or not enabled (on Configuration screen.)");

                    // Codes 4, 5 and 9 (not supported, not available, does not exist) go only to
                    // the packet log, not to the event log.
                    if (DDI.UInt(Exception) != 4 &&
                        DDI.UInt(Exception) != 5 &&
                        DDI.UInt(Exception) != 9)
                    {
                        LogWriteEntry(LogLevel.DEBUG, s.ToString(), System.Diagnostics.EventLogEntryType.Error);
                    }

                    ValType = 11;
                    LenUsed = 0;
                    found = false;
                    // Searches the registers before ION_IONInfoDownloaded for the one whose handle
                    // is being parsed, so the message can name the operation and register; the
                    // first match wins.
                    for (i = 0; (i < (int)DevReg.ION_IONInfoDownloaded); i++)
                    {
                        if (((IONRegPktInfo)RegPktInfos[i]).Handle == ParsingHandle)
                        {
                            found = true;
                            switch (ParsingMethod)
                            {
                                case (ushort)PktMethod.Get: s.Append(", Reading: " + Regs[i].Info.Name); break;
                                // A rejected write also clears the register's SetRequest flag.
                                case (ushort)PktMethod.Set: s.Append(", Writing: " + Regs[i].Info.Name); Regs[i].SetRequest = false; break;
                                default: s.Append(", Method " + ParsingMethod + " on " + Regs[i].Info.Name); break;
                            }
                            break;
                        }
                    }
                    // When no register owns the handle, the handle itself is named in four hex
                    // digits, e.g. 0x1A2 as "01A2h", together with the kind of handle list being
                    // fetched.
                    if (!found)
                    {
                        switch (ParsingMethod)
                        {
                            case (ushort)PktMethod.GetInIONInfoMgr: s.Append(", Reading input handles for module " + ParsingHandle.ToString("X4") + "h"); break;
                            case (ushort)PktMethod.GetInIONInfoOut: s.Append(", Reading output handles for module " + ParsingHandle.ToString("X4") + "h"); break;
                            case (ushort)PktMethod.GetInIONInfoMapInfo: s.Append(", Reading setup handles for module " + ParsingHandle.ToString("X4") + "h"); break;
                            default: s.Append(", Method " + ParsingMethod.ToString() + " on Handle " + ParsingHandle.ToString("X4") + "h"); break;
                        }
                    }
                    int j;
                    // Copies the message into MD_LastErr one byte per character, truncated to
                    // Size-1 characters so the terminating zero written next still fits.
                    for (j = 0; j < (Regs[(int)DevReg.MD_LastErr].Info.Size - 1) && j < s.Length; j++)
                        Regs[(int)DevReg.MD_LastErr].Value[j] = (byte)s[j];
                    // Marking the register set, clearing its pending read and running its
                    // callbacks publishes the error to whatever watches MD_LastErr.
                    Regs[(int)DevReg.MD_LastErr].Value[j] = 0;
                    Regs[(int)DevReg.MD_LastErr].ValueSet = true;
                    Regs[(int)DevReg.MD_LastErr].GetRequest = false;
                    Regs[(int)DevReg.MD_LastErr].DoCallBacks();
                    return;
                case 8: ValType = 30; break;
                case 9: ValType = 28; break;
                // Selector 15 is followed by two nibbles that are read and discarded before the
                // elements.
                case 15:
                    ValType = 38;
                    GetNibble(Data, ref Offset, ref Nibble);
                    GetNibble(Data, ref Offset, ref Nibble);
                    break;
                default: ValType = 38; break;
            }

            // Common element loop for every selector except 2 and 7.
            LenUsed = 0;
            do
            {
                ParseStateA(Data, ref Offset, ref Value, ValueOffset + LenUsed, ValLen - LenUsed, out LastValType, out LastLenUsed, false);
                LenUsed += LastLenUsed;
            } while (LastValType != 10);
        }
        #endregion

        #region IONConfiguration
        /// <summary>
        /// Overload for handle lists that start at index 0.
        /// </summary>
        private void FlagRegs(int Num, byte[] Handles, byte Mask)
        {
            FlagRegs(Num, Handles, 0, Mask);
        }
        /// <summary>
        /// Handles holds Num 16-bit big-endian handles starting at Offset. For each one, every
        /// register whose packet handle matches gets Mask ORed into its Avail bits; bytes 0x12 0x34
        /// name handle 0x1234 = 4660. The search takes Num times NumRegs comparisons, and a handle
        /// shared by several registers flags all of them.
        /// </summary>
        private void FlagRegs(int Num, byte[] Handles, int Offset, byte Mask)
        {
            int i, j;
            for (i = 0; i < Num; i++)
                for (j = 0; j < NumRegs; j++)
                {
                    if (((IONRegPktInfo)RegPktInfos[j]).Handle == Handles[Offset + i * 2] * 256 + Handles[Offset + i * 2 + 1])
                        ((IONRegPktInfo)RegPktInfos[j]).Avail |= Mask;
                }
        }
        /// <summary>
        /// Drops the configuration held in both IONInfo and IONInfoRW.
        /// </summary>
        private void DeleteConfig()
        {
            IONInfo.DeleteConfig();
            IONInfoRW.DeleteConfig();
        }

        /// <summary>
        /// Discards the stored ION configuration so it is fetched from the device again. The
        /// download-status registers are marked unset, every register gets availability bit 0x01
        /// only, and the default register definitions are restored before any custom names from the
        /// database are applied.
        /// </summary>
        public void ReloadConfig()
        {
            Regs[(int)DevReg.ION_IONInfoDownloaded].ValueSet = false;
            Regs[(int)DevReg.ION_Modules].ValueSet = false;
            Regs[(int)DevReg.ION_InputHandles].ValueSet = false;
            Regs[(int)DevReg.ION_OutputHandles].ValueSet = false;
            Regs[(int)DevReg.ION_SetupHandles].ValueSet = false;
            Regs[(int)DevReg.ION_DataInComplete].ValueSet = false;

            // Until handle lists are known, each register counts as available through bit 0x01,
            // the bit ConfigRead uses for input handles.
            for (int x = 0; x < NumRegs; x++)
            {
                ((IONRegPktInfo)RegPktInfos[x]).Avail = 0x01;
            }

            DeleteConfig();

            // Restores each register's default RegisterInfo, which also undoes the "Not available"
            // names set by ConfigRead.
            for (int i = 0; i < NumRegs; i++)
                Regs[i].Info = RegInfos[i];

            // Each custom register row gives the register number, name, scale (C1) and offset
            // (C0). The name is set on a new RegisterInfo built from the default entry, leaving
            // RegInfos unchanged. The reader is closed in finally even when a row fails.
            if (this.UseAEM_DB)
            {
                Utils.ClientSecPerms CS = new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
                DAL.Registers GUIRegs = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                System.Data.SqlClient.SqlDataReader SDR = GUIRegs.GetCustomRegisterList(CS, this.DevID);
                try {
                while (SDR.Read())
                {
                    int RegNum = SDR.GetInt32(0);
                    string RegName = SDR.GetString(1);
                    float C1 = SDR.GetFloat(2);
                    float C0 = SDR.GetFloat(3);
                    RegisterInfo RI = new RegisterInfo(RegInfos[RegNum]);
                    RI.Name = RegName;
                    Regs[RegNum].Info = RI;
                    Regs[RegNum].Scale = C1;
                    Regs[RegNum].Offset = C0;
                }
                } finally { SDR.Close(); }
            }

            IONInfoRW.ReadFeatureMgr = true;
            IONInfo.DownloadStartTime = System.DateTime.Now;
        }

        /// <summary>
        /// Loads the password, the aggregate setup counter and the ION configuration from the
        /// database instead of downloading them. Any failure after the connection is obtained ends
        /// in ReloadConfig. If no connection is returned, the method simply returns with the
        /// configuration already deleted.
        /// </summary>
        public override void ConfigRead()
        {
            base.ConfigRead();

            Siemens.Automation.PMC.Comm.SEAbusConfig cfg = this.P.Config;
            // In Mode 1 nothing is loaded and the existing configuration is kept.
            if (cfg.Mode == 1)
                return;

            DeleteConfig();

            System.Data.SqlClient.SqlConnection conn = null;
            try
            {
                conn = this.GetAEM_DB();
                if (conn == null)
                    return;

                conn.Open();

                System.Data.SqlClient.SqlCommand CMD = new System.Data.SqlClient.SqlCommand();

                System.Data.SqlClient.SqlDataReader SDR = null;
                try
                {
                    CMD.Connection = conn;
                    // A NULL PW column means the password is disabled; otherwise the stored string
                    // is parsed as a 16-bit integer, and a non-numeric or out-of-range value
                    // throws into the catch below.
                    CMD.CommandText = "SELECT PW, AggSetupCtr FROM SEA_Devices WHERE DeviceID = @DeviceID";
                    CMD.Parameters.AddWithValue("@DeviceID", this.DevID);
                    SDR = CMD.ExecuteReader();
                    SDR.Read();
                    if (SDR.IsDBNull(0))
                    {
                        PWEn = false;
                        PW = 0;
                    }
                    else
                    {
                        PWEn = true;
                        string PWTmp = SDR.GetString(0);
                        PW = Convert.ToInt16(PWTmp);
                    }
                    // A non-NULL counter is kept on the device object and also published in the
                    // ION_AggSetCtr register.
                    if (!SDR.IsDBNull(1))
                    {
                        ((DevION)Dev).AggSetupCtr = SDR.GetInt32(1);
                        Regs[(int)DevReg.ION_AggSetCtr].ValueSetUInt((uint)((DevION)Dev).AggSetupCtr);
                        Regs[(int)DevReg.ION_AggSetCtr].ValueSet = true;
                    }
                    CMD.Cancel();
                    SDR.Close();
                }
                catch(Exception E)
                {
                    // A failure here, including no row for the device (IsDBNull then throws
                    // because Read returned false), is only logged, and loading continues with the
                    // ION info.
                    LogMsg("Error reading device settings from database: " + E.Message, DDI.LogType.IONInfo);
                    if (SDR != null) SDR.Close();
                }
                // The command object is reused for DBRead, so the DeviceID parameter is removed
                // first.
                CMD.Parameters.Clear();

                LogMsg("Starting to load ION Info from database.", DDI.LogType.IONInfo);
                // If the stored ION info cannot be read, the connection is closed and the
                // configuration reloaded; the early return skips the availability pass.
                if (!IONInfo.DBRead(IONInfoRW, DevID, conn, CMD))
                {
                    conn.Close();
                    LogMsg("ERROR loading ION Info from database - reloading from device.", DDI.LogType.IONInfo);
                    ReloadConfig();
                    return;
                }
                LogMsg("Completed loading ION Info from database.", DDI.LogType.IONInfo);

                // Availability is rebuilt from the stored handle lists: all bits are cleared, then
                // 0x01 is set for input handles, 0x02 for setup and 0x04 for output, ORed together
                // when a handle is in several lists; a handle in both input and setup ends with
                // Avail 0x03.
                for (int x = 0; x < NumRegs; x++)
                {
                    ((IONRegPktInfo)RegPktInfos[x]).Avail = 0x00;
                }

                for (int i = 0; i < IONInfo.HModule.Length; i++)
                {
                    // Each module is guarded separately, so a failing module leaves its flags
                    // unset while later modules are still processed.
                    try
                    {
                        for (int j = 0; (IONInfo.HInput[i] != null) && (j < IONInfo.HInput[i].Length); j++)
                            for (int k = 0; k < NumRegs; k++)
                            {
                                if (((IONRegPktInfo)RegPktInfos[k]).Handle == IONInfo.HInput[i][j])
                                    ((IONRegPktInfo)RegPktInfos[k]).Avail |= 0x01;
                            }
                        for (int j = 0; (IONInfo.HSetup[i] != null) && (j < IONInfo.HSetup[i].Length); j++)
                            for (int k = 0; k < NumRegs; k++)
                            {
                                if (((IONRegPktInfo)RegPktInfos[k]).Handle == IONInfo.HSetup[i][j])
                                    ((IONRegPktInfo)RegPktInfos[k]).Avail |= 0x02;
                            }
                        for (int j = 0; (IONInfo.HOutput[i] != null) && (j < IONInfo.HOutput[i].Length); j++)
                            for (int k = 0; k < NumRegs; k++)
                            {
                                if (((IONRegPktInfo)RegPktInfos[k]).Handle == IONInfo.HOutput[i][j])
                                    ((IONRegPktInfo)RegPktInfos[k]).Avail |= 0x04;
                            }
                    }
                    catch (Exception E) { string s = E.Message; }
                }
                
                // Registers before ION_IONInfoDownloaded with no availability bit are renamed "Not
                // available", keeping their DDE name, size, type and category.
                for (int x = 0; x < (int)DevReg.ION_IONInfoDownloaded; x++)
                {
                    if (((IONRegPktInfo)RegPktInfos[x]).Avail == 0)
                    {
                        string notAvailable = "Not available";
                        RegisterInfo RI = new RegisterInfo(notAvailable, Regs[x].Info.DDEName, Regs[x].Info.Size, Regs[x].Info.Type, Regs[x].Info.Category);
                        Regs[x].Info = RI;
                    }
                }
                
                // Marks the download-status registers as set, the same flags ReloadConfig clears,
                // to show that the ION info is present.
                Regs[(int)DevReg.ION_IONInfoDownloaded].ValueSet = true;
                Regs[(int)DevReg.ION_IONInfoDownloaded].GetRequest = false;
                Regs[(int)DevReg.ION_Modules].ValueSet = true;
                Regs[(int)DevReg.ION_InputHandles].ValueSet = true;
                Regs[(int)DevReg.ION_OutputHandles].ValueSet = true;
                Regs[(int)DevReg.ION_SetupHandles].ValueSet = true;
                Regs[(int)DevReg.ION_DataInComplete].ValueSet = true;

                conn.Close();
            }
            catch (Exception EE)
            {
                // Any unexpected failure closes the connection and falls back to ReloadConfig.
                string s = EE.Message;
                if (conn != null) conn.Close();
                this.ReloadConfig();
            }
        }

        /// <summary>
        /// Writes the password back and, if ION info is present, the whole ION configuration. All
        /// exceptions are caught and discarded, so failures here are silent apart from the DBWrite
        /// result messages.
        /// </summary>
        public override void ConfigWrite()
        {
            base.ConfigWrite();
            try
            {
                System.Data.SqlClient.SqlConnection conn = this.GetAEM_DB();
                if (conn == null)
                    return;

                conn.Open();

                try
                {
                    System.Data.SqlClient.SqlCommand CMD = new System.Data.SqlClient.SqlCommand();
                    CMD.Connection = conn;
                    // The password is stored as its decimal string, the form ConfigRead parses
                    // back with Convert.ToInt16; when disabled the column is set to NULL.
                    if (this.PWEn)
                    {
                        CMD.CommandText = "UPDATE SEA_Devices SET PW=@PW WHERE DeviceID=@DeviceID";
                        CMD.Parameters.AddWithValue("@PW", this.PW.ToString());
                    }
                    else
                        CMD.CommandText = "UPDATE SEA_Devices SET PW=NULL WHERE DeviceID=@DeviceID";
                    CMD.Parameters.AddWithValue("@DeviceID", this.DevID);
                    CMD.ExecuteNonQuery();
                    CMD.Parameters.Clear();

                    // ION_Modules is set only once ION info has been loaded or completed, so
                    // without it there is nothing to write.
                    if (!Regs[(int)DevReg.ION_Modules].ValueSet)
                    {
                        conn.Close();
                        return;
                    }

                    LogMsg("Starting to update ION Info in database.", DDI.LogType.IONInfo);
                    if (IONInfo.DBWrite(this.DevID, conn, CMD, false))
                    {
                        LogMsg("Completed updating ION Info in database.", DDI.LogType.IONInfo);
                    }
                    else
                    {
                        LogMsg("Error while updating ION Info in database - rolled back transaction.", DDI.LogType.IONInfo);
                    }
                }
                catch (Exception E) { E.ToString(); }
                conn.Close();
            }
            catch (Exception E) { E.ToString(); }
        }

        /// <summary>
        /// Reports whether every part of the ION info download has finished and, if so, publishes
        /// the module and handle counts. Returns false while no module handles exist, while any
        /// manager, module, input-register, output or setup read flag (including the enum flags) is
        /// still pending, or when that check throws.
        /// </summary>
        public bool IONInfoComplete()
        {
            try
            {
                if (IONInfo.HModule == null) return false;
                if (IONInfo.HModule.Length == 0) return false;
                
                int i;

                for (i = 0; i < IONInfo.HManager.Length; i++)
                    if (IONInfoRW.ReadMgr[i]) return false;
                
                try
                {
                    // Every module's flags must be clear; output and setup flags are checked per
                    // handle, so a module whose HOutput is null needs no output reads.
                    for (i = 0; i < IONInfo.ModCnt; i++)
                    {

                        if (IONInfoRW.ReadMod[i]) return false;
                        if (IONInfoRW.ReadIReg[i]) return false;
                        if (IONInfo.HOutput[i] != null)
                            for (int j = 0; j < IONInfo.HOutput[i].Length; j++)
                            {
                                if ((IONInfoRW.ReadOReg[i][j]) || (IONInfoRW.ReadORegEnum[i][j])) return false;
                            }
                        if (IONInfo.HSetup[i] != null)
                            for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
                            {
                                if ((IONInfoRW.ReadSReg[i][j]) || (IONInfoRW.ReadSRegEnum[i][j])) return false;
                            }

                    }
                } catch (Exception E) { E.ToString(); return false; }

                // Handle counts are summed over all modules; if this loop throws, the counts
                // gathered so far are still published.
                int HandleInputCount = 0;
                int HandleOutputCount = 0;
                int HandleSetupCount = 0;

                try
                {
                    for (i = 0; i < IONInfo.ModCnt; i++)
                    {
                        if (IONInfo.HInput[i] != null)
                            HandleInputCount += IONInfo.HInput[i].Length;

                        if (IONInfo.HOutput[i] != null)
                            HandleOutputCount += IONInfo.HOutput[i].Length;
                        if (IONInfo.HSetup[i] != null)
                            HandleSetupCount += IONInfo.HSetup[i].Length;
                    }
                }
                catch (Exception E) { E.ToString(); }

                // Each count is cast to ushort, so only its low 16 bits are published (70000
                // becomes 4464). Setting the value, clearing GetRequest and running callbacks is
                // repeated for all four registers.
                Regs[(int)DevReg.ION_Modules].ValueSetUShort((ushort)IONInfo.ModCnt);
                Regs[(int)DevReg.ION_Modules].ValueSet = true;
                Regs[(int)DevReg.ION_Modules].GetRequest = false;
                Regs[(int)DevReg.ION_Modules].DoCallBacks();

                Regs[(int)DevReg.ION_InputHandles].ValueSetUShort((ushort)HandleInputCount);
                Regs[(int)DevReg.ION_InputHandles].ValueSet = true;
                Regs[(int)DevReg.ION_InputHandles].GetRequest = false;
                Regs[(int)DevReg.ION_InputHandles].DoCallBacks();

                Regs[(int)DevReg.ION_OutputHandles].ValueSetUShort((ushort)HandleOutputCount);
                Regs[(int)DevReg.ION_OutputHandles].ValueSet = true;
                Regs[(int)DevReg.ION_OutputHandles].GetRequest = false;
                Regs[(int)DevReg.ION_OutputHandles].DoCallBacks();

                Regs[(int)DevReg.ION_SetupHandles].ValueSetUShort((ushort)HandleSetupCount);
                Regs[(int)DevReg.ION_SetupHandles].ValueSet = true;
                Regs[(int)DevReg.ION_SetupHandles].GetRequest = false;
                Regs[(int)DevReg.ION_SetupHandles].DoCallBacks();


                LogMsg("ION information download is completed.  Updating database now..", DDI.LogType.IONInfo);

                return true;
            }
            catch (Exception E) { E.ToString(); }
            return false;
        }

        /// <summary>
        /// Expands the first array-style input entry of module m into numbered single entries.
        /// Entries with Max 1 are skipped, and the scan stops at the first other entry. Only if
        /// that entry's Min equals its Max is it replaced by Max entries named "name 1" to "name
        /// Max", with later entries moved up by Max-1 places and its Max set to 1. One call handles
        /// at most one entry.
        /// </summary>
        private void AdjustInputRange(int m)
        {
            try
            {
                if (IONInfo.HIRegMin[m] != null)
                {
                    for (int i = 0; i < IONInfo.HIRegMin[m].Length; i++)
                    {
                        if (IONInfo.HIRegMax[m][i] == 1) continue;

                        try
                        {

                            // Example: names A, B, C with B at i=1 and Min=Max=3 become A, "B 1",
                            // "B 2", "B 3", C, with C moved from index 2 to 2+3-1 = 4.
                            if (IONInfo.HIRegMin[m][i] == IONInfo.HIRegMax[m][i])
                            {
                                string[] tmpS = IONInfo.HIRegNames[m];
                                int[][] tmpI = IONInfo.HIRegClass[m];
                                int[] tmpE = IONInfo.HIRegEFlag[m];
                                // The new arrays keep the old lengths; each later entry is copied
                                // under its own try, so an entry whose new index falls past the
                                // end is skipped and copying goes on.
                                IONInfo.HIRegNames[m] = new string[IONInfo.HIRegNames[m].Length];
                                IONInfo.HIRegClass[m] = new int[IONInfo.HIRegNames[m].Length][];
                                IONInfo.HIRegEFlag[m] = new int[IONInfo.HIRegEFlag[m].Length];

                                int j;

                                for (j = 0; j < i; j++)
                                {
                                    IONInfo.HIRegNames[m][j] = tmpS[j];
                                    IONInfo.HIRegClass[m][j] = tmpI[j];
                                    IONInfo.HIRegEFlag[m][j] = tmpE[j];
                                }

                                for (j = 0; j < IONInfo.HIRegMax[m][i]; j++)
                                {
                                    IONInfo.HIRegNames[m][i + j] = tmpS[i] + " " + (j + 1).ToString();
                                    IONInfo.HIRegClass[m][i + j] = tmpI[i];
                                    IONInfo.HIRegEFlag[m][i + j] = tmpE[i];
                                }

                                for (j = i + 1; j < tmpS.Length; j++)
                                {
                                    try
                                    {
                                        // Copying stops at the first empty name; null names are
                                        // passed over.
                                        if (tmpS[j] != null)
                                            if (tmpS[j].Length > 0)
                                            {
                                                IONInfo.HIRegNames[m][j + IONInfo.HIRegMax[m][i] - 1] = tmpS[j];
                                                IONInfo.HIRegClass[m][j + IONInfo.HIRegMax[m][i] - 1] = tmpI[j];
                                                IONInfo.HIRegEFlag[m][j + IONInfo.HIRegMax[m][i] - 1] = tmpE[j];
                                            }
                                            else
                                                j = tmpS.Length;
                                    }
                                    catch (Exception E) { E.ToString(); }
                                }
                                
                                // Setting Max to 1 lets a later call skip this entry, and the
                                // assignment to i ends the scan.
                                IONInfo.HIRegMax[m][i] = 1;
                                i = IONInfo.HIRegMin[m].Length;

                            }
                            else
                                i = IONInfo.HIRegMin[m].Length;
                        }
                        catch (Exception E) { E.ToString(); }
                    }
                }

            }
            catch (Exception E) { E.ToString(); }
        }
        #endregion
    }
}
