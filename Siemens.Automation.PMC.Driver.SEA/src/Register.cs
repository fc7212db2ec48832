using System;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Driver;

using log4net;
using log4net.Core;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Summary description for Register.
    /// </summary>
    public class Register : System.MarshalByRefObject
    {
        // Format codes of the SQD circuit monitor's register table (DDISQDCM.2), read by DDISQDCM's Sprintf.
        public const ushort U16SS = 15, I16SS = 16, I16S1DP = 17, I16S2DP = 18, Hex16 = 19, U16S1DP = 20, U16S2DP = 21,
            U16S3DP = 22, U16S4DP = 23, U32T = 24, U32S3DP = 25, U64S3DP = 26, I64S3DP = 27, A16d2 = 28, A24d6 = 29, A16d16 = 30,
            Day = 31, GainCode = 32, RepDefCodes = 33, TimeStamp = 34, MfgDate = 35, Meter_Config = 36, Scale_Code = 37,
            Cea_Range = 38, CEA_Options = 39, Enable_Code = 40, Pfac = 41, Sync_Code = 42, Form_Code = 43, U16SS0DPIP = 44,
            U16SS0DPCIP = 45, U16SS0DPCVIP = 46, U16SS0DPVIP = 47, U16SS0DPWP = 48, I16SS0DPIP = 49, BaseModelCM = 50, U16P1 = 52;

        /// <summary>
        /// the driver linked to this register
        /// </summary>
        public DDI  D;                  // My DDI
        /// <summary>
        /// the listnr used by PLCClass
        /// </summary>
        public int RegID;  //  My register ID
        /// <summary>
        /// Stays null while no listener is registered, which is why every invoke is guarded by a
        /// null check.
        /// </summary>
        private DDICallback callBacks;
        private DDICallback toCallBacks;

        /// <summary>
        /// the register info
        /// copied from plc-xml
        /// </summary>
        public RegisterInfo Info;   // Register info (from XML object)

        /// <summary>
        /// Set if this value has a source (writer) and is not a sink.
        /// </summary>
        public long SourceId;

        /// <summary>
        /// byte-array of the registervalue (no reorganization)
        /// this byteArray will be written to the plc in case CpPoseStatus = WriteIt
        /// </summary>
        public byte[] OutValue;

        /// <summary>
        /// this byteArray 've been read from the plc not reorganized in any way
        /// </summary>
        public byte[] Value;

        /// <summary>
        /// Set if Poll ()
        /// </summary>
        public bool GetRequest;
        /// <summary>
        /// Set if PollCont ()
        /// </summary>
        public int ContinGet;
        /// <summary>
        /// Set if Set ()
        /// </summary>
        public bool SetRequest;
        /// <summary>
        /// Set when value are got from PLC
        /// </summary>
        public bool ValueSet;
        /// <summary>
        /// Why - just set
        /// </summary>
        public bool Flag2;

        /// <summary>
        /// Value status flags
        /// </summary>
        public WriteStatuses WriteStatus;
        /// <summary>
        /// from xml
        /// </summary>
        public float Scale;
        /// <summary>
        /// <summary>from xml
        /// </summary>
        public ushort Mask;
        /// <summary>
        /// from xml
        /// </summary>
        public float Offset;
        /// <summary>
        /// from xml
        /// </summary>
        public bool NotAvail;

        #region public Register (RegisterInfo I, DDI D)

        /// <summary>
        /// Create and initialize a register
        /// </summary>
        /// <param name="I"></param>
        /// <param name="D"></param>
        public Register (RegisterInfo I, DDI D)
        {
            // Register derives from MarshalByRefObject, so remoting clients work on this instance
            // through a proxy, not on a copy.
            Info        = I;
            // Both buffers are sized once from I.Size. Every offset accessor needs the offset plus
            // the width of its type to fit within that size; longValue(0), for example, needs a
            // Size of at least 8.
            Value       = new Byte [I.Size];
            OutValue    = new Byte [I.Size];
            this.D      = D;
            Scale       = 1.0f;
            Mask        = 0xFFFF;
            Offset      = 0.0f;
            SourceId    = 0;
            WriteStatus = WriteStatuses.Write_NotSetYet;
        }

        #endregion

        #region ~Register ()

        ~Register ()
        {
        }

        #endregion

        #region public virtual void Poll ()

        /// <summary>
        /// Poll a value
        /// </summary>
        public virtual void Poll ()
        {
            GetRequest = true;
        }

        #endregion

        #region public void PollCont ()

        /// <summary>
        /// Poll registrered by this callback once
        /// </summary>
        public void PollCont ()
        {
            // A counter rather than a flag, so several users can ask for continuous polling at
            // once. It gets back to zero only when every PollCont has a matching StopCont.
            ContinGet++;
        }

        #endregion

        #region public void StopCont ()

        /// <summary>
        /// Stop polling a continuous get registrered by this callback
        /// </summary>
        public void StopCont ()
        {
            ContinGet--;
        }

        #endregion

        #region public void Set (Byte [] Val)

        /// <summary>
        /// Set the OutValue
        /// </summary>
        /// <param name="Val"></param>
        public void Set (Byte [] Val)
        {
            // Clears ValueSet, so ValueValid returns false after a Set until ValueSet is set
            // again.
            ValueSet    = false;
            SetRequest  = true;
            // Copies exactly Info.Size bytes. A Val shorter than that throws
            // IndexOutOfRangeException after part of OutValue has already been overwritten.
            for (int i = 0; i < Info.Size; i++)
                OutValue [i] = Val [i];
        }

        #endregion
        #region public bool ValueValid ()

        /// <summary>
        /// Check if a value has allready been set
        /// if one has - then the program can now use it
        /// </summary>
        /// <returns></returns>
        public bool ValueValid ()
        {
            return ValueSet;
        }

        #endregion

        #region public event DDICallback CallBack

        /// <summary>
        /// New data has arrived Calback are invoced
        /// they are then removed from the callbacklist
        /// </summary>
        public event DDICallback CallBack
        {
            // Synchronized takes the lock on this instance, so an add and a remove on this event
            // running at the same time do not lose changes to the delegate list.
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                callBacks += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                callBacks -= value;
            }
        }

        #endregion
        #region public event DDICallback TOCallBack

        /// <summary>
        /// CallBack when Timeout
        /// </summary>
        public event    DDICallback TOCallBack
        {
            // Same locking as the CallBack accessors, applied to the timeout list.
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                toCallBacks += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                toCallBacks -= value;
            }
        }

        #endregion

        #region public void SetCallback (DDICallback DCB)

        /// <summary>
        /// Set a new callback
        /// </summary>
        /// <param name="DCB"></param>
        public void SetCallback (DDICallback DCB)
        {
            callBacks += DCB;
        }

        #endregion
        #region public void RemoveCallback (DDICallback DCB)

        /// <summary>
        /// Unset a specific callback
        /// </summary>
        /// <param name="DCB"></param>
        public void RemoveCallback (DDICallback DCB)
        {
            callBacks -= DCB;
        }

        #endregion
        #region public void SetTOCallback (DDICallback DCB)

        /// <summary>
        /// Set a new time exceeded callback
        /// </summary>
        /// <param name="DCB"></param>
        public void SetTOCallback (DDICallback DCB)
        {
            toCallBacks += DCB;
        }

        #endregion
        #region public void RemoveTOCallback (DDICallback DCB)

        /// <summary>
        /// Unset a specific time exceeded callback
        /// </summary>
        /// <param name="DCB"></param>
        public void RemoveTOCallback (DDICallback DCB)
        {
            toCallBacks -= DCB;
        }

        #endregion

        #region public void DoCallBacks ()

        /// <summary>
        /// Do all callbacks registrered with this value
        /// remove them
        /// </summary>
        public void DoCallBacks ()
        {
            // The log entry is written only when callback logging is on and at least one listener
            // is registered.
            if (D.LogCallbacks && callBacks != null)
                D.LogWriteEntry (DDI.LogLevel.ALWAYS, D.Name + ": " + Info.Name + ".DoCallbacks ()",
                                EventLogEntryType.Information, (short)DDI.DriverEventId.ENTER_DO_CALLBACKS);
            if (callBacks != null)
            {
                try
                {
                    // Invoke calls the subscribers in order and stops at the first one that
                    // throws, so the subscribers after it are not called for this update.
                    callBacks.Invoke (this, new EventArgs ());
                }
                catch (Exception se)
                {
                    if (D.LogCallbacks)
                        D.LogWriteEntry (DDI.LogLevel.ERROR, 
                            D.Name + ": " + Info.Name + ".Callbacks () ERROR, CallBack being cleared. Exception: " + se.Message,
                            EventLogEntryType.Error, (short)DDI.DriverEventId.CALLBACK_EXCEPTION);
                    // Setting the list to null drops every listener, not only the one that threw,
                    // and each must register again to be notified. When nothing throws, the list
                    // is kept, so listeners stay registered across calls.
                    callBacks = null;
                }
            }
            // Timeout listeners are also called after new data. They get the same empty EventArgs
            // as on a timeout, so the argument does not tell a listener which path ran.
            if (D.LogCallbacks && toCallBacks != null)
                D.LogWriteEntry (DDI.LogLevel.ALWAYS, D.Name + ": " + Info.Name + ".DoTOCallbacks () with NO TIMEOUT",
                                EventLogEntryType.Information, (short)DDI.DriverEventId.ENTER_DO_CALLBACKS_NOTO);
            if (toCallBacks != null)
            {
                try
                {
                    toCallBacks.Invoke (this, new EventArgs ());
                }
                catch (Exception se)
                {
                    if (D.LogCallbacks)
                        D.LogWriteEntry (DDI.LogLevel.ERROR, 
                            D.Name + ": " + Info.Name + ".TOCallbacks () with NO TIMEOUT ERROR, TOCallBack being cleared. Exception: " + se.Message,
                            EventLogEntryType.Error, (short)DDI.DriverEventId.CALLBACK_EXCEPTION);
                    toCallBacks = null;
                }
            }
        }

        #endregion
        #region public void DoTOCallBacks ()

        /// <summary>
        /// Do all time exceeded callbacks registrered with this value
        /// remove them
        /// </summary>
        public void DoTOCallBacks ()
        {
            // Only the timeout list runs here; new-data listeners in callBacks are not called on a
            // timeout.
            if (D.LogCallbacks && toCallBacks != null)
                D.LogWriteEntry (DDI.LogLevel.ALWAYS, D.Name + ": " + Info.Name + ".DoTOCallbacks () with TIMEOUT",
                                    EventLogEntryType.Information, (short)DDI.DriverEventId.ENTER_DO_CALLBACKS_TO);
            if (toCallBacks != null)
            {
                try
                {
                    toCallBacks.Invoke (this, new EventArgs ());
                }
                catch (Exception se)
                {
                    if (D.LogCallbacks)
                        D.LogWriteEntry (DDI.LogLevel.ERROR, 
                            D.Name + ": " + Info.Name + ".TOCallbacks () with TIMEOUT ERROR, TOCallBack being cleared. Exception: " + se.Message,
                            EventLogEntryType.Error, (short)DDI.DriverEventId.CALLBACK_EXCEPTION);
                    // As in DoCallBacks, one throwing listener clears every timeout listener.
                    toCallBacks = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Set the Value Array to this the src
        /// </summary>
        /// <param name="Src"></param>
        /// <param name="SrcOffset"></param>
        /// <param name="Size">Size is in bytes<</param>
        #region public void Valuememcpy (byte[] Src, int SrcOffset, int Size)

        public void Valuememcpy (byte[] Src, int SrcOffset, int Size)
        {
            this.Valuememcpy (0, Src, SrcOffset, Size);
        }

        #endregion
        #region public void Valuememcpy (int DestOffset, byte[] Src, int Size)

        /// <summary>
        /// The int before the array is the destination offset; in the overload with the int after
        /// the array it is the source offset.
        /// </summary>
        public void Valuememcpy (int DestOffset, byte[] Src, int Size)
        {
            this.Valuememcpy (DestOffset, Src, 0, Size);
        }

        #endregion
        #region public void Valuememcpy (byte[] Src, int Size)

        public void Valuememcpy (byte[] Src, int Size)
        {
            this.Valuememcpy (0, Src, 0, Size);
        }

        #endregion

        /// <summary>
        /// There are no range checks beyond the arrays' own. If DestOffset + Size passes the end of
        /// Value, or SrcOffset + Size the end of Src, the bytes before the failing index are
        /// already copied when the exception is thrown.
        /// </summary>
        public void Valuememcpy (int DestOffset, byte[] Src, int SrcOffset, int Size)
        {
            for (int Ptr = 0; Ptr < Size; Ptr++)
                Value [DestOffset + Ptr] = Src [SrcOffset + Ptr];
        }

        #region public void OutValuememcpy (byte[] Src, int SrcOffset, int Size)

        public void OutValuememcpy (byte[] Src, int SrcOffset, int Size)
        {
            this.OutValuememcpy (0, Src, SrcOffset, Size);
        }

        #endregion
        #region public void OutValuememcpy (int DestOffset, byte[] Src, int Size)

        public void OutValuememcpy (int DestOffset, byte[] Src, int Size)
        {
            this.OutValuememcpy (DestOffset, Src, 0, Size);
        }

        #endregion
        #region public void OutValuememcpy (byte[] Src, int Size)

        public void OutValuememcpy (byte[] Src, int Size)
        {
            this.OutValuememcpy (0, Src, 0, Size);
        }

        #endregion

        #region public void OutValuememcpy (int DestOffset, byte[] Src, int SrcOffset, int Size)

        /// <summary>
        /// Same copy rules as Valuememcpy, but into OutValue, the pending write buffer.
        /// </summary>
        public void OutValuememcpy (int DestOffset, byte[] Src, int SrcOffset, int Size)
        {
            for (int Ptr = 0; Ptr < Size; Ptr++)
                OutValue [DestOffset + Ptr] = Src[SrcOffset + Ptr];
        }

        #endregion

        #region public void ValueSetShort (int Offset, short Val)

        /// <summary>
        /// Low byte first, writing the bytes at Offset and Offset + 1: 0x1234 is stored as 34 12.
        /// </summary>
        public void ValueSetShort (int Offset, short Val)
        {
            Value [Offset + 0] = (byte)(Val & 0xFF);
            Value [Offset + 1] = (byte)((Val >> 8) & 0xFF);
        }

        #endregion
        #region public void ValueSetUShort (int Offset, ushort Val)

        public void ValueSetUShort (int Offset, ushort Val)
        {
            Value [Offset + 0] = (byte)(Val % 256);
            Value [Offset + 1] = (byte)(Val / 256);
        }

        #endregion
        #region public void ValueSetInt (int Offset, int Val)

        /// <summary>
        /// Low byte first: 0x12345678 is stored as 78 56 34 12, the layout intValue reads back.
        /// </summary>
        public void ValueSetInt (int Offset, int Val)
        {
            Value [Offset + 0] = (byte)(Val & 0xFF);
            Value [Offset + 1] = (byte)((Val >> 8) & 0xFF);
            Value [Offset + 2] = (byte)((Val >> 16) & 0xFF);
            Value [Offset + 3] = (byte)((Val >> 24) & 0xFF);
        }

        #endregion
        #region public void ValueSetUInt (int Offset, uint Val)

        public void ValueSetUInt (int Offset, uint Val)
        {
            Value [Offset + 0] = (byte)(Val % 256);
            Value [Offset + 1] = (byte)(Val / 256 % 256);
            Value [Offset + 2] = (byte)(Val / 256 / 256 % 256);
            Value [Offset + 3] = (byte)(Val / 256 / 256 / 256 % 256);
        }

        #endregion
        #region public void ValueSetFloat (int Offset, float Val)

        /// <summary>
        /// Lays a float or a double over its own bytes, so B0 to B7 follow the host's native byte
        /// order, not a fixed order. F covers B0 to B3 and D covers B0 to B7.
        /// </summary>
        [StructLayout (LayoutKind.Explicit)]
        public struct Union
        {
            [FieldOffset (0)] public byte B0;
            [FieldOffset (1)] public byte B1;
            [FieldOffset (2)] public byte B2;
            [FieldOffset (3)] public byte B3;
            [FieldOffset (4)] public byte B4;
            [FieldOffset (5)] public byte B5;
            [FieldOffset (6)] public byte B6;
            [FieldOffset (7)] public byte B7;
            [FieldOffset (0)] public float F;
            [FieldOffset (0)] public double D;
        }

        /// <summary>
        /// Stores the four bytes of Val in host order; on a little-endian host 1.0f is stored as 00
        /// 00 80 3F. Value must hold offset + 4 bytes.
        /// </summary>
        public void ValueSetFloat (int Offset, float Val)
        {
            Union U = new Union ();
            U.B0 = 0;
            U.B1 = 0;
            U.B2 = 0;
            U.B3 = 0;
            U.F = Val;
            Value [Offset + 0] = U.B0;
            Value [Offset + 1] = U.B1;
            Value [Offset + 2] = U.B2;
            Value [Offset + 3] = U.B3;
        }

        #endregion
        #region public void ValueSetDouble (int Offset, double Val)

        /// <summary>
        /// Stores eight bytes in host order; on a little-endian host 1.0 is stored as 00 00 00 00
        /// 00 00 F0 3F.
        /// </summary>
        public void ValueSetDouble (int Offset, double Val)
        {
            Union U = new Union ();
            U.B0 = 0;
            U.B1 = 0;
            U.B2 = 0;
            U.B3 = 0;
            U.B4 = 0;
            U.B5 = 0;
            U.B6 = 0;
            U.B7 = 0;
            U.D = Val;
            Value [Offset + 0] = U.B0;
            Value [Offset + 1] = U.B1;
            Value [Offset + 2] = U.B2;
            Value [Offset + 3] = U.B3;
            Value [Offset + 4] = U.B4;
            Value [Offset + 5] = U.B5;
            Value [Offset + 6] = U.B6;
            Value [Offset + 7] = U.B7;
        }

        #endregion
        #region public void ValueSetShort (short Val)

        public void ValueSetShort (short Val)
        {
            this.ValueSetShort (0, Val);
        }

        #endregion
        #region public void ValueSetUShort (ushort Val)

        public void ValueSetUShort (ushort Val)
        {
            this.ValueSetUShort (0, Val);
        }

        #endregion
        #region public void ValueSetInt (int Val)

        public void ValueSetInt (int Val)
        {
            this.ValueSetInt (0, Val);
        }

        #endregion
        #region public void ValueSetUInt (uint Val)

        public void ValueSetUInt (uint Val)
        {
            this.ValueSetUInt (0, Val);
        }

        #endregion
        #region public void ValueSetFloat (float Val)

        public void ValueSetFloat (float Val) 
        {
            this.ValueSetFloat (0, Val);
        }

        #endregion
        #region public void ValueSetDouble (double Val)

        public void ValueSetDouble (double Val) 
        {
            this.ValueSetDouble (0, Val);
        }

        #endregion

        #region public void OutValueSetCharArray (int Offset, char[] Val)

        /// <summary>
        /// Stops at Info.Size or at the end of Val, whichever comes first. Unlike
        /// OutValueSetString, the bytes after the copied chars are not cleared.
        /// </summary>
        public void OutValueSetCharArray (int Offset, char[] Val)
        {
            for (int I = 0; (Offset + I < this.Info.Size) && (I < Val.Length); I++)
                OutValue [Offset + I] = (byte)Val [I];
        }

        #endregion
        #region public void OutValueSetShort (int Offset, short Val)

        public void OutValueSetShort (int Offset, short Val)
        {
            OutValue [Offset + 0] = (byte)(Val & 0xFF);
            OutValue [Offset + 1] = (byte)((Val >> 8) & 0xFF);
        }

        #endregion
        #region public void OutValueSetUShort (int Offset, ushort Val)

        public void OutValueSetUShort (int Offset, ushort Val)
        {
            OutValue [Offset + 0] = (byte)(Val % 256);
            OutValue [Offset + 1] = (byte)(Val / 256);
        }

        #endregion
        #region public void OutValueSetUShortSwapped (int Offset, ushort Val)

        /// <summary>
        /// High byte first, the reverse of OutValueSetUShort: 0x1234 is stored as 12 34.
        /// </summary>
        public void OutValueSetUShortSwapped (int Offset, ushort Val)
        {
            OutValue [Offset + 1] = (byte)(Val % 256);
            OutValue [Offset + 0] = (byte)(Val / 256);
        }

        #endregion
        #region public void OutValueSetInt (int Offset, int Val)

        /// <summary>
        /// Low byte first: 0x12345678 becomes 78 56 34 12.
        /// </summary>
        public void OutValueSetInt (int Offset, int Val)
        {
            OutValue [Offset + 0] = (byte)(Val & 0xFF);
            OutValue [Offset + 1] = (byte)((Val >> 8) & 0xFF);
            OutValue [Offset + 2] = (byte)((Val >> 16) & 0xFF);
            OutValue [Offset + 3] = (byte)((Val >> 24) & 0xFF);
        }

        #endregion
        #region public void OutValueSetUInt (int Offset, uint Val)

        public void OutValueSetUInt (int Offset, uint Val)
        {
            OutValue [Offset + 0] = (byte)(Val % 256);
            OutValue [Offset + 1] = (byte)(Val / 256 % 256);
            OutValue [Offset + 2] = (byte)(Val / 256 / 256 % 256);
            OutValue [Offset + 3] = (byte)(Val / 256 / 256 / 256 % 256);
        }

        #endregion
        #region public void OutValueSetUIntSwapped (int Offset, uint Val)

        /// <summary>
        /// High byte first: 0x12345678 is stored as 12 34 56 78, the layout uintValueSwap reads.
        /// </summary>
        public void OutValueSetUIntSwapped (int Offset, uint Val)
        {
            OutValue [Offset + 3] = (byte)(Val % 256);
            OutValue [Offset + 2] = (byte)(Val / 256 % 256);
            OutValue [Offset + 1] = (byte)(Val / 256 / 256 % 256);
            OutValue [Offset + 0] = (byte)(Val / 256 / 256 / 256 % 256);
        }

        #endregion

        #region public void OutValueSetFloat (int Offset, float Val)

        /// <summary>
        /// Same host byte order as ValueSetFloat, but the bytes go into OutValue.
        /// </summary>
        public void OutValueSetFloat (int Offset, float Val)
        {
            Union U = new Union ();
            U.B0 = 0;
            U.B1 = 0;
            U.B2 = 0;
            U.B3 = 0;
            U.F = Val;
            OutValue [Offset + 0] = U.B0;
            OutValue [Offset + 1] = U.B1;
            OutValue [Offset + 2] = U.B2;
            OutValue [Offset + 3] = U.B3;
        }

        #endregion
        #region public void OutValueSetDouble (int Offset, double Val)

        public void OutValueSetDouble (int Offset, double Val)
        {
            Union U = new Union ();
            U.B0 = 0;
            U.B1 = 0;
            U.B2 = 0;
            U.B3 = 0;
            U.B4 = 0;
            U.B5 = 0;
            U.B6 = 0;
            U.B7 = 0;
            U.D = Val;
            OutValue [Offset + 0] = U.B0;
            OutValue [Offset + 1] = U.B1;
            OutValue [Offset + 2] = U.B2;
            OutValue [Offset + 3] = U.B3;
            OutValue [Offset + 4] = U.B4;
            OutValue [Offset + 5] = U.B5;
            OutValue [Offset + 6] = U.B6;
            OutValue [Offset + 7] = U.B7;
        }

        #endregion

        /// <summary>
        /// Each char keeps only its low 8 bits. Text longer than OutValue is cut off with no
        /// terminator. A null source throws at ToCharArray before OutValue is changed.
        /// </summary>
        public void OutValueSetString(string source)
        {
            char[] tmp = source.ToCharArray();
            for (int i = 0; (i < OutValue.Length) && (i < tmp.Length); i++)
            {
                OutValue[i] = (byte)tmp[i];
            }
            // Fills the rest with zeros so no bytes of an earlier, longer string remain: "AB" into
            // 5 bytes gives 41 42 00 00 00.
            for (int i = tmp.Length; (i < OutValue.Length); i++)
            {
                OutValue[i] = 0;
            }
        }
        /// <summary>
        /// Bytes before Offset are left as they were; the copy and the zero fill both stop at the
        /// end of OutValue.
        /// </summary>
        public void OutValueSetString(string source, int Offset)
        {
            char[] tmp = source.ToCharArray();
            for (int i = 0; (i + Offset < OutValue.Length) && (i < tmp.Length); i++)
            {
                OutValue [i + Offset] = (byte)tmp [i];
            }
            for (int i = tmp.Length; (i + Offset < OutValue.Length); i++)
            {
                this.OutValue [i + Offset] = 0;
            }
        }

        #region public void OutValueSetCharArray (char[] Val)

        public void OutValueSetCharArray (char[] Val)
        {
            this.OutValueSetCharArray (0, Val);
        }

        #endregion
        #region public void OutValueSetShort (short Val)

        public void OutValueSetShort (short Val)
        {
            this.OutValueSetShort (0, Val);
        }

        #endregion
        #region public void OutValueSetUShort (ushort Val)

        public void OutValueSetUShort (ushort Val)
        {
            this.OutValueSetUShort (0, Val);
        }

        #endregion
        #region public void OutValueSetInt (int Val)

        public void OutValueSetInt (int Val)
        {
            this.OutValueSetInt (0, Val);
        }

        #endregion
        #region public void OutValueSetUInt (uint Val)

        public void OutValueSetUInt (uint Val)
        {
            this.OutValueSetUInt (0, Val);
        }

        #endregion
        #region public void OutValueSetFloat (float Val)

        public void OutValueSetFloat (float Val)
        {
            this.OutValueSetFloat (0, Val);
        }

        #endregion
        #region public void OutValueSetDouble (double Val)

        public void OutValueSetDouble (double Val)
        {
            this.OutValueSetDouble (0, Val);
        }

        #endregion

        #region public float floatValue ()

        /// <summary>
        /// Convenience for get of float from written
        /// data
        /// </summary>
        /// <returns></returns>
        public float floatValue ()
        {
            return (floatValue (0));
        }

        public double doubleValue()
        {
            return(doubleValue(0));
        }

        public ushort ushortValue ()
        {
            return (ushortValue (0));
        }
        public short shortValue ()
        {
            return (shortValue (0));
        }
        #endregion

        #region public uint uintValue ()

        /// <summary>
        /// Convenience for get of uint from written data
        /// </summary>
        /// <returns></returns>
        public uint uintValue ()
        {
            return (uintValue (0));
        }

        #endregion
        #region public int intValue ()

        /// <summary>
        /// Convenience for get of int from written data
        /// </summary>
        /// <returns></returns>
        public int intValue ()
        {
            return (intValue (0));
        }

        #endregion
        #region public ulong ulongValue ()

        /// <summary>
        /// Convenience for get of ulong from written data
        /// </summary>
        /// <returns></returns>
        public ulong ulongValue ()
        {
            return (ulongValue (0));
        }

        #endregion
        #region public long longValue ()

        /// <summary>
        /// Convenience for get of long from written data
        /// </summary>
        /// <returns></returns>
        public long longValue ()
        {
            return (longValue (0));
        }
  
        #endregion

        #region public float floatValueSwap ()

        /// <summary>
        /// Convenience for get of float from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public float floatValueSwap ()
        {
            return (floatValueSwap (0));
        }

        #endregion

        #region public ushort ushortValueSwap ()

        /// <summary>
        /// Convenience for get of ushort from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public ushort ushortValueSwap ()
        {
            return (ushortValueSwap (0));
        }

        #endregion
        #region public short shortValueSwap ()

        /// <summary>
        /// Convenience for get of short from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public short shortValueSwap ()
        {
            return (shortValueSwap (0));
        }

        #endregion
        #region public uint uintValueSwap ()

        /// <summary>
        /// Convenience for get of uint from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public uint uintValueSwap ()
        {
            return (uintValueSwap (0));
        }

        #endregion
        #region public int intValueSwap ()

        /// <summary>
        /// Convenience for get of int from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public int intValueSwap ()
        {
            return (intValueSwap (0));
        }

        #endregion
        #region public ulong ulongValueSwap ()

        /// <summary>
        /// Convenience for get of ulong from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public ulong ulongValueSwap ()
        {
            return (ulongValueSwap (0));
        }

        #endregion
        #region public long longValueSwap ()

        /// <summary>
        /// Convenience for get of long from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public long longValueSwap ()
        {
            return (longValueSwap (0));
        }

        #endregion

        #region public string stringValue ()

        /// <summary>
        /// Convenience for get of string from written data
        /// but bytes swapped
        /// </summary>
        /// <returns></returns>
        public string stringValue ()
        {
            // Passing -1 asks for the whole value, as the length parameter of the two-argument
            // overload describes.
            return (stringValue (0, -1));
        }

        #endregion

        #region public float floatValue (int offset)

        /// <summary>
        /// Convenience for get of float from written data
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public float floatValue (int offset)
        {
            return (DDI.Float (this.Value, offset));
        }

        #endregion

        public double doubleValue (int offset)
        {
            return (DDI.Double (Value, offset));
        }

        #region public ushort ushortValue (int offset)

        public ushort ushortValue (int offset)
        {
            return ((ushort)(Value [offset + 0] + 256 * Value [offset + 1]));
        }

        #endregion
        #region public short shortValue (int offset)

        public short shortValue (int offset)
        {
            // The sum lies between 0 and 65535, and the cast to short reads the upper half as
            // negative. Bytes FF FF give -1 and bytes 34 12 give 0x1234.
            return ((short)(Value [offset + 0] + 256 * Value [offset + 1]));
        }

        #endregion
        #region public uint uintValue (int offset)

        /// <summary>
        /// Convenience for get of uint from written data
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public uint uintValue (int offset)
        {
            // Low byte first. The int sum wraps when Value[offset + 3] is 128 or more, and the
            // cast to uint still gives the right bit pattern under the default unchecked
            // arithmetic. Bytes 78 56 34 12 give 0x12345678.
            return ((uint)(Value [offset + 0] + 256 * Value [offset + 1] + 256 * 256 * Value [offset + 2] + 256 * 256 * 256 * Value [offset + 3]));
        }

        #endregion
        #region public int intValue (int offset)

        /// <summary>
        /// Convenience for get of int from written data
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public int intValue (int offset)
        {
            // Low byte first. For a top byte of 128 or more the int sum wraps, which gives the
            // two's-complement result: bytes FF FF FF FF give -1.
            return ((int)(Value [offset + 0] + 256 * Value [offset + 1] + 256 * 256 * Value [offset + 2] + 256 * 256 * 256 * Value [offset + 3]));
        }

        #endregion
        #region public ulong ulongValue (int offset)

        /// <summary>
        /// Convenience for get of ulong from written data
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public ulong ulongValue (int offset)
        {
            // Low byte first over all eight bytes: bytes 0-3 give the low 32 bits and bytes 4-7
            // are multiplied by 2^32. Value must hold at least offset + 8 bytes.
            return ((ulong)(Value[offset + 0] + 256ul * Value[offset + 1] + 256ul * 256 * Value[offset + 2] + 256ul * 256 * 256 * Value[offset + 3] +
                            (ulong)4294967296 * (Value[offset + 4] + 256ul * Value[offset + 4 + 1] + 256ul * 256 * Value[offset + 4 + 2] + 256ul * 256 * 256 * Value[offset + 4 + 3])));
        }

        #endregion
        #region public long longValue (int offset)

        /// <summary>
        /// Convenience for get of long from written data
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public long longValue (int offset)
        {
            // Same layout as ulongValue. A byte at offset + 7 of 128 or more overflows long and
            // wraps, under unchecked arithmetic, to the signed value.
            return ((long)(Value[offset + 0] + 256L * Value[offset + 1] + 256L * 256 * Value[offset + 2] + 256L * 256 * 256 * Value[offset + 3] +
                            (long)4294967296 * (Value[offset + 4] + 256L * Value[offset + 4 + 1] + 256L * 256 * Value[offset + 4 + 2] + 256L * 256 * 256 * Value[offset + 4 + 3])));
        }

        #endregion

        #region public float floatValueSwap (int offset)

        /// <summary>
        /// Convenience for get of float from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public float floatValueSwap (int offset)
        {
            return (DDI.FloatSwap (Value, offset));
        }

        #endregion

        #region public ushort ushortValueSwap (int offset)

        /// <summary>
        /// Convenience for get of ushort from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public ushort ushortValueSwap (int offset)
        {
            // High byte first: bytes 12 34 give 0x1234.
            return ((ushort)(Value [offset + 1] + 256 * Value [offset + 0]));
        }

        #endregion
        #region public short shortValueSwap (int offset)

        /// <summary>
        /// Convenience for get of short from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public short shortValueSwap (int offset)
        {
            return ((short)(Value [offset + 1] + 256 * Value [offset + 0]));
        }

        #endregion
        #region public uint uintValueSwap (int offset)

        /// <summary>
        /// Convenience for get of uint from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public uint uintValueSwap (int offset)
        {
            // High byte first: bytes 12 34 56 78 give 0x12345678. The int sum wraps when the first
            // byte is 128 or more, and the cast to uint gives back the bit pattern.
            return ((uint)(Value [offset + 3] + 256 * Value [offset + 2] + 256 * 256 * Value [offset + 1] + 256 * 256 * 256 * Value [offset + 0]));
        }

        #endregion
        #region public int intValueSwap (int offset)

        /// <summary>
        /// Convenience for get of int from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public int intValueSwap (int offset)
        {
            // High byte first: bytes FF FF FF FE give -2.
            return ((int)(Value [offset + 3] + 256 * Value [offset + 2] + 256 * 256 * Value [offset + 1] + 256 * 256 * 256 * Value [offset + 0]));
        }

        #endregion
        #region public ulong ulongValueSwap (int offset)

        /// <summary>
        /// Convenience for get of ulong from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public ulong ulongValueSwap (int offset)
        {
            // Each 4-byte half is read high byte first, but the half at offset 0 gives the low 32
            // bits and the half at offset 4 gives the high 32 bits. Bytes 00 00 00 01 00 00 00 02
            // give 1 + 2 * 4294967296 = 8589934593.
            return ((ulong)(Value[offset + 3] + 256ul * Value[offset + 2] + 256ul * 256 * Value[offset + 1] + 256ul * 256 * 256 * Value[offset + 0] +
                        (ulong)4294967296 * (Value[offset + 4 + 3] + 256ul * Value[offset + 4 + 2] + 256ul * 256 * Value[offset + 4 + 1] + 256ul * 256 * 256 * Value[offset + 4])));
        }

        #endregion
        #region public long longValueSwap (int offset)

        /// <summary>
        /// Convenience for get of long from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public long longValueSwap (int offset)
        {
            // Same word order as ulongValueSwap: bytes 0-3 form the low word and bytes 4-7 the
            // high word, each read high byte first. The unchecked sum is then read as a signed
            // value.
            return ((long)(Value[offset + 3] + 256L * Value[offset + 2] + 256L * 256 * Value[offset + 1] + 256L * 256 * 256 * Value[offset + 0] +
                (long)4294967296 * (Value[offset + 4 + 3] + 256L * Value[offset + 4 + 2] + 256L * 256 * Value[offset + 4 + 1] + 256L * 256 * 256 * Value[offset + 4])));
        }

        #endregion

        #region public string stringValue (int offset)

        /// <summary>
        /// Convenience for get of string from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public string stringValue (int offset)
        {
            return (DDI.BytesToString (Value, offset));
        }

        #endregion
        #region public string stringValue (int offset, int length)

        /// <summary>
        /// Convenience for get of string from written data
        /// but bytes swapped
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="length">-1 if whole value</param>
        /// <returns></returns>
        public string stringValue (int offset, int length)
        {
            return (DDI.BytesToString (Value, offset, length));
        }

        #endregion

        #region public virtual void Sprintf (out string Buf)

        /// <summary>
        /// format value to string
        /// </summary>
        /// <param name="Buf"></param>
        public virtual void Sprintf (out string Buf)
        {
            D.Sprintf (this, out Buf);
        }

        #endregion
        #region public virtual double dValue ()

        /// <summary>
        /// format value to double
        /// </summary>
        /// <returns></returns>
        public virtual double dValue () 
        {
            return (D.dValue (this));
        }

        #endregion
        #region public virtual void SprintfdValue (double V, out string Buf)

        /// <summary>
        /// format the value to bay value
        /// </summary>
        /// <param name="V"></param>
        /// <param name="Buf"></param>
        public virtual void SprintfdValue (double V, out string Buf)
        {
            D.SprintfdValue (this, V, out Buf);
        }

        #endregion
        #region public virtual void Setd (double V)

        /// <summary>
        /// set the value
        /// </summary>
        /// <param name="V"></param>
        public virtual void Setd (double V)
        {
            D.Setd (this, V);
        }

        #endregion

        #region public override string ToString ()

        /// <summary>
        /// format the value to an output string
        /// </summary>
        /// <returns></returns>
        public override string ToString ()
        {
            string TmpStr = new String (' ', 1000);
            // The out parameter replaces TmpStr entirely, so the result is whatever Sprintf
            // assigns.
            this.Sprintf (out TmpStr);
            return TmpStr;
        }

        #endregion

        #region public double ToDouble ()

        /// <summary>
        /// convert the value to double
        /// </summary>
        /// <returns></returns>
        public double ToDouble ()
        {
            return (dValue ());
        }

        #endregion
        #region public double ToInt32 ()

        /// <summary>
        /// convert the value to int
        /// </summary>
        /// <returns></returns>
        public double ToInt32()
        {
            // Cuts toward zero, then widens back to double because the return type is double: a
            // dValue of 3.7 gives 3.0 and -3.7 gives -3.0.
            return ((int)dValue ());
        }

        #endregion
        #region public double ToInt16 ()

        /// <summary>
        /// convert the value to short int
        /// </summary>
        /// <returns></returns>
        public double ToInt16 ()
        {
            // Same cut toward zero, but through Int16; values from -32768 to 32767 come back as
            // whole numbers.
            return ((Int16)dValue ());
        }

        #endregion
        #region public double ToUInt32 ()

        /// <summary>
        /// convert the value to unsigned int
        /// </summary>
        /// <returns></returns>
        public double ToUInt32 ()
        {
            // Cuts through UInt32; values from 0 to 4294967295 come back as whole numbers.
            return ((UInt32)dValue ());
        }

        #endregion
        #region public double ToUInt16 ()

        /// <summary>
        /// convert the value to unsigned short int
        /// </summary>
        /// <returns></returns>
        public double ToUInt16 ()
        {
            // Cuts through UInt16; values from 0 to 65535 come back as whole numbers, so 12.9
            // gives 12.0.
            return ((UInt16)dValue ());
        }

        #endregion
    }
}
