/*
 * Receive decodes one reply frame from the device against the request it answers, which arrives in
 * P2 as an IONPacket. It drops frames matching a fixed error pattern and passes the rest to
 * base.Receive. It then walks the request's entries in order, reading a handle and a method from
 * each, and consumes one reply value per entry through ParseStateA with a shared ResponsePtr. The
 * method picks a branch that fills Regs and fires callbacks, rebuilds the IONInfo and IONInfoRW
 * tables, sends follow-up log requests or passes snapshot records to SSDataRcvd.
 */
using System;
using System.Text;
using System.Messaging;
using System.Diagnostics;
using System.Security.Principal;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIION : DDI
	{
		//--------------------------------------------------------------------------------
		/// <summary>Handles a response to the last request passed to SendRequest.</summary>
		public override void Receive(RawPacket Pkt, UInt32 Err, object P1, object P2, byte[] PktFrame )
		//--------------------------------------------------------------------------------
		{
			// Everything below runs inside this try. An exception from any branch, including a bad
			// cast of P2 or an index past the end of a buffer, is logged with its stack trace at
			// PacketIO level, and Receive returns normally to its caller.
			try
			{
				// Pkt is dereferenced here before any check, so a null Pkt goes straight to the
				// outer catch. Err is only logged and passed on to base.Receive; no branch in this
				// method tests it.
				LogMsg("DDIION: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, DDI.LogType.PacketIO);
	
				// A packet without a Data array ends the call quietly: base.Receive is not reached
				// and no register changes.
				if (Pkt.Data == null)
					return;
	
				// The early error test applies only to packets of at least 25 bytes whose byte 4
				// is 0x40; every other packet goes straight on to the frame checks below.
				if (Pkt.Data.Length >= 25)
				if (Pkt.Data[4] == 0x40)
				{
					int fieldShift = 0;
					// When bit 1 of byte 10 is clear, the fields tested next sit two bytes
					// earlier. With byte 10 = 0x02 the test reads bytes 21, 22 and 25; with byte
					// 10 = 0x00 it reads bytes 19, 20 and 23.
					if ((Pkt.Data[10] & 2) != 2)
						fieldShift = 2;
	
					// The length test keeps the read of byte 25 - fieldShift in bounds. Only the
					// exact pattern 0x01, 0x00 and then 0x01 three bytes later counts as the error
					// named in the log text; any other value lets the packet through.
					if (Pkt.Data.Length > 25 - fieldShift && Pkt.Data[21 - fieldShift] == 0x01)
					if (Pkt.Data[22 - fieldShift] == 0x00)
					if (Pkt.Data[25 - fieldShift] == 0x01)
					{
						// The status is read into a local, its OtherErrorCount is raised by one,
						// and the local is assigned back through P.Status.
						SEAbusStatus sst = P.Status;
						sst.OtherErrorCount++;
						P.Status = sst;
						LogMsg("DDIION Receive: Meter returned BAD (PIC) PROGRAM error - Pkt.Data [25] == 1 instead of 0", DDI.LogType.PacketIO);
						// Returning here skips base.Receive and the whole parse, so a reply
						// carrying this error touches no register and no configuration table.
						return;
					}
				}
	
				// From here on PktFrame, not Pkt.Data, is the reply the parser walks; Len is the
				// bound the main loop keeps ResponsePtr under.
				int Len = PktFrame.Length;
				if (Len == 0)
				{
					LogMsg("DDIION: Receive returning due to empty packet.", DDI.LogType.PacketIO);
					return;
				}
	
				try
				{
					// The base handler runs before any parsing and its exceptions are dropped, so
					// work goes on after a base failure. The Failed flag checked next decides
					// whether the reply is parsed.
					base.Receive(Pkt, Err, P1, P2, PktFrame);
				}
				catch (Exception ex)
				{
					string s1 = ex.Message;
				}
	
				// A true Failed ends the call after base.Receive, with no frame dump and no
				// register update.
				if (Failed == true)
				{
					LogMsg("DDIION: Receive returning due to failure.", DDI.LogType.PacketIO);
					return;
				}
	
				// The dump writes every frame byte as two hex digits and a space, so bytes 0x01
				// and 0xAB show as "01 AB ".
				StringBuilder Str = new StringBuilder("DDIION: Received " + Len + " bytes in application layer: ");
				for (int i = 0; i < Len; i++)
					Str.AppendFormat("{0:X2} ", PktFrame[i]);
	
				LogMsg(Str.ToString(), DDI.LogType.PacketIO);
	
				// The reply carries values only, in the order of the request's entries, so the
				// request passed in P2 is the map used to read it. A P2 that is not an IONPacket
				// throws and lands in the outer catch.
				IONPacket IONRequest = (IONPacket)P2;
				int offset = 0;
				// Flag bits in request byte 2 widen the address area by 2 or 8 bytes. The test for
				// 4 comes second, so it wins when both bits are set: byte 2 = 0x06 gives offset 8.
				// The same offset is used again when the Method 40 branch builds follow-up
				// packets.
				if ((IONRequest.Data[2] & 2) != 0) offset = 2;  // broadcast
				if ((IONRequest.Data[2] & 4) != 0) offset = 8;  // multicast
				
				// point in request packet after Ion subnet source and dest addr stuff
				int ptr = 21 + offset;
	
				// The request byte at 21 + offset must be 0xF6. A request without it is not
				// parsed, and the reply is dropped after the frame dump.
				if (IONRequest.Data[ptr] != 0xF6)
				{
					LogMsg("DDIION: Receive returning due to missing F6.", DDI.LogType.PacketIO);
					return;
				}
	
				// A request whose byte 12 + offset is 17 is also dropped unparsed, with the log
				// line shown.
				if (IONRequest.Data[12 + offset] == 17)
				{
					LogMsg("DDIION: Receive returning due to erroneous time message response.", DDI.LogType.PacketIO);
					return;
				}
	
				// Stepping over the 0xF6 byte leaves ptr on the first entry's handle.
				ptr++;
	
				// For each request in the request => parse a response starting at offset PktFrame[ResponsePtr]
				int ResponsePtr = 0;
				// ParsedResponseData holds the value most recently parsed from the reply. It is
				// reused for every entry without being cleared, so bytes past PValLen can remain
				// from an earlier entry. The string branches stop at the first zero byte within
				// its 10000 bytes.
				var ParsedResponseData = new byte[10000];
				// ParsedValueData receives the value an entry carries inside the request itself.
				// The Method 21 snapshot path reads the 32-bit values at its offsets 0 and 4 as
				// the first and last record wanted.
				var ParsedValueData = new byte[10000];
				// Each pass handles one request entry. The loop stops when ptr reaches the
				// request's last four bytes, which the Method 40 branch also leaves with Len += 4
				// when it builds packets. It also stops when ResponsePtr runs past the frame.
				while (ptr < (IONRequest.Len - 4) && ResponsePtr < Len)
				{
					// Handles are big-endian: request bytes 0x12 0x34 give Handle 0x1234.
					UInt16 Handle = (UInt16)((IONRequest.Data[ptr+0]*256) + IONRequest.Data[ptr+1]);
					ptr += 2;
					// 0xFFFF is an escape: the handle follows as four big-endian bytes. The cast
					// to UInt16 keeps the low 16 bits, so bytes 00 01 23 45 give Handle 0x2345.
					if (Handle == 0xFFFF)
					{
						Handle = (UInt16)((IONRequest.Data[ptr+0]*0x01000000) + (IONRequest.Data[ptr+1]*0x010000) + (IONRequest.Data[ptr+2]*0x0100) + (IONRequest.Data[ptr+3]*0x01));
						ptr += 4;
					}
					
					// The low seven bits of the method byte are the method number, and bit 7 says
					// a value follows in the request. 0x95 gives Method 21 with a value, so the
					// packets built in the Method 40 branch are answered through the Method 21
					// branch.
					UInt16 Method = (UInt16)(IONRequest.Data[ptr] & 0x7F);
					bool Value = (IONRequest.Data[ptr] & 0x80) == 0 ? false : true;
	
					ptr++;
					// A method byte of 0xFF means the method follows as two big-endian bytes: the
					// top bit is the value flag and the low 15 bits are the method. Bytes 0x83
					// 0xE8 give Method 1000 with a value. The flag taken from 0xFF itself is
					// overwritten here.
					if (IONRequest.Data[ptr-1] == 0xFF)
					{
						Method = (UInt16)((IONRequest.Data[ptr+0]*256) + IONRequest.Data[ptr+1] & 0x7FFF);
						Value = ((IONRequest.Data[ptr+0]*256) + IONRequest.Data[ptr+1] & 0x8000) == 0 ? false : true;
						ptr += 2;
					}
					
					// The entry's own value must be consumed from the request so that ptr lands on
					// the next handle. Its type and length are not needed and are discarded.
					if (Value)
					{
						int Type;
						int Len2;
						ParseStateA(IONRequest.Data, ref ptr, ref ParsedValueData, 10000, out Type, out Len2, false);
					}
	
					StringBuilder ss = new StringBuilder("DDIION: Receive parsing Handle ");
					ss.AppendFormat("{0:X4}, Method {1}", Handle, Method);
					LogMsg(ss.ToString(), DDI.LogType.PacketIO);
	
					// These fields keep the entry being parsed on the instance for the rest of
					// this pass.
					ParsingHandle = Handle;
					ParsingMethod = Method;
				
					// bDoneAfterParse records whether this entry's reply value has been consumed.
					// Each branch sets it after its parse. If it is still false when the branch
					// ends, the closing parse skips the value so that ResponsePtr reaches the next
					// entry's reply.
					bool bDoneAfterParse = false;
					int PValLen = 0;
					int ValType = -1;
				
					// Method 1 replies carry a class code, read as the first two bytes of the
					// value. A module handle stores it in ModClass. An output or setup register
					// handle stores it in HORegClass or HSRegClass and sets that register's enum
					// read flag.
					if (Method == 1)
					{
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						// Setting the flag straight after the parse means an exception later in
						// this branch still counts the value as consumed, so the closing parse
						// does not read it a second time.
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							// bDone ends the scan after the module whose handle matches, but the
							// output and setup lists at that same index are still searched before
							// the loop stops.
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									IONInfo.ModClass[i] = DDI.UShort(ParsedResponseData);
									bDone = true;
								}
								// A null output or setup list means that module's register handles
								// have not been read yet, and the module is passed over.
								if (IONInfo.HOutput[i] != null)
								for(int j = 0;  j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
								{
									IONInfo.HORegClass[i][j] = DDI.UShort(ParsedResponseData);
									IONInfoRW.ReadORegEnum[i][j] = true;
								}
								if (IONInfo.HSetup[i] != null)
								for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
								{
									IONInfo.HSRegClass[i][j] = DDI.UShort(ParsedResponseData);
									IONInfoRW.ReadSRegEnum[i][j] = true;
								}
							}
						}
						else
						{
							// Type 11 is the reply type the code elsewhere logs as an exception
							// back. Here it clears the read flags of matching output and setup
							// registers and calls FinishAutoConfig, which the normal path above
							// does not call.
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HOutput[i] != null)
								for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
								{
									IONInfoRW.ReadOReg[i][j] = false;
								}
								if (IONInfo.HSetup[i] != null)
								for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
									IONInfoRW.ReadSReg[i][j] = false;
							}
							FinishAutoConfig();
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e + e.StackTrace, DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else if (Method == 2)
					{
						// Method 2 replies are names, read as text up to the first zero byte.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						// Len2 is the index of the first zero byte, capped at 10000: a value of
						// 'A', 'b', 0 gives Len2 = 2. Each byte then becomes one char with the
						// same numeric value.
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Name = Str2.ToString();
	
						bool bDone = false;
						// Managers are searched first. A match there sets bDone and skips the
						// module search below, so a handle's name is stored in only one of the two
						// tables.
						for (int i = 0; i < IONInfo.HManager.Length && !bDone; i++)
						if  (IONInfo.HManager[i] ==  Handle)
						{
							IONInfo.MgrNames[i] = Name;
							bDone = true;
						}
						// For a module, the name goes to ModNames and bDone stops the scan after
						// that index. Output and setup register names are written for every
						// matching register along the way.
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							if (IONInfo.HModule[i] == Handle)
							{
								IONInfo.ModNames[i] = Name;
								bDone = true;
							}
							if (IONInfo.HOutput[i] != null)
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
							if  (IONInfo.HOutput[i][j] ==  Handle)
								IONInfo.HORegNames[i][j] = Name;
							if (IONInfo.HSetup[i] != null)
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if  (IONInfo.HSetup[i][j] ==  Handle)
								IONInfo.HSRegNames[i][j] = Name;
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
	
					else if (Method == 3)
					{
						// Method 3 replies are labels, parsed like the names of Method 2. Unlike
						// that branch, this one checks each table for null and calls
						// FinishAutoConfig whether or not any handle matched.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Label = Str2.ToString();
	
						bool bDone = false;
						for (int i = 0; i < IONInfo.HManager.Length && !bDone; i++)
						if  (IONInfo.HManager[i] ==  Handle)
						{
							IONInfo.MgrLabels[i] = Label;
							bDone = true;
						}
						if (IONInfo.HModule != null)
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							if (IONInfo.HModule[i] == Handle)
							{
								IONInfo.ModLabels[i] = Label;
								bDone = true;
							}
							if (IONInfo.HOutput != null)
							if (IONInfo.HOutput[i] != null)
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
							if (IONInfo.HOutput[i][j] ==  Handle)
							{
								IONInfo.HORegLabels[i][j] = Label;
								CheckReadOReg(i,j); 	// too early to read I/O regs since we need to know the 'OFF' and 'ON' string labels
							}					// if I/O label query comes after off/on label query, then this CheckReadOReg() will do it
							if (IONInfo.HSetup != null)
							if (IONInfo.HSetup[i] != null) 
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if (IONInfo.HSetup[i][j] ==  Handle)
							{
								IONInfo.HSRegLabels[i][j] = Label;
								CheckReadSReg(i,j);	// set register are never read, so this CheckReadSReg() really is the only time to do it
							}
						}
						FinishAutoConfig();
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
	
					else if (Method == 20)
					{
						// Method 20 replies are matched only against registers 2249..2603. Every
						// index with this handle is updated, because the loop does not stop at the
						// first.
						for (int i = 2249; i <= 2603; i++)
						if (((IONRegPktInfo)RegPktInfos[i]).Handle == Handle)
						{
							// The first matching register parses straight into a buffer of its own
							// size, so ParseStateA is limited to Info.Size. Later registers with
							// the same handle reuse the parsed bytes, which are copied only when
							// PValLen fits their size.
							if (bDoneAfterParse == false)
							{
								byte[] temp = new byte[Regs[i].Info.Size];
								ParseStateA(PktFrame, ref ResponsePtr, ref temp, (int)Regs[i].Info.Size, out ValType, out PValLen, false);
								Regs[i].Valuememcpy(temp, 0, (int)Regs[i].Info.Size);
							}
							else
							if (PValLen <= Regs[i].Info.Size)
								Regs[i].Valuememcpy(ParsedResponseData, PValLen);
	
							bDoneAfterParse = true;
	
							// memcpy takes ParsedResponseData by ref and fills it from the
							// register value. Any later register with this handle, and the closing
							// log line, then see the bytes just stored.
							memcpy(ref ParsedResponseData, Regs[i].Value, PValLen);
							// The value is marked set and the get request finished before
							// DoCallBacks runs, so the callbacks see the register in its final
							// state.
							Regs[i].ValueSet = true;
							Regs[i].GetRequest = false;
							Regs[i].DoCallBacks();
						}
					}
					else if (Method == 21)
					{
						// Method 21 scans registers 0..26136, skipping the ranges below, and
						// updates every register whose handle matches.
						for (int i = 0; i < 26137; i++)
						{
							// These index ranges are skipped here. Registers 2249..2603 are
							// answered by the method 20 branch, and 6381..6424 by the 601..607
							// branches. Jumping i past a range means a handle inside it is never
							// matched by Method 21.
							if (i >= 2249 && i <= 2603)
								i = 2604;
							// Indices 25970..25977 are also skipped. A handle whose only register
							// lies there gets no update from a Method 21 reply, and the closing
							// parse passes over its value.
							if (i >= 25970 && i <= 25977)
								i = 25978;
							if (i >= 6381 && i <= 6424)
								i = 6425;

							if (((IONRegPktInfo)RegPktInfos[i]).Handle == Handle)
							{
								// Snapshot raw data registers
								bool bSnapshotRaw = i >= 3884 && i <= 4080 && (i - 3884) % 4 == 0;

								// bSnapshotRaw is true for every fourth index from 3884 to 4080,
								// which is 50 registers, and index i maps to slot (i - 3884) / 4,
								// so 3892 is slot 2. The flag is also passed to ParseStateA as its
								// last argument.
								if (bDoneAfterParse == false)
								{
									byte[] temp = new byte[Regs[i].Info.Size];
									ParseStateA(PktFrame, ref ResponsePtr, ref temp, (int)Regs[i].Info.Size, out ValType, out PValLen, bSnapshotRaw);
									Regs[i].Valuememcpy(temp, 0, (int)Regs[i].Info.Size);
								}
								else
								if (PValLen <= Regs[i].Info.Size)
									Regs[i].Valuememcpy(ParsedResponseData, PValLen);
	
								// For 4-byte registers the stored bytes are converted when the
								// reply type differs from the register type. A type 2 reply, which
								// the closing log formats with Float, going into register type 4
								// or 5 is truncated, so 2.7 becomes 2. A type 3 or 5 reply going
								// into register type 10 becomes a float.
								if (Regs[i].Info.Size == 4)
								{
									if (ValType == 2)
									{
										if (Regs[i].Info.Type == 4)
											Regs[i].ValueSetInt((int)Float(Regs[i].Value));
										if (Regs[i].Info.Type == 5)
											Regs[i].ValueSetUInt((UInt32)Float(Regs[i].Value));
									}
									if (ValType == 3 && Regs[i].Info.Type == 10)
										Regs[i].ValueSetFloat((float)Int(Regs[i].Value));
									if (ValType == 5 && Regs[i].Info.Type == 10)
										Regs[i].ValueSetFloat((float)UInt(Regs[i].Value));
								}
	
								bDoneAfterParse = true;
								// The reply bytes are refreshed from the converted register value
								// before any later register with the same handle copies them.
								memcpy(ref ParsedResponseData, Regs[i].Value, PValLen);
								Regs[i].GetRequest = false;
	
								// A type 11 reply takes the else branch below, which logs the
								// register as not available.
								if (ValType != 11)
								{
									// These fourteen indices, every seventh from 25997 to 26088,
									// are the same set the Method 40 branch treats as log
									// registers. For them, the reply length is stored in the
									// register's last four bytes.
									if (Handle == ((IONRegPktInfo)RegPktInfos[25997]).Handle 
										|| Handle == ((IONRegPktInfo)RegPktInfos[26004]).Handle 
										|| Handle == ((IONRegPktInfo)RegPktInfos[26011]).Handle 
										|| Handle == ((IONRegPktInfo)RegPktInfos[26018]).Handle 
										|| Handle == ((IONRegPktInfo)RegPktInfos[26025]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26032]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26039]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26046]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26053]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26060]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26067]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26074]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26081]).Handle
										|| Handle == ((IONRegPktInfo)RegPktInfos[26088]).Handle
										)
									{
										Regs[i].ValueSetUInt((Regs[i].Info.Size - 4), (UInt32)PValLen);
										LogMsg("Received " + Regs[i].Info.Name + " doing callback...", DDI.LogType.Waveforms);
									}
	
									if (bSnapshotRaw)
									{
										// The wanted record range comes from the request entry's
										// own value: the first 32-bit field is the first record
										// and the second field is the last.
										UInt32 UseRecNum = UInt(ParsedValueData, 0);
										UInt32 UseRecNumSearchEnd = UInt(ParsedValueData, 4);
	
										int datalen = 4;
										int SSReg_ptr = (i - 3884) / datalen; // ion snapshot register offset in SSRecs array
										// Only the first reply for a slot after its flag was
										// cleared sets the slot's actual oldest record. Later
										// replies leave it alone until the not-available path
										// below clears the flag again.
										if (SSActualOldestSet[SSReg_ptr] == false)
										{
											LogWriteEntry(LogLevel.INFO, "SS response to method 21 for '" + Regs[i].Info.Name + "' - Setting actual oldest record number to " + UseRecNum + ", doing callbacks for SnapshotXDepth_ION and starting to read " + SSRecNs[SSReg_ptr].Count + " log records...");
											SSActualOldest[SSReg_ptr] = UseRecNum;
											SSActualOldestSet[SSReg_ptr] = true;
										}
										// One callback is made per record in the requested range.
										// Each call restamps the register with that record number
										// and the scan/time fields before SSDataRcvd.
										// The scan counter is the 32-bit field at byte 4
										// doubled, plus one when bit 31 of the field at byte 8
										// is set. For example, 10 with the bit set gives 21.
										UInt32 ProgramScanCounter = UInt(Regs[i].Value, 4) * 2;
										if ((UInt(Regs[i].Value, 8) & 0x80000000) != 0)
											ProgramScanCounter++;
										// The field at byte 8 is reduced modulo 2147483647 and
										// divided by 2147.483648, so 1073741824 gives 500000. Both
										// stamps are computed once, so every record in the range
										// gets the same scan counter and time.
										UInt32 Milliseconds = (UInt32)((double)(UInt(Regs[i].Value, 8) % 2147483647) / 2147.483648); // 1e9 * 2^31 ==> 10^6
										// The range is inclusive and may hold a single record.
										// When the last record is below the first, no record
										// callback is made and only the register callbacks after
										// the loop run.
										for (UInt32 RecWanted = UseRecNum; RecWanted <= UseRecNumSearchEnd; RecWanted++)
										{
											Regs[i].ValueSetUInt(RecWanted);
											if (8 <= Regs[i].Info.Size)
											{
												Regs[i].ValueSetUInt(4, ProgramScanCounter);
												Regs[i].ValueSetUInt(8, Milliseconds);
											}
	
											// The payload after the first 12 bytes is copied, with
											// both offsets at 12, only if it fits in Info.Size -
											// 20 bytes, and its length goes into the last four
											// bytes. With Info.Size 100 and PValLen 60, the 48
											// bytes fit under the limit of 80.
											if (PValLen - 12 <= Regs[i].Info.Size - 8 - 12)
											{
												Regs[i].ValueSetUInt(Regs[i].Info.Size - 4, (UInt32)(PValLen - 12));
												Regs[i].Valuememcpy(12, ParsedResponseData, 12, PValLen - 12);
											}								
	
											LogMsg("SS received " + Regs[i].Info.Name + " data record " + RecWanted + " and doing callback for it now", DDI.LogType.Snapshots);
											SSDataRcvd(SSReg_ptr, RecWanted, Regs[i].Value, PValLen, false, 0);
										}
									}
									// After the record calls, the register is marked set and its
									// callbacks run once, with the register still stamped for the
									// last record.
									Regs[i].ValueSet = true;
									Regs[i].DoCallBacks();
								}
								else
								{
						   			// The first letter of the register name picks where the
						   			// not-available message goes: 'W' to the waveform log, 'S' to
						   			// the snapshot log, anything else to the event log at DEBUG
						   			// level.
						   			if (Regs[i].Info.Name[0] == 'W') 
										LogMsg("Not available (we got an exception back) for " + Regs[i].Info.Name, DDI.LogType.Waveforms); 
									else if (Regs[i].Info.Name[0] == 'S') 
										LogMsg("Not available (we got an exception back) for " + Regs[i].Info.Name, DDI.LogType.Snapshots); 
									else 
										LogWriteEntry(DDI.LogLevel.DEBUG, "Not available (we got an exception back) for " + Regs[i].Info.Name, EventLogEntryType.Information); 
	
									// For a raw snapshot register, the wanted record is dropped
									// from the queue and the slot's oldest record number is
									// recomputed before SSDataRcvd is told.
									if (bSnapshotRaw)
									{
										UInt32 RecWanted = UInt(ParsedValueData, 0);	
										int datalen = 4;
										int SSReg_ptr = (i - 3884) / datalen; // ion snapshot register offset in SSRecs array
										
										LogWriteEntry(LogLevel.WARN, "SS response to method 21 for '" + Regs[i].Info.Name + "' - 'Not Available' exception back for record " + RecWanted + " so I'm removing the request for that one and trying the next index", EventLogEntryType.Information);
	
										SSActualOldestSet[SSReg_ptr] = false;
										
										// The test uses 64-bit unsigned arithmetic, so it holds
										// only when the record lies in the 10000 records just
										// below the current oldest; the oldest then becomes the
										// record after it. With oldest 500, record 495 gives 4 and
										// the oldest becomes 496. Record 500 wraps to a huge
										// number and takes the else branch.
										if (SSActualOldest[SSReg_ptr] - 1ul - RecWanted < 10000ul)
										{
											SSActualOldest[SSReg_ptr] = RecWanted + 1;
										}
										else
										{
											datalen = 2;
											// The slot's newest record number is read from
											// register 4083 + 2 * slot, the register the Method 40
											// branch fills with a log position; slot 3 reads
											// register 4089.
											int OffsetCurSnapRecNewest = 4083 + datalen * SSReg_ptr;
											UInt32 CurSnapRecNewest = (UInt32)Regs[OffsetCurSnapRecNewest].dValue();
	
											datalen = 4;
											int OffsetSnapRecNs = 3882 + datalen * SSReg_ptr;
											UInt32 SnapRecNs = (UInt32)Regs[OffsetSnapRecNs].dValue();
	
											// The oldest moves up by a tenth of the gap to the
											// newest, and by at least 1. With oldest 500 and
											// newest 1500 the step is 100, and the oldest becomes
											// 600.
											UInt32 adjust = (CurSnapRecNewest - SSActualOldest[SSReg_ptr]) / 10;
											if (adjust < 1)
												adjust = 1;
	
											LogWriteEntry(LogLevel.WARN, "SS adjusting SSActualOldest index up by " + adjust + " from " + SSActualOldest[SSReg_ptr], EventLogEntryType.Information);
											uint tmpSav = SSActualOldest[SSReg_ptr];
											SSActualOldest[SSReg_ptr] += adjust; 
											// If the step brought the oldest to one below the
											// newest or further, within 10000, and the step was
											// more than 1, the oldest goes back to its old value
											// plus one. If that is still at or past that point,
											// the oldest is set to the newest.
											if (SSActualOldest[SSReg_ptr] + 1ul - CurSnapRecNewest < 10000ul && adjust > 1)
											{
												SSActualOldest[SSReg_ptr] = tmpSav + 1;
												if (SSActualOldest[SSReg_ptr] + 1ul - CurSnapRecNewest < 10000ul)
													SSActualOldest[SSReg_ptr] = CurSnapRecNewest;
											}
										}
										// The flag is set again so that the Method 21 path above
										// does not replace the oldest just computed.
										SSActualOldestSet[SSReg_ptr] = true;
										
										// clear out the records we won't be doing again
										if (SSRecNs != null)
										for (int r = 0; r < SSRecNs[SSReg_ptr].Count; r++)
										{
											// Queued record numbers from 9999 below the new oldest
											// up to the oldest itself are removed, using 32-bit
											// unsigned subtraction. With oldest 600, records 595
											// and 600 are removed and 601 stays. r is stepped back
											// after each removal because the next entry shifts
											// into its place.
											if (SSActualOldest[SSReg_ptr] - (UInt32)SSRecNs[SSReg_ptr][r] < 10000ul)
											{
												SSRecNs[SSReg_ptr].RemoveAt(r);
												r--;
											}
										}
	
										// The not-available case goes through the same SSDataRcvd
										// as data records, with no bytes, a true flag and the new
										// oldest record number.
										SSDataRcvd(SSReg_ptr, RecWanted, null, 0, true, SSActualOldest[SSReg_ptr]);
									}
	
									// The register is still marked set, but its bytes are zeroed
									// first, so callbacks see all-zero bytes for a reply that came
									// back not available.
									Regs[i].ValueSet = true;
									for (int x = 0; x < Regs[i].Info.Size; x++)
										Regs[i].Value[x] = 0;
									Regs[i].DoCallBacks();
								}
							}
						}
					}
					else
					if (   Method == 22 
						|| Method == 1001 
						|| Method == 1500 
						|| Method == 1501) 
					{
						// Methods 22, 1001, 1500 and 1501 are acknowledgements. The first register
						// with this handle has its pending set request cleared. Only a type 11
						// reply does more: it calls IONReadingDone and logs which operation
						// failed.
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
	
						// tt stays empty when no register has this handle, and the Method 22 log
						// line then names no register.
						string tt = "";
						for (int i = 0; i < NumRegs; i++)
							if (((IONRegPktInfo)RegPktInfos[i]).Handle == Handle)
							{
								Regs[i].SetRequest = false;
								tt = Regs[i].Info.Name;
								break;
							}
	
						if (ValType == 11)
						{
							IONReadingDone();
							if (Method == 22)
								LogWriteEntry(LogLevel.INFO, "Meter exception error: Can't write register '" + tt + "'.  Handle " + Handle + " Method " + Method, EventLogEntryType.Error);
							if (Method == 1001)
								LogWriteEntry(LogLevel.DEBUG, "Meter exception error: Can't set input.", EventLogEntryType.Error);
							if (Method == 1500)
								LogWriteEntry(LogLevel.DEBUG, "Meter exception error: Can't create module.", EventLogEntryType.Error);
							if (Method == 1501)
								LogWriteEntry(LogLevel.DEBUG, "Meter exception error: Can't delete module.", EventLogEntryType.Error);
						}
					}
					else if (Method == 28)
					{
						// Methods 28, 30, 29 and 31 store the ON name, ON label, OFF name and OFF
						// label of output and setup registers. bDone is never set in them, so
						// every module is visited. A null output or setup list throws here, the
						// catch logs it, and the remaining modules are not visited.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Name = Str2.ToString();
	
						bool bDone = false;
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
									IONInfo.HORegONName[i][j] = Name;
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
									IONInfo.HSRegONName[i][j] = Name;
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else if (Method == 30)
					{
						// Method 30 is the ON label counterpart of Method 28, with the same text
						// parsing and module scan.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Label = Str2.ToString();
	
						bool bDone = false;
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
									IONInfo.HORegONLabel[i][j] = Label;
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
									IONInfo.HSRegONLabel[i][j] = Label;
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else if (Method == 29)
					{
						// Method 29 stores the OFF name in the same way.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Name = Str2.ToString();
	
						bool bDone = false;
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
									IONInfo.HORegOFFName[i][j] = Name;
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
									IONInfo.HSRegOFFName[i][j] = Name;
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else if (Method == 31)
					{
						// Method 31 stores the OFF label and then calls CheckReadORegEnum or
						// CheckReadSRegEnum for the register. FinishAutoConfig runs afterwards,
						// and also after an exception.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int Len2;
						for (Len2 = 0; Len2 < 10000; Len2++)
							if (ParsedResponseData[Len2] == '\0') break;
	
						StringBuilder Str2 = new StringBuilder(Len2);
						for (int i = 0; i < Len2; i++)
							Str2.Append((Char)ParsedResponseData[i]);
	
						string Label = Str2.ToString();
	
						bool bDone = false;
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							for(int j = 0; j < IONInfo.HOutput[i].Length; j++)
								if  (IONInfo.HOutput[i][j] ==  Handle)
								{
									IONInfo.HORegOFFLabel[i][j] = Label;
									CheckReadORegEnum(i,j);
								}
							for(int j = 0; j < IONInfo.HSetup[i].Length; j++)
								if  (IONInfo.HSetup[i][j] ==  Handle)
								{
									IONInfo.HSRegOFFLabel[i][j] = Label;
									CheckReadSRegEnum(i,j);
								}					
						}
						FinishAutoConfig();
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}					
					else if (Method == 40)
					{
						// Method 40 replies give a log position. Every register index 0..26136
						// whose handle matches is handled, and the 32-bit value at the start of
						// the reply is taken as the position Res.
						for (int i = 0; i < 26137; i++)
							if (((IONRegPktInfo)RegPktInfos[i]).Handle == Handle)
							{
								LogWriteEntry(LogLevel.DEBUG, "DDIION:Receive Method 40, parsing now...", EventLogEntryType.Information);
								
								// Only the first matching register parses. Later registers with
								// the same handle read Res from the bytes already in
								// ParsedResponseData.
								if (bDoneAfterParse == false)
								{
									// This parse is capped at 100 bytes, not the full buffer.
									ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 100, out ValType, out PValLen, false);
								}
								UInt32 Res = UInt(ParsedResponseData);
	
								bDoneAfterParse = true;
								LogMsg("Received log position " + Res + " for " + Regs[i].Info.Name + " doing callback...", DDI.LogType.Waveforms);

								// Handles 3968..3987 and 4002..4031 are tested by handle, not by
								// register index, and map to slots 0..49: 3968 is slot 0, 3987
								// slot 19, 4002 slot 20 and 4031 slot 49. The position is stored
								// in register 4083 + 2 * slot, which the Method 21 not-available
								// path reads as the slot's newest record.
								if ((Handle >= 3968 && Handle <= 3987) || (Handle >= 4002 && Handle <= 4031))
								{
									// Snapshots Raw
									int SSReg_RawData_ptr = Handle - 3968;
									if (Handle >= 4002)
										SSReg_RawData_ptr = Handle - 4002 + 21 - 1;
	
									int datalen = 2;
									int addr = 4083 + datalen * ( SSReg_RawData_ptr);
									
									LogWriteEntry(LogLevel.INFO, "SSI Response to Log Position request.  Log=" + SSReg_RawData_ptr + " Position=" + Res + " for " + Regs[i].Info.Name, EventLogEntryType.Information);

									Regs[addr].Valuememcpy(ParsedResponseData, PValLen);
									Regs[addr].GetRequest = false;
									Regs[addr].ValueSet = true;
									Regs[addr].DoCallBacks();	
								}
	
								// For these fourteen log registers and register 2860, a pending
								// get request is answered by sending one new request per wanted
								// position. The continue further down skips the generic copy for
								// them.
								if (i == 25997 
									|| i == 26004 
									|| i == 26011 
									|| i == 26018 
									|| i == 26025
									|| i == 26032
									|| i == 26039
									|| i == 26046 
									|| i == 26053
									|| i == 26060
									|| i == 26067
									|| i == 26074
									|| i == 26081
									|| i == 26088
									|| i == 2860 )
								{
									if (Regs[i].GetRequest)
									{
										// start and endp come from bytes 0 and 4 of the register's
										// OutValue. For register 2860, once NextEvent is in use,
										// start is the number of positions since NextEvent and
										// endp is 0. With NextEvent 52 and Res 55, the loop asks
										// for positions 51 to 54.
										int start = (int)UInt(Regs[i].OutValue),  endp = (int)UInt(Regs[i].OutValue, 4);
										if (i == 2860 && UseNextEvent)
										{
											start = (int)(Res - NextEvent);
											endp = 0;
										}
										LogWriteEntry(LogLevel.INFO, "DDIION:Receive Method 40, Start=" + start + " End=" + endp, EventLogEntryType.Information);

										// Res is stored at offset 8 of OutValue.
										Regs[i].OutValueSetUInt(8, Res);

										if (ValType != 11)
										{
											// One packet is sent for each start from its first
											// value down to endp inclusive, asking for position
											// (Res - 1) - start, so the positions rise. With Res
											// 100, start 2 and endp 0, the packets ask for 97, 98
											// and 99. A start below endp sends nothing.
											while (start >= endp)
											{
												LogWriteEntry(LogLevel.DEBUG, "DDIION:Receive Method 40, while loop now...", EventLogEntryType.Information);
										
												IONPacket Req = GetPacket(Address, Name, PWEn, PW);
												// The entry is built as the register handle in two
												// big-endian bytes, the method bytes 0x95 0x74, then
												// two groups that each hold a 100 byte and the
												// position as four big-endian bytes, followed by
												// 0xF3.
												Req.Data[Req.Len++] = (Byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 256);
												Req.Data[Req.Len++] = (Byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 256);
												Req.Data[Req.Len++] = 0x95;
												Req.Data[Req.Len++] = 0x74;
												Req.Data[Req.Len++] = (byte)100;
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x01000000 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00010000 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00000100 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00000001 % 0x0100);
												Req.Data[Req.Len++] = (byte)100;
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x01000000 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00010000 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00000100 % 0x0100);
												Req.Data[Req.Len++] = (byte)(((Res-1) - start) / 0x00000001 % 0x0100);
												Req.Data[Req.Len++] = 0xF3;
												// Len += 4 leaves the four trailing bytes that the
												// receive loop stops short of. Bytes 19 and 20 past
												// offset then hold Len - 25 - offset big-endian, so
												// with offset 0 and Len 45 they become 0x00 0x14.
												// The offset is the one taken from the request being
												// answered.
												Req.Len += 4;
												Req.Data[19 + offset] = (byte)((Req.Len - 25 - offset) / 0x100);
												Req.Data[20 + offset] = (byte)((Req.Len - 25 - offset) % 0x100);
									
												((IONProtocol)S).SendPacket(Req, LCB, this, Req, TypeName);
												start--;
												// For register 2860, the first packet sets NextEvent
												// to Res and turns UseNextEvent on. Each later
												// packet adds one to NextEvent, and the next Method
												// 40 reply computes its start from it.
												if (i == 2860)
												{
													if (UseNextEvent)
														NextEvent++;
													else
													{
														NextEvent = Res;
														UseNextEvent = true;
													}
												}
											
												// Only the first eight waveform indices, 25997 to
												// 26046, log the requested position. The other six
												// and 2860 send without logging it.
												switch (i)
												{
												case 25997:
												case 26004:
												case 26011:
												case 26018:
												case 26025:
												case 26032:
												case 26039:
												case 26046:
													LogWriteEntry(LogLevel.DEBUG, "DDIION:Receive Method 40: Requested waveform log position = " + (Res - 1 - start), EventLogEntryType.Information);
													break;
												}
											}
										}
										else
										{
							   				// A type 11 reply here leaves the register unset,
							   				// unlike the Method 21 path, which marks its register
							   				// set with zeroed bytes. The callbacks still run.
							   				if (Regs[i].Info.Name[0] == 'W') 
												LogMsg("Log not available (we got an exception back) for " + Regs[i].Info.Name, DDI.LogType.Waveforms); 
											else if (Regs[i].Info.Name[0] == 'S') 
												LogMsg("Log not available (we got an exception back) for " + Regs[i].Info.Name, DDI.LogType.Snapshots); 
											else 
												LogWriteEntry(LogLevel.DEBUG, "Event? Log not available (we got an exception back) for " + Regs[i].Info.Name, EventLogEntryType.Information); 
											Regs[i].ValueSet = false;							
											Regs[i].GetRequest = false;
											Regs[i].DoCallBacks();
										}
									}
									// GetRequest is cleared whether or not a request was pending.
									// The continue moves to the next register index, not to the
									// next request entry.
									Regs[i].GetRequest = false;
									continue;
								}
	
								// Any other register with this handle takes the reply bytes when
								// they fit its size and is marked done.
								if (PValLen <= Regs[i].Info.Size)
									Regs[i].Valuememcpy(ParsedResponseData, PValLen);
	
								Regs[i].ValueSet = true;
								Regs[i].GetRequest = false;
								Regs[i].DoCallBacks();
							}
					}
					else if (Method == 80)
					{
						// Method 80 stores the first two bytes of the value as ModSetupCtr of the
						// module with this handle.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									IONInfo.ModSetupCtr[i] = DDI.UShort(ParsedResponseData);
									bDone = true;
								}
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else if (Method == 100)
					{
						// Method 100 replies carry a setup counter. For handle 2 the counter goes
						// to IONInfo.AggSetupCtr and to register 26143, whose callbacks run. For a
						// manager handle it is stored in MgrAggSetupCtr.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
	
						if (ValType != 11 && Handle == 2)
						{
							IONInfo.AggSetupCtr = DDI.Int(ParsedResponseData);
							if (PValLen <= Regs[26143].Info.Size)
								Regs[26143].Valuememcpy(ParsedResponseData, PValLen);
							Regs[26143].GetRequest = false;
							Regs[26143].ValueSet = true;
							Regs[26143].DoCallBacks();
						}

						bool bDone = false;
						if (IONInfo.HManager != null)
						for (int i = 0; i < IONInfo.HManager.Length && !bDone; i++)
						if  (IONInfo.HManager[i] ==  Handle)
						{			
							// A change is only logged; the new value is stored either way.
							if (IONInfo.MgrAggSetupCtr[i] != UInt(ParsedResponseData))
								LogMsg("Manager (" + IONInfo.MgrNames[i] + ") AggSetupCtr changed from " + IONInfo.MgrAggSetupCtr[i] + " to " + UInt(ParsedResponseData), DDI.LogType.IONInfo);
		
							IONInfo.MgrAggSetupCtr[i] = DDI.Int(ParsedResponseData);				
							bDone = true;
						}				
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					if (Method == 128)
					{
						// Method 128 only reacts to a type 11 reply, by calling IONReadingDone.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
	
						if (ValType == 11)
						{
							IONReadingDone();
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}            
					else
					if (Method == 520)
					{
						// Method 520 replies hold a setup register's enumeration as
						// zero-terminated strings. Every module is scanned, because nothing stops
						// the loop at a match.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							for (int i = 0; i < IONInfo.HModule.Length; i++)
							for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if (IONInfo.HSetup[i][j] == Handle)
							{
								// sc counts the zero bytes within PValLen and gives the number of
								// strings, so 'O','f','f',0,'O','n',0 gives two entries, "Off" and
								// "On". Bytes after the last zero byte do not become a string.
								int sc = 0;
								for (int x = 0; x < PValLen; x++)
									if (ParsedResponseData[x] == '\0')
										sc++;

								IONInfo.HSRegEnums[i][j] = new string[sc];
								int pos = 0;
								for (int n = 0; n < sc; n++)
								{
									int k;
									for (k = 0; pos + k < 10000; k++)
										if (ParsedResponseData[pos + k] == '\0')
											break;

									StringBuilder EnumStr = new StringBuilder(k);
									for (int x = 0; x < k; x++)
										EnumStr.Append((Char)ParsedResponseData[pos + x]);
									// pos skips the terminator so that the next string starts
									// right after it.
									pos += k + 1;
									IONInfo.HSRegEnums[i][j][n] = EnumStr.ToString();
								}
								CheckReadSRegEnum(i, j);
							}
						}
						else
						{
							// CheckReadSRegEnum runs for a matching register whether the reply was
							// a list or type 11, and FinishAutoConfig follows in both cases.
							for (int i = 0; i < IONInfo.HModule.Length; i++)
							for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if (IONInfo.HSetup[i][j] == Handle)
								CheckReadSRegEnum(i, j);
						}
						FinishAutoConfig();
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else
					if (Method == 540)
					{
						// Method 540 replies hold a setup register's minimum and maximum as two
						// 8-byte doubles at offsets 0 and 8. A type 11 reply clears the register's
						// enum read flag instead.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							for (int i = 0; i < IONInfo.HModule.Length; i++)
							for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if (IONInfo.HSetup[i][j] == Handle)
							{
								IONInfo.HSRegMin[i][j] = DDI.Double(ParsedResponseData);
								IONInfo.HSRegMax[i][j] = DDI.Double(ParsedResponseData, 8);
								CheckReadSRegEnum(i, j);
							}
							FinishAutoConfig();
						}
						else
						{
							for (int i = 0; i < IONInfo.HModule.Length; i++)
							for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
							if (IONInfo.HSetup[i][j] == Handle)
								IONInfoRW.ReadSRegEnum[i][j] = false;
							FinishAutoConfig();
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else
					if (Method == 602 || Method == 604 || Method == 606)
					{
						// Methods 602, 604 and 606 acknowledge writes to one 11-register group
						// each: 6381..6391, 6392..6402 and 6403..6413. The first register in the
						// group with this handle has its set request cleared, and a type 11 reply
						// also calls IONReadingDone and is logged.
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						int first = 0;
						int last = NumRegs - 1;
						switch (Method)
						{
							case 602:
								first = 6381;
								last = 6391;
								break;
							case 604:
								first = 6392;
								last = 6402;
								break;
							case 606:
								first = 6403;
								last = 6413;
								break;
						}
						for (int rr = first; rr <= last; rr++)
						{
							if (((IONRegPktInfo)RegPktInfos[rr]).Handle == Handle)
							{
								Regs[rr].SetRequest = false;
								break;
							}
						}
						if (ValType == 11)
						{
							IONReadingDone();
							LogWriteEntry(LogLevel.DEBUG, "Meter exception error: Can't write register.", EventLogEntryType.Error);
						}
					}
					else
					if (Method == 601 || Method == 603 || Method == 605 || Method == 607)
					{
						// Methods 601, 603, 605 and 607 read one group each: 6381..6391,
						// 6392..6402, 6403..6413 and 6414..6424, the registers the Method 21
						// branch skips. The break below means only the first register in the group
						// with this handle is updated.
						int first = 6381;
						int last = 6391;
						switch (Method)
						{
							case 603:
								first = 6392;
								last = 6402;
								break;
							case 605:
								first = 6403;
								last = 6413;
								break;
							case 607:
								first = 6414;
								last = 6424;
								break;
						}
						for (int r = first; r <= last; r++)
						if (((IONRegPktInfo)RegPktInfos[r]).Handle == Handle)
						{
							if (bDoneAfterParse == false)
							{
								byte[] temp = new byte[Regs[r].Info.Size];
								ParseStateA(PktFrame, ref ResponsePtr, ref temp, (int)Regs[r].Info.Size, out ValType, out PValLen, false);
								Regs[r].Valuememcpy(temp, 0, (int)Regs[r].Info.Size);
							}
							else
							if (PValLen <= Regs[r].Info.Size)
								Regs[r].Valuememcpy(ParsedResponseData, PValLen);
	
							bDoneAfterParse = true;
	
							memcpy(ref ParsedResponseData, Regs[r].Value, PValLen);
							Regs[r].GetRequest = false;
							Regs[r].ValueSet = true;
							Regs[r].DoCallBacks();
	
							break;
						}
					}
					else
					if (Method == 1000)
					{
						// Method 1000 replies list a module's input register handles as big-endian
						// pairs, so PValLen 6 gives three handles. The input name, class, range
						// and flag arrays are sized to match, and ReadIReg is set for that module.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						bool bDone = false;
						for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
						{
							if (IONInfo.HModule[i] == Handle)
							{
								if (ValType == 11)
								{
									// A type 11 reply leaves the module with empty input arrays
									// rather than null, so later loops over them see a length of
									// 0.
									IONInfo.HInput[i] = new UInt16[0];
									IONInfo.HIRegNames[i] = new string[0];
									IONInfo.HIRegClass[i] = new int[0][];
									IONInfo.HIRegMin[i] = new int[0];
									IONInfo.HIRegMax[i] = new int[0];
									IONInfo.HIRegEFlag[i] = new int[0];
								}
								else
								{
									IONInfo.HInput[i] = new UInt16[PValLen / 2];
									for (int j = 0; j < PValLen / 2; j++)
										IONInfo.HInput[i][j] = (UInt16)(ParsedResponseData[j * 2] * 0x100 + ParsedResponseData[j * 2 + 1]);
									IONInfo.HIRegNames[i] = new string[IONInfo.HInput[i].Length];
									IONInfo.HIRegClass[i] = new int[IONInfo.HInput[i].Length][];
									IONInfo.HIRegMin[i] = new int[IONInfo.HInput[i].Length];
									IONInfo.HIRegMax[i] = new int[IONInfo.HInput[i].Length];
									IONInfo.HIRegEFlag[i] = new int[IONInfo.HInput[i].Length];
									IONInfoRW.ReadIReg[i] = true;
								}
								bDone = true;
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					if (Method == 1002)
					{
						// Method 1002 replies describe every input of the module in order:
						// minimum, maximum, flag word, then one or more class codes, all 16-bit
						// big-endian. The per-input arrays that Method 1000 creates must already
						// exist for this module.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									int pos = 0;
									int[] Classes = new int[10];
									for (int j = 0; j < IONInfo.HInput[i].Length; j++)
									{
										IONInfo.HIRegMin[i][j] = 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1];
										pos += 2;
										IONInfo.HIRegMax[i][j] = 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1];
										pos += 2;
										IONInfo.HIRegEFlag[i][j] = 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1];
										pos += 2;
										// The first class word is always taken. Further words join
										// the same list while they are at least 20. With words 5,
										// 30, 25, 3 the classes are 5, 30 and 25, and the 3 is not
										// consumed but becomes the next input's minimum.
										int ClassCnt = 0;
										Classes[ClassCnt++] = 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1];
										pos += 2;
										// Class codes for one input continue while the 16-bit word
										// is at least 20. Classes holds at most
										// 10 entries.
										for (; 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1] >= 20 && pos < PValLen; pos += 2)
											Classes[ClassCnt++] = 256 * ParsedResponseData[pos] + ParsedResponseData[pos + 1];
										IONInfo.HIRegClass[i][j] = new int[ClassCnt];
										for (int c = 0; c < ClassCnt; c++)
											IONInfo.HIRegClass[i][j][c] = Classes[c];
									}
									// AdjustInputRange runs once every input of the module has
									// been filled.
									AdjustInputRange(i);
									bDone = true;
								}
							}
						}
						else
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									// A type 11 reply clears ReadIReg for the module, and
									// FinishAutoConfig runs in both cases.
									IONInfoRW.ReadIReg[i] = false;
									bDone = true;
								}
							}
						}
						FinishAutoConfig();
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else
					if (Method == 1003)
					{
						try
						{
						// Method 1003 replies list a module's output register handles, two bytes
						// each. Each handle that names a register whose Avail is 0 sets Avail to 4
						// and gives that register its RegInfos entry.
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									IONInfo.HOutput[i] = new UInt16[PValLen / 2];
									for (int j = 0; j < PValLen / 2; j++)
									{
										UInt16 Handle2 = (UInt16)(ParsedResponseData[j * 2] * 0x100 + ParsedResponseData[j * 2 + 1]);
										IONInfo.HOutput[i][j] = Handle2;
										for (int m = 0; m < NumRegs; m++)
										{
											if (((IONRegPktInfo)RegPktInfos[m]).Handle == Handle2)
											if (((IONRegPktInfo)RegPktInfos[m]).Avail == 0)
											{
												((IONRegPktInfo)RegPktInfos[m]).Avail = 4;
												Regs[m].Info = RegInfos[m];
											}
										}
									}
									// The output name, label, class and ON/OFF arrays are sized to
									// the new list, and every output is marked to be read.
									IONInfoRW.ReadOReg[i] = new bool[IONInfo.HOutput[i].Length];
									IONInfoRW.ReadORegEnum[i] = new bool[IONInfo.HOutput[i].Length];
									IONInfo.HORegNames[i] = new string[IONInfo.HOutput[i].Length];
									IONInfo.HORegLabels[i] = new string[IONInfo.HOutput[i].Length];
									IONInfo.HORegClass[i] = new int[IONInfo.HOutput[i].Length];
									IONInfo.HORegONName[i] = new string[IONInfo.HOutput[i].Length];
									IONInfo.HORegONLabel[i] = new string[IONInfo.HOutput[i].Length];
									IONInfo.HORegOFFName[i] = new string[IONInfo.HOutput[i].Length];
									IONInfo.HORegOFFLabel[i] = new string[IONInfo.HOutput[i].Length];
									if (IONInfo.HOutput[i] != null)
									for (int h = 0; h < IONInfo.HOutput[i].Length; h++)
									{
										IONInfoRW.ReadOReg[i][h] = true;
									}
									bDone = true;
								}
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
						// FinishAutoConfig sits after the catch, so it runs on every Method 1003
						// reply, including type 11 replies and exceptions.
						FinishAutoConfig();
					}
					else
					if (Method == 1004)
					{
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						// Method 1004 replies are ownership lists of 16-bit big-endian handles,
						// and NewCnt is their count.
						int NewCnt = PValLen / 2;
						bool bDone = false;

						// The reply for handle 2 lists the managers. All manager arrays are
						// rebuilt at the new size, the count is published in register 26138 with
						// callbacks, and every manager is marked to have its own list read. bDone
						// keeps this reply out of the manager and module searches below.
						if (Handle == 2)
						{	// list of managers
							IONInfo.MgrCnt = PValLen / 2;
							IONInfo.HManager = new UInt16[IONInfo.MgrCnt];
							IONInfo.MgrNames = new string[IONInfo.MgrCnt];
							IONInfo.MgrLabels = new string[IONInfo.MgrCnt];
							IONInfo.MgrAggSetupCtr = new int[IONInfo.MgrCnt];
							IONInfo.MgrCap = new int[IONInfo.MgrCnt];
							IONInfo.MgrClass = new int[IONInfo.MgrCnt];
							IONInfo.HMgrOwn = new UInt16[IONInfo.MgrCnt][];
							IONInfoRW.ReadMgr = new bool[IONInfo.MgrCnt];
							for (int g = 0; g < IONInfo.MgrCnt; g++)
								IONInfo.HManager[g] = (UInt16)(ParsedResponseData[g * 2] * 0x100 + ParsedResponseData[g * 2 + 1]);
							Regs[26138].ValueSetUShort((UInt16)IONInfo.MgrCnt);
							Regs[26138].ValueSet = true;
							Regs[26138].GetRequest = false;
							Regs[26138].DoCallBacks();
							Regs[26137].GetRequest = false;
							IONInfoRW.ReadFeatureMgr = false;
							IONInfo.ModCnt = 0;
							for (int g = 0; g < IONInfo.HManager.Length; g++)
								IONInfoRW.ReadMgr[g] = true;
							bDone = true;
						}
	
						// For a manager handle, the reply lists the modules it owns. PrevMgrOwn
						// keeps the old list for the comparison below. A type 11 reply stores an
						// empty list and leaves ReadMgr as it was.
						for (int gMgr = 0; gMgr < IONInfo.HManager.Length && !bDone; gMgr++)
						if  (IONInfo.HManager[gMgr] ==  Handle)
						{                        
							int PrevCnt = 0;
							if (IONInfo.HMgrOwn[gMgr] != null)
								PrevCnt = IONInfo.HMgrOwn[gMgr].Length;
							UInt16[] PrevMgrOwn = IONInfo.HMgrOwn[gMgr];
	
							if (ValType == 11)
								IONInfo.HMgrOwn[gMgr] = new UInt16[0];
							else
							{
								IONInfo.HMgrOwn[gMgr] = new UInt16[NewCnt];
								for (int j = 0; j < NewCnt; j++)
									IONInfo.HMgrOwn[gMgr][j] = (UInt16)(ParsedResponseData[j*2] * 0x100 + ParsedResponseData[j*2+1]);								
								IONInfoRW.ReadMgr[gMgr] = false;							
							}
	
							// AllRead is true only when every manager has a list, where null means
							// not yet answered, and ModCnt is the total. With lists of 2, 0 and 5
							// modules, ModCnt is 7. Nothing below runs until the last manager has
							// answered.
							bool AllRead = true;
							int ModCnt = 0;
							for (int g = 0; g < IONInfo.HManager.Length && AllRead != false; g++) {
								if (IONInfo.HMgrOwn[g] == null)
									AllRead = false;
								else
									ModCnt += IONInfo.HMgrOwn[g].Length;
							}
	
							if (AllRead != false)
							{							
								// A null HModule means no module table exists yet. Every module
								// array is sized to ModCnt, HModule is filled from the managers'
								// lists in manager order, and each nonzero handle is marked for
								// reading.
								if (IONInfo.HModule == null) // starting from scratch to grab all module info
								{
									LogMsg("We are downloading ALL ION information.  Just completed reading all Manager module info, now reading all Module info.", DDI.LogType.IONInfo);
									IONInfo.ModCnt = ModCnt;
									IONInfo.HModule = new UInt16[IONInfo.ModCnt];
									IONInfo.ModNames = new string[IONInfo.ModCnt];
									IONInfo.ModLabels = new string[IONInfo.ModCnt];
									IONInfo.ModSetupCtr = new int[IONInfo.ModCnt];
									IONInfo.HInput = new UInt16[IONInfo.ModCnt][];
									IONInfo.HOutput = new UInt16[IONInfo.ModCnt][];
									IONInfo.HSetup = new UInt16[IONInfo.ModCnt][];
									IONInfo.ModClass = new int[IONInfo.ModCnt];
									IONInfo.ModOnline = new bool[IONInfo.ModCnt];
									IONInfo.HIRegNames = new string[IONInfo.ModCnt][];
									IONInfo.HIRegClass = new int[IONInfo.ModCnt][][];
									IONInfo.HIRegMin = new int[IONInfo.ModCnt][];
									IONInfo.HIRegMax = new int[IONInfo.ModCnt][];
									IONInfo.HIRegEFlag = new int[IONInfo.ModCnt][];
									IONInfo.HORegNames = new string[IONInfo.ModCnt][];
									IONInfo.HORegLabels = new string[IONInfo.ModCnt][];
									IONInfo.HORegClass = new int[IONInfo.ModCnt][];
									IONInfo.HORegONName = new string[IONInfo.ModCnt][];
									IONInfo.HORegONLabel = new string[IONInfo.ModCnt][];
									IONInfo.HORegOFFName = new string[IONInfo.ModCnt][];
									IONInfo.HORegOFFLabel = new string[IONInfo.ModCnt][];
									IONInfo.HSRegNames = new string[IONInfo.ModCnt][];
									IONInfo.HSRegLabels = new string[IONInfo.ModCnt][];
									IONInfo.HSRegClass = new int[IONInfo.ModCnt][];
									IONInfo.HSRegEnums = new string[IONInfo.ModCnt][][];
									IONInfo.HSRegMin = new double[IONInfo.ModCnt][];
									IONInfo.HSRegMax = new double[IONInfo.ModCnt][];
									IONInfo.HSRegONName = new string[IONInfo.ModCnt][];
									IONInfo.HSRegONLabel = new string[IONInfo.ModCnt][];
									IONInfo.HSRegOFFName = new string[IONInfo.ModCnt][];
									IONInfo.HSRegOFFLabel = new string[IONInfo.ModCnt][];
									IONInfoRW.ReadMod = new bool[IONInfo.ModCnt];
									IONInfoRW.ReadIReg = new bool[IONInfo.ModCnt];
									IONInfoRW.ReadOReg = new bool[IONInfo.ModCnt][];
									IONInfoRW.ReadSReg = new bool[IONInfo.ModCnt][];
									IONInfoRW.ReadORegEnum = new bool[IONInfo.ModCnt][];
									IONInfoRW.ReadSRegEnum = new bool[IONInfo.ModCnt][];
									int ModPtr = 0;
									for (int g = 0; g < IONInfo.HManager.Length; g++)
									for (int h = 0; h < IONInfo.HMgrOwn[g].Length; h++) {
										IONInfo.HModule[ModPtr++] = IONInfo.HMgrOwn[g][h];
									}
									for (int j = 0; j < IONInfo.ModCnt; j++) {
										if (IONInfo.HModule[j] != 0)
											IONInfoRW.ReadMod[j] = true;
									}
								}
								else
								{						
									// Otherwise the new list is compared with PrevMgrOwn both
									// ways. bAdded is set when a new handle was not in the old
									// list, and bDeleted when an old handle is missing from the
									// new one.
									bool bAdded = false;
									bool bDeleted = false;
									for (int h = 0; h < IONInfo.HMgrOwn[gMgr].Length; h++)
									{
										UInt16 Module = IONInfo.HMgrOwn[gMgr][h];
										bool bFound = false;
										for (int j = 0; j < PrevMgrOwn.Length; j++)
										{
											if (PrevMgrOwn[j] == Module)
											{
												bFound = true;
												break;
											}
										}
										if (bFound == false)
										{
											bAdded = true;
										}
									}
									for (int h = 0; h < PrevMgrOwn.Length; h++)
									{
										UInt16 Module = PrevMgrOwn[h];
										bool bFound = false;
										for (int j = 0; j < IONInfo.HMgrOwn[gMgr].Length; j++)
										{
											if (IONInfo.HMgrOwn[gMgr][j] == Module)
											{
												bFound = true;
												break;
											}
										}
										if (bFound == false)
										{
											bDeleted = true;
										}
									}
	
									// Additions and deletions together make ReloadConfig discard
									// the tables. If no handle appears twice, equal counts without
									// such a pair mean the same modules, and nothing changes.
									if (bAdded != false && bDeleted != false)
									{  // throw everything out and start over
										LogMsg("Option 0) Manager (" + IONInfo.MgrNames[gMgr] + ").  Modules have been both added and deleted, so I'm downloading everything from the device now.", DDI.LogType.IONInfo);
										ReloadConfig();
									}
									else
									if (PrevCnt == NewCnt)
									{  // num lists has not changed, don't do anything, but consider this mgr done
										LogMsg("Option 1) Manager (" + IONInfo.MgrNames[gMgr] + ") We aren't downloading all ION information.  No significant change to this Manager, so we're done with this Manager.", DDI.LogType.IONInfo);
									}
									else
				                  	if (PrevCnt < NewCnt && PrevCnt != 0) // num lists have increased
									{							
										try
										{
										LogMsg("Option 4) Manager (" + IONInfo.MgrNames[gMgr] + ") " + (NewCnt - PrevCnt) + " new module(s) were just added.  Reading their information now.", DDI.LogType.IONInfo);
										
										// For each added module, these hold its index in the new
										// list and the handles just before and after it.
										int[] ins_idx = new int[NewCnt - PrevCnt];
										UInt16[] prev_ins = new UInt16[NewCnt - PrevCnt];
										UInt16[] next_ins = new UInt16[NewCnt - PrevCnt];
										for (int i = 0; i < NewCnt - PrevCnt; i++)
											ins_idx[i] = -1;											
										
										// A mismatch between old entry j and new entry j + cc
										// marks an inserted module, and j is retried against the
										// next new entry. With old A, B and new A, X, B, X is
										// found at index 1 with neighbours A and B. Modules added
										// after the last old one never mismatch and keep index -1.
										int cc = 0;
										for (int j = 0; j < PrevMgrOwn.Length; j++)
										{
											if (PrevMgrOwn[j] != IONInfo.HMgrOwn[gMgr][j + cc])
											{	// insertion point, cc of these
												ins_idx[cc] = j + cc;
												
												if (j > 0)
													prev_ins[cc] = IONInfo.HMgrOwn[gMgr][j + cc - 1];
												if (j < IONInfo.HMgrOwn[gMgr].Length - 1)
													next_ins[cc] = IONInfo.HMgrOwn[gMgr][j + cc + 1];
												cc++;
												j--;
											}
										}
										// Insertions still at -1 lie at the end of the new list.
										// They take the last c indices in order, each chained
										// after the previous one, so old A, B and new A, B, X, Y
										// give X index 2 after B, then Y index 3 after X.
										int c = 0;
										for (int i = 0; i < NewCnt - PrevCnt; i++) {
											if (ins_idx[i] == -1) {
												c++;
											}
										}
										
										int c2 = c;
										UInt16 next = 0;
										
										for (int i = 0; i < NewCnt - PrevCnt; i++) {
											if (ins_idx[i] == -1) {
												if (PrevMgrOwn.Length > 0) {
												if (c == c2)
													prev_ins[i] = PrevMgrOwn[PrevMgrOwn.Length - 1];
												else
													prev_ins[i] = next;												
												}
												ins_idx[i] = IONInfo.HMgrOwn[gMgr].Length - c;
												next = IONInfo.HMgrOwn[gMgr][IONInfo.HMgrOwn[gMgr].Length - c]; 
												c--;
											}
										}
										
										// ia and ia_rw hold the tables as they were, so the merge
										// below can read them while every IONInfo array is
										// replaced by a fresh one of the new ModCnt size.
										IONCfg ia = new IONCfg(IONInfo);
										IONCfgRW ia_rw = new IONCfgRW(IONInfoRW);	
										IONInfo.ModCnt = ModCnt;
										IONInfo.HModule = new UInt16[IONInfo.ModCnt];
										IONInfo.ModNames = new string[IONInfo.ModCnt];
										IONInfo.ModLabels = new string[IONInfo.ModCnt];
										IONInfo.ModSetupCtr = new int[IONInfo.ModCnt];
										IONInfo.HInput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HOutput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HSetup = new UInt16[IONInfo.ModCnt][];
										IONInfo.ModClass = new int[IONInfo.ModCnt];
										IONInfo.ModOnline = new bool[IONInfo.ModCnt];
										IONInfo.HIRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HIRegClass = new int[IONInfo.ModCnt][][];
										IONInfo.HIRegMin = new int[IONInfo.ModCnt][];
										IONInfo.HIRegMax = new int[IONInfo.ModCnt][];
										IONInfo.HIRegEFlag = new int[IONInfo.ModCnt][];
										IONInfo.HORegNames = new string[IONInfo.ModCnt][];
										IONInfo.HORegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HORegClass = new int[IONInfo.ModCnt][];
										IONInfo.HORegONName = new string[IONInfo.ModCnt][];
										IONInfo.HORegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HSRegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HSRegClass = new int[IONInfo.ModCnt][];
										IONInfo.HSRegEnums = new string[IONInfo.ModCnt][][];
										IONInfo.HSRegMin = new double[IONInfo.ModCnt][];
										IONInfo.HSRegMax = new double[IONInfo.ModCnt][];
										IONInfo.HSRegONName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfoRW.ReadMod = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadIReg = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadOReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadORegEnum = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSRegEnum = new bool[IONInfo.ModCnt][];
										int ModPtr = 0;
										// we have to cycle through twice because the inserts could be at the beginning or end
										for (int h = 0; h < IONInfo.ModCnt; h++)
										{
											// An exception inside one slot is dropped, and the
											// merge goes on with the next slot.
											try {                            
												for (int i = 0; i < NewCnt - PrevCnt; i++) {
													bool insert_here = false;
													if (h > 0) {
														if (prev_ins[i] == IONInfo.HModule[h - 1]) {
															insert_here = true;
														}
													}
													else if (next_ins[i] == ia.HModule[ModPtr]) {
														insert_here = true;
													}
	                                                
													if (insert_here == true) {
														IONInfo.HModule[h] = IONInfo.HMgrOwn[gMgr][ins_idx[i]];
														IONInfoRW.ReadMod[h] = true;
														LogMsg("Option 4) Manager (" + IONInfo.MgrNames[gMgr] + ") Completed updating IONInfo for new module " + i + " offset = " + ModPtr, DDI.LogType.IONInfo);
														h++;
													}
												}
												if (h < IONInfo.ModCnt && ModPtr < ia.ModCnt) {
													IONInfo.HModule[h] = ia.HModule[ModPtr];
													IONInfo.ModNames[h] = ia.ModNames[ModPtr];
													IONInfo.ModLabels[h] = ia.ModLabels[ModPtr];
													IONInfo.ModSetupCtr[h] = ia.ModSetupCtr[ModPtr];
													IONInfo.HInput[h] = ia.HInput[ModPtr];
													IONInfo.HOutput[h] = ia.HOutput[ModPtr];
													IONInfo.HSetup[h] = ia.HSetup[ModPtr];
													IONInfo.ModClass[h] = ia.ModClass[ModPtr];
													IONInfo.ModOnline[h] = ia.ModOnline[ModPtr];
													IONInfo.HIRegNames[h] = ia.HIRegNames[ModPtr];
													IONInfo.HIRegClass[h] = ia.HIRegClass[ModPtr];
													IONInfo.HIRegMin[h] = ia.HIRegMin[ModPtr];
													IONInfo.HIRegMax[h] = ia.HIRegMax[ModPtr];
													IONInfo.HIRegEFlag[h] = ia.HIRegEFlag[ModPtr];
													IONInfo.HORegNames[h] = ia.HORegNames[ModPtr];
													IONInfo.HORegLabels[h] = ia.HORegLabels[ModPtr];
													IONInfo.HORegClass[h] = ia.HORegClass[ModPtr];
													IONInfo.HORegONName[h] = ia.HORegONName[ModPtr];
													IONInfo.HORegONLabel[h] = ia.HORegONLabel[ModPtr];
													IONInfo.HORegOFFName[h] = ia.HORegOFFName[ModPtr];
													IONInfo.HORegOFFLabel[h] = ia.HORegOFFLabel[ModPtr];
													IONInfo.HSRegNames[h] = ia.HSRegNames[ModPtr];
													IONInfo.HSRegLabels[h] = ia.HSRegLabels[ModPtr];
													IONInfo.HSRegClass[h] = ia.HSRegClass[ModPtr];
													IONInfo.HSRegEnums[h] = ia.HSRegEnums[ModPtr];
													IONInfo.HSRegMin[h] = ia.HSRegMin[ModPtr];
													IONInfo.HSRegMax[h] = ia.HSRegMax[ModPtr];
													IONInfo.HSRegONName[h] = ia.HSRegONName[ModPtr];
													IONInfo.HSRegONLabel[h] = ia.HSRegONLabel[ModPtr];
													IONInfo.HSRegOFFName[h] = ia.HSRegOFFName[ModPtr];
													IONInfo.HSRegOFFLabel[h] = ia.HSRegOFFLabel[ModPtr];
													IONInfoRW.ReadMod[h] = ia_rw.ReadMod[ModPtr];
													IONInfoRW.ReadIReg[h] = ia_rw.ReadIReg[ModPtr];
													IONInfoRW.ReadOReg[h] = ia_rw.ReadOReg[ModPtr];
													IONInfoRW.ReadSReg[h] = ia_rw.ReadSReg[ModPtr];
													IONInfoRW.ReadORegEnum[h] = ia_rw.ReadORegEnum[ModPtr];
													IONInfoRW.ReadSRegEnum[h] = ia_rw.ReadSRegEnum[ModPtr];
													ModPtr++;
												}
											}
											catch (Exception e) { string tet = e.Message; };
										}
										}
										#pragma warning disable 0168
										catch(Exception e){string g = e.Message;}
										#pragma warning restore 0168
									}
									else
				                    if (PrevCnt > NewCnt) // deleted list of visible modules
									{
										LogMsg("Option 5) Manager (" + IONInfo.MgrNames[gMgr] + ") " + (PrevCnt - NewCnt) + " module(s) were just deleted.  We're done adjusting it locally, without reading anything more from the device.", DDI.LogType.IONInfo);
										IONCfg ia = new IONCfg(IONInfo);
										IONCfgRW ia_rw = new IONCfgRW(IONInfoRW);	
										IONInfo.ModCnt = ModCnt;
										IONInfo.HModule = new UInt16[IONInfo.ModCnt];
										IONInfo.ModNames = new string[IONInfo.ModCnt];
										IONInfo.ModLabels = new string[IONInfo.ModCnt];
										IONInfo.ModSetupCtr = new int[IONInfo.ModCnt];
										IONInfo.HInput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HOutput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HSetup = new UInt16[IONInfo.ModCnt][];
										IONInfo.ModClass = new int[IONInfo.ModCnt];
										IONInfo.ModOnline = new bool[IONInfo.ModCnt];
										IONInfo.HIRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HIRegClass = new int[IONInfo.ModCnt][][];
										IONInfo.HIRegMin = new int[IONInfo.ModCnt][];
										IONInfo.HIRegMax = new int[IONInfo.ModCnt][];
										IONInfo.HIRegEFlag = new int[IONInfo.ModCnt][];
										IONInfo.HORegNames = new string[IONInfo.ModCnt][];
										IONInfo.HORegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HORegClass = new int[IONInfo.ModCnt][];
										IONInfo.HORegONName = new string[IONInfo.ModCnt][];
										IONInfo.HORegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HSRegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HSRegClass = new int[IONInfo.ModCnt][];
										IONInfo.HSRegEnums = new string[IONInfo.ModCnt][][];
										IONInfo.HSRegMin = new double[IONInfo.ModCnt][];
										IONInfo.HSRegMax = new double[IONInfo.ModCnt][];
										IONInfo.HSRegONName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfoRW.ReadMod = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadIReg = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadOReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadORegEnum = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSRegEnum = new bool[IONInfo.ModCnt][];
										int ModPtr = 0;
										for (int h = 0; h < ia.HModule.Length; h++)
										{
											bool bFound1 = false;
											bool bFound2 = false;
											UInt16 Module = ia.HModule[h];
											bool bRm = false;
											for (int i = 0; i < PrevMgrOwn.Length; i++)
											{
												if (PrevMgrOwn[i] == Module)
												{
													bFound1 = true;
													break;
												}
											}
											for (int i = 0; i < ia.HMgrOwn[gMgr].Length; i++)
											{
												if (ia.HMgrOwn[gMgr][i] == Module)
												{
													bFound2 = true;
													break;
												}
											}
											if (bFound1 == true)
											if (bFound2 == false)
	                                          bRm = true;
											if (bRm == false)
											{
												IONInfo.HModule[ModPtr] = ia.HModule[h];
												IONInfo.ModNames[ModPtr] = ia.ModNames[h];
												IONInfo.ModLabels[ModPtr] = ia.ModLabels[h];
												IONInfo.ModSetupCtr[ModPtr] = ia.ModSetupCtr[h];
												IONInfo.HInput[ModPtr] = ia.HInput[h];
												IONInfo.HOutput[ModPtr] = ia.HOutput[h];
												IONInfo.HSetup[ModPtr] = ia.HSetup[h];
												IONInfo.ModClass[ModPtr] = ia.ModClass[h];
												IONInfo.ModOnline[ModPtr] = ia.ModOnline[h];
												IONInfo.HIRegNames[ModPtr] = ia.HIRegNames[h];
												IONInfo.HIRegClass[ModPtr] = ia.HIRegClass[h];
												IONInfo.HIRegMin[ModPtr] = ia.HIRegMin[h];
												IONInfo.HIRegMax[ModPtr] = ia.HIRegMax[h];
												IONInfo.HIRegEFlag[ModPtr] = ia.HIRegEFlag[h];
												IONInfo.HORegNames[ModPtr] = ia.HORegNames[h];
												IONInfo.HORegLabels[ModPtr] = ia.HORegLabels[h];
												IONInfo.HORegClass[ModPtr] = ia.HORegClass[h];
												IONInfo.HORegONName[ModPtr] = ia.HORegONName[h];
												IONInfo.HORegONLabel[ModPtr] = ia.HORegONLabel[h];
												IONInfo.HORegOFFName[ModPtr] = ia.HORegOFFName[h];
												IONInfo.HORegOFFLabel[ModPtr] = ia.HORegOFFLabel[h];
												IONInfo.HSRegNames[ModPtr] = ia.HSRegNames[h];
												IONInfo.HSRegLabels[ModPtr] = ia.HSRegLabels[h];
												IONInfo.HSRegClass[ModPtr] = ia.HSRegClass[h];
												IONInfo.HSRegEnums[ModPtr] = ia.HSRegEnums[h];
												IONInfo.HSRegMin[ModPtr] = ia.HSRegMin[h];
												IONInfo.HSRegMax[ModPtr] = ia.HSRegMax[h];
												IONInfo.HSRegONName[ModPtr] = ia.HSRegONName[h];
												IONInfo.HSRegONLabel[ModPtr] = ia.HSRegONLabel[h];
												IONInfo.HSRegOFFName[ModPtr] = ia.HSRegOFFName[h];
												IONInfo.HSRegOFFLabel[ModPtr] = ia.HSRegOFFLabel[h];
												IONInfoRW.ReadMod[ModPtr] = ia_rw.ReadMod[h];
												IONInfoRW.ReadIReg[ModPtr] = ia_rw.ReadIReg[h];
												IONInfoRW.ReadOReg[ModPtr] = ia_rw.ReadOReg[h];
												IONInfoRW.ReadSReg[ModPtr] = ia_rw.ReadSReg[h];
												IONInfoRW.ReadORegEnum[ModPtr] = ia_rw.ReadORegEnum[h];
												IONInfoRW.ReadSRegEnum[ModPtr] = ia_rw.ReadSRegEnum[h];
												ModPtr++;
											}
										}
										// For each removed module, its output handles are set to 0
										// wherever they appear in a remaining module's input list.
										for (int h = 0; h < PrevMgrOwn.Length; h++)
										{
											bool bFound2 = false;
											UInt16 Module = PrevMgrOwn[h];
											for (int i = 0; i < IONInfo.HMgrOwn[gMgr].Length; i++)
											{
												if (IONInfo.HMgrOwn[gMgr][i] == Module)
												{
													bFound2 = true;
													break;
												}
											}
											if (!bFound2)
											{
												int Mgr_ptr = -1;
												for (int i = 0; i < ia.ModCnt; i++)
													if (ia.HModule[i] == Module)
													{
														Mgr_ptr = i;
														break;
													}
	                                            
												for (int j = 0; j < ia.HOutput[Mgr_ptr].Length; j++)
												{
													UInt16 Handle2 = ia.HOutput[Mgr_ptr][j];
													if (Handle2 != 0)
													{
														for (int i = 0; i < IONInfo.ModCnt; i++)
														{
															for (int k = 0; k < IONInfo.HInput[i].Length; k++)
															{
																if (IONInfo.HInput[i][k] == Handle2)
																{
																	IONInfo.HInput[i][k] = 0;
																}
															}
														}
													}
												}
											}
										}
										LogMsg("Option 5) Manager (" + IONInfo.MgrNames[gMgr] + ") Completed updating IONInfo for deleted modules ", DDI.LogType.IONInfo);
									}
									else
				                    if (PrevCnt < NewCnt && PrevCnt == 0) // initiating own list of visible modules
									{
										try {
										LogMsg("Option 6) Manager (" + IONInfo.MgrNames[gMgr] + ") " + (NewCnt - PrevCnt) + " new module(s) were just added.  Reading their information now.", DDI.LogType.IONInfo);
										
										int ins_idx = -1;
										UInt16 prev_ins = 0;
										int m = gMgr - 1;
										// This finds the last module of the nearest earlier
										// manager that has any. The condition includes manager index
										// 0. With none found, ins_idx stays -1 and the new modules
										// go first.
										do {
											if (m >= 0 && IONInfo.HMgrOwn[m].Length > 0)
												prev_ins = IONInfo.HMgrOwn[m][IONInfo.HMgrOwn[m].Length - 1];
											m--;
										} while (prev_ins == 0 && m >= 0);
										
										// ins_idx is that module's slot in the old table, or -1
										// when none was found.
										for (int i = 0; i < IONInfo.HModule.Length; i++) {
											if (prev_ins == IONInfo.HModule[i]) {
												ins_idx = i;
												break;
											}
										}
	                                   
										// insert here				
										IONCfg ia = new IONCfg(IONInfo);
										IONCfgRW ia_rw = new IONCfgRW(IONInfoRW);	
										IONInfo.ModCnt = ModCnt;
										IONInfo.HModule = new UInt16[IONInfo.ModCnt];
										IONInfo.ModNames = new string[IONInfo.ModCnt];
										IONInfo.ModLabels = new string[IONInfo.ModCnt];
										IONInfo.ModSetupCtr = new int[IONInfo.ModCnt];
										IONInfo.HInput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HOutput = new UInt16[IONInfo.ModCnt][];
										IONInfo.HSetup = new UInt16[IONInfo.ModCnt][];
										IONInfo.ModClass = new int[IONInfo.ModCnt];
										IONInfo.ModOnline = new bool[IONInfo.ModCnt];
										IONInfo.HIRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HIRegClass = new int[IONInfo.ModCnt][][];
										IONInfo.HIRegMin = new int[IONInfo.ModCnt][];
										IONInfo.HIRegMax = new int[IONInfo.ModCnt][];
										IONInfo.HIRegEFlag = new int[IONInfo.ModCnt][];
										IONInfo.HORegNames = new string[IONInfo.ModCnt][];
										IONInfo.HORegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HORegClass = new int[IONInfo.ModCnt][];
										IONInfo.HORegONName = new string[IONInfo.ModCnt][];
										IONInfo.HORegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HORegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegNames = new string[IONInfo.ModCnt][];
										IONInfo.HSRegLabels = new string[IONInfo.ModCnt][];
										IONInfo.HSRegClass = new int[IONInfo.ModCnt][];
										IONInfo.HSRegEnums = new string[IONInfo.ModCnt][][];
										IONInfo.HSRegMin = new double[IONInfo.ModCnt][];
										IONInfo.HSRegMax = new double[IONInfo.ModCnt][];
										IONInfo.HSRegONName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegONLabel = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFName = new string[IONInfo.ModCnt][];
										IONInfo.HSRegOFFLabel = new string[IONInfo.ModCnt][];
										IONInfoRW.ReadMod = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadIReg = new bool[IONInfo.ModCnt];
										IONInfoRW.ReadOReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSReg = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadORegEnum = new bool[IONInfo.ModCnt][];
										IONInfoRW.ReadSRegEnum = new bool[IONInfo.ModCnt][];
										int ModPtr = 0;
										// With ins_idx -1, the new modules fill slots 0 onward
										// before the first old module is copied. Otherwise the old
										// modules are copied in order and the new ones follow slot
										// ins_idx, so old A, B with ins_idx 0 and new X give A, X,
										// B.
										for (int h = 0; h < IONInfo.ModCnt; h++)
										{
											if (ins_idx == -1 && h == 0)
											for (int i = 0; i < NewCnt - PrevCnt; i++) {
												IONInfo.HModule[h] = IONInfo.HMgrOwn[gMgr][i];
												IONInfoRW.ReadMod[h] = true;
												LogMsg("Option 6) Manager (" + IONInfo.MgrNames[gMgr] + ") Completed updating IONInfo for new module " + i + " offset = " + ModPtr, DDI.LogType.IONInfo);
												h++;
											}
											IONInfo.HModule[h] = ia.HModule[ModPtr];
											IONInfo.ModNames[h] = ia.ModNames[ModPtr];
											IONInfo.ModLabels[h] = ia.ModLabels[ModPtr];
											IONInfo.ModSetupCtr[h] = ia.ModSetupCtr[ModPtr];
											IONInfo.HInput[h] = ia.HInput[ModPtr];
											IONInfo.HOutput[h] = ia.HOutput[ModPtr];
											IONInfo.HSetup[h] = ia.HSetup[ModPtr];
											IONInfo.ModClass[h] = ia.ModClass[ModPtr];
											IONInfo.ModOnline[h] = ia.ModOnline[ModPtr];
											IONInfo.HIRegNames[h] = ia.HIRegNames[ModPtr];
											IONInfo.HIRegClass[h] = ia.HIRegClass[ModPtr];
											IONInfo.HIRegMin[h] = ia.HIRegMin[ModPtr];
											IONInfo.HIRegMax[h] = ia.HIRegMax[ModPtr];
											IONInfo.HIRegEFlag[h] = ia.HIRegEFlag[ModPtr];
											IONInfo.HORegNames[h] = ia.HORegNames[ModPtr];
											IONInfo.HORegLabels[h] = ia.HORegLabels[ModPtr];
											IONInfo.HORegClass[h] = ia.HORegClass[ModPtr];
											IONInfo.HORegONName[h] = ia.HORegONName[ModPtr];
											IONInfo.HORegONLabel[h] = ia.HORegONLabel[ModPtr];
											IONInfo.HORegOFFName[h] = ia.HORegOFFName[ModPtr];
											IONInfo.HORegOFFLabel[h] = ia.HORegOFFLabel[ModPtr];
											IONInfo.HSRegNames[h] = ia.HSRegNames[ModPtr];
											IONInfo.HSRegLabels[h] = ia.HSRegLabels[ModPtr];
											IONInfo.HSRegClass[h] = ia.HSRegClass[ModPtr];
											IONInfo.HSRegEnums[h] = ia.HSRegEnums[ModPtr];
											IONInfo.HSRegMin[h] = ia.HSRegMin[ModPtr];
											IONInfo.HSRegMax[h] = ia.HSRegMax[ModPtr];
											IONInfo.HSRegONName[h] = ia.HSRegONName[ModPtr];
											IONInfo.HSRegONLabel[h] = ia.HSRegONLabel[ModPtr];
											IONInfo.HSRegOFFName[h] = ia.HSRegOFFName[ModPtr];
											IONInfo.HSRegOFFLabel[h] = ia.HSRegOFFLabel[ModPtr];
											IONInfoRW.ReadMod[h] = ia_rw.ReadMod[ModPtr];
											IONInfoRW.ReadIReg[h] = ia_rw.ReadIReg[ModPtr];
											IONInfoRW.ReadOReg[h] = ia_rw.ReadOReg[ModPtr];
											IONInfoRW.ReadSReg[h] = ia_rw.ReadSReg[ModPtr];
											IONInfoRW.ReadORegEnum[h] = ia_rw.ReadORegEnum[ModPtr];
											IONInfoRW.ReadSRegEnum[h] = ia_rw.ReadSRegEnum[ModPtr];
											ModPtr++;
											if (h == ins_idx) {
												for (int i = 0; i < NewCnt - PrevCnt; i++) {
													h++;
													IONInfo.HModule[h] = IONInfo.HMgrOwn[gMgr][i];
													IONInfoRW.ReadMod[h] = true;
													LogMsg("Option 6) Manager (" + IONInfo.MgrNames[gMgr] + ") Completed updating IONInfo for new module " + i + " offset = " + ModPtr, DDI.LogType.IONInfo);
												}
											}
										}
										}
										#pragma warning disable 0168
										catch(Exception e){string dfg = e.Message;}
										#pragma warning restore 0168
									}
									else
									{
										LogMsg("Option 7) Manager (" + IONInfo.MgrNames[gMgr] + ") A significant change has occurred (PrevSize = " + PrevCnt + ", Cnt = " + NewCnt + "), so I'm downloading everything from the device now.", DDI.LogType.IONInfo);
										ReloadConfig();
									}
								}
							}// all Mgr reads done
							
							// After each manager's list is handled, ConfigWrite runs once
							// IONInfoComplete returns true.
							if (IONInfoComplete())
								ConfigWrite();
	
							bDone = true;
						} // if HManager[i] == Handle
	
						// A handle that is neither handle 2 nor a manager is looked up as a
						// module, and its reply lists that module's setup register handles.
						if (bDone == false)
						for (int j = 0; j < IONInfo.HModule.Length && bDone == false; j++)
						{
							if (IONInfo.HModule[j] == Handle)
							{				
								if (ValType != 11)
								{
									try 
									{
									IONInfo.HSetup[j] = new UInt16[PValLen / 2];
									for (int i = 0; i < PValLen / 2; i++)
									{
										UInt16 Handle2 = (UInt16)(ParsedResponseData[i * 2] * 0x100 + ParsedResponseData[i * 2 + 1]);
										IONInfo.HSetup[j][i] = Handle2;
										// Each setup handle that names a register whose Avail is 0
										// sets Avail to 2 and copies in its RegInfos entry; Method
										// 1003 uses 4 for outputs.
										for (int m = 0; m < NumRegs; m++)
										{
											if (((IONRegPktInfo)RegPktInfos[m]).Handle == Handle2)
											if (((IONRegPktInfo)RegPktInfos[m]).Avail == 0)
											{
												((IONRegPktInfo)RegPktInfos[m]).Avail = 2;
												Regs[m].Info = RegInfos[m];
											}
										}
									}
									// Every setup array is sized to the new list and each setup
									// register is marked to be read. An exception in this block is
									// dropped.
									IONInfoRW.ReadSReg[j] = new bool[IONInfo.HSetup[j].Length];
									IONInfoRW.ReadSRegEnum[j] = new bool[IONInfo.HSetup[j].Length];
									IONInfo.HSRegNames[j] = new string[IONInfo.HSetup[j].Length];
									IONInfo.HSRegLabels[j] = new string[IONInfo.HSetup[j].Length];
									IONInfo.HSRegClass[j] = new int[IONInfo.HSetup[j].Length];
									IONInfo.HSRegEnums[j] = new string[IONInfo.HSetup[j].Length][];
									IONInfo.HSRegMin[j] = new double[IONInfo.HSetup[j].Length];
									IONInfo.HSRegMax[j] = new double[IONInfo.HSetup[j].Length];
									IONInfo.HSRegONName[j] = new string[IONInfo.HSetup[j].Length];
									IONInfo.HSRegONLabel[j] = new string[IONInfo.HSetup[j].Length];
									IONInfo.HSRegOFFName[j] = new string[IONInfo.HSetup[j].Length];
									IONInfo.HSRegOFFLabel[j] = new string[IONInfo.HSetup[j].Length];
									if (IONInfo.HSetup[j] != null)
									for (int h = 0; h < IONInfo.HSetup[j].Length; h++)
									{
										IONInfoRW.ReadSReg[j][h] = true;
									}
									}
									#pragma warning disable 0168
	                                catch(Exception e) { string s = e.ToString() + e.StackTrace; }
									#pragma warning restore 0168
								}
								else
								{
									// A type 11 reply gives the module empty setup arrays, so
									// loops over them see a length of 0.
									IONInfo.HSetup[j] = new UInt16[0];
									IONInfo.HSetup[j] = new UInt16[0];
									IONInfoRW.ReadSReg[j] = new bool[0];
									IONInfoRW.ReadSRegEnum[j] = new bool[0];
									IONInfo.HSRegNames[j] = new string[0];
									IONInfo.HSRegLabels[j] = new string[0];
									IONInfo.HSRegClass[j] = new int[0];
									IONInfo.HSRegEnums[j] = new string[0][];
									IONInfo.HSRegMin[j] = new double[0];
									IONInfo.HSRegMax[j] = new double[0];
									IONInfo.HSRegONName[j] = new string[0];
									IONInfo.HSRegONLabel[j] = new string[0];
									IONInfo.HSRegOFFName[j] = new string[0];
									IONInfo.HSRegOFFLabel[j] = new string[0];
								}
								// Either way the module is marked read, and ConfigWrite runs if
								// IONInfoComplete returns true.
								IONInfoRW.ReadMod[j] = false;
								bDone = true;
								if (IONInfoComplete())
									ConfigWrite();
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else
					if (Method == 1007)
					{
						// Method 1007 replies hold the names of a module's inputs as
						// zero-terminated strings, stored in order into HIRegNames, whose length
						// Method 1000 set. FinishAutoConfig runs only when a module matched.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									int sc = 0;
									for (int x = 0; x < PValLen; x++)
										if (ParsedResponseData[x] == '\0')
											sc++;
									
									int pos = 0;
	
									for (int j = 0; j < sc; j++)
									{
										int k;
										for (k = 0; pos + k < 10000; k++)
											if (ParsedResponseData[pos+k] == '\0') 
												break;
	
										StringBuilder NameStr = new StringBuilder(k);
										for (int x = 0; x < k; x++)
											NameStr.Append((Char)ParsedResponseData[pos + x]);
										pos += k + 1;
										string s = NameStr.ToString();
										IONInfo.HIRegNames[i][j] = s;
									}
									IONInfoRW.ReadIReg[i] = false;
									bDone = true;
								}
							}
							if (bDone)
							FinishAutoConfig();
						}
						else
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									IONInfoRW.ReadIReg[i] = false;									
									bDone = true;
								}
							}
							if (bDone)
							FinishAutoConfig();
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO); FinishAutoConfig();}
						#pragma warning restore 0168
					}
					else
					if (Method == 1030)
					{
						// Method 1030 sets ModOnline from the first value byte, where any nonzero
						// byte means true.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HModule.Length && !bDone; i++)
							{
								if (IONInfo.HModule[i] == Handle)
								{
									IONInfo.ModOnline[i] = ParsedResponseData[0] == 0 ? false : true;
									bDone = true;
								}
							}	
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					if (Method == 1031)
					{
						// Method 1031 only reacts to a type 11 reply, by calling IONReadingDone.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;		
						if (ValType == 11)
							IONReadingDone();						
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					if (Method == 1502)
					{
						// Method 1502 stores the first two value bytes as the manager's MgrClass,
						// and Method 1506 below stores them as MgrCap.
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HManager.Length && !bDone; i++)
							{
								if (IONInfo.HManager[i] == Handle)
								{
									IONInfo.MgrClass[i] = DDI.UShort(ParsedResponseData);
									bDone = true;
								}
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					if (Method == 1506)
					{
						try
						{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
						bDoneAfterParse = true;
						if (ValType != 11)
						{
							bool bDone = false;
							for (int i = 0; i < IONInfo.HManager.Length && !bDone; i++)
							{
								if (IONInfo.HManager[i] == Handle)
								{
									IONInfo.MgrCap[i] = DDI.UShort(ParsedResponseData);
									bDone = true;
								}
							}
						}
						}
						#pragma warning disable 0168
						catch(Exception e){LogMsg(e.ToString(), DDI.LogType.PacketIO);}
						#pragma warning restore 0168
					}
					else
					{
						// Any other method is a plain register read. Every index 0..26136 with
						// this handle takes the value, which the first match parses with its size
						// as the limit, and then runs its callbacks.
						for (int r = 0; r < 26137; r++)
						if (((IONRegPktInfo)RegPktInfos[r]).Handle == Handle)
						{
							if (bDoneAfterParse == false)
							{
								byte[] temp = new byte[Regs[r].Info.Size];
								ParseStateA(PktFrame, ref ResponsePtr, ref temp, (int)Regs[r].Info.Size, out ValType, out PValLen, false);
								Regs[r].Valuememcpy(temp, 0, (int)Regs[r].Info.Size);
							}
							else
							if (PValLen <= Regs[r].Info.Size)
								Regs[r].Valuememcpy(ParsedResponseData, PValLen);
	
							bDoneAfterParse = true;
	
							memcpy(ref ParsedResponseData, Regs[r].Value, PValLen);
							Regs[r].GetRequest = false;
							Regs[r].ValueSet = true;
							Regs[r].DoCallBacks();
						}
					}									
	
					// When no branch consumed the value, for example Method 20 with no register in
					// its range, the value is parsed here only to move ResponsePtr past it.
					// bDoneAfterParse stays false, so the log line reports the value as skipped.
					if (bDoneAfterParse == false)
					{
						ParseStateA(PktFrame, ref ResponsePtr, ref ParsedResponseData, 10000, out ValType, out PValLen, false);
					}
					StringBuilder RecvStr = new StringBuilder("DDIION: Receive ");
					string SName = "";
					// The register name for the log comes from the first index 0..26137 with this
					// handle; setting z past the end stops the search. The name stays empty when
					// nothing matches.
					for (int z = 0; z < 26138; z++) 
					{
						if (((IONRegPktInfo)RegPktInfos[z]).Handle == Handle) 
						{
							SName = Regs[z].Info.Name;
							z = 26138;
						}
					}
					if (bDoneAfterParse)
						RecvStr.AppendFormat("Parsed response value for {3} - Handle {0:X4}, Method {1:X2}, Length {2}, Value: ", Handle, Method, PValLen, SName);
					else
						RecvStr.AppendFormat("Skipped response value for {3} - Handle {0:X4}, Method {1:X2}, Length {2}, Value: ", Handle, Method, PValLen, SName);
					bool bHexDump = true;
					// Types 5, 3 and 2 are printed as unsigned, signed and float numbers read from
					// the start of the value, and type 15 as text. Type 4 and all other types fall
					// back to a hex dump of PValLen bytes.
					switch (ValType)
					{
						case 5:
							RecvStr.AppendFormat("{0}", UInt(ParsedResponseData));
							bHexDump = false;
							break;
						case 3:
							RecvStr.AppendFormat("{0}", Int(ParsedResponseData));
							bHexDump = false;
							break;
						case 2:
							RecvStr.AppendFormat("{0}", Float(ParsedResponseData));
							bHexDump = false;
							break;
						case 4:
							break;
						default:
							if (ValType == 15)
							{
								RecvStr.AppendFormat("{0}", BytesToString(ParsedResponseData, 0));
								bHexDump = false;
							}
							break;
					}
					if (bHexDump)
						for (int i = 0; i < PValLen; i++)
						 	RecvStr.AppendFormat("{0:X2} ", ParsedResponseData[i]);
					RecvStr.AppendFormat("\r\nRequest Ptr {0}  Response Ptr {1} ", ptr, ResponsePtr);
					// The next three reply bytes are added only when they exist. Near the end of
					// the frame the index throws, the exception is dropped, and the line is left
					// out.
					try
					{
						RecvStr.AppendFormat("\r\nNext bytes are ({2:X2} {3:X2} {4:X2}...)", ptr, ResponsePtr, PktFrame[ResponsePtr], PktFrame[ResponsePtr+1], PktFrame[ResponsePtr+2]);
					}
					#pragma warning disable 0168
					catch(Exception e) {}
					#pragma warning restore 0168
					LogMsg(RecvStr.ToString(), DDI.LogType.PacketIO);

					// For handle 0x1300, the whole request and the whole reply are written to the
					// event log as hex, unless bytes 0 and 3 of register 2757 are 0x39 and 0x30.
					if (Handle == 0x1300) {
						if (Regs[2757].Value[0] == 0x39 && Regs[2757].Value[3] == 0x30) {
						} else {
							StringBuilder b = new StringBuilder();
							b.AppendFormat("Device: {0} ReqPkt.Byte = ", IONRequest.DeviceType);
							for (int i = 0; i < IONRequest.Len; i++) {
								b.AppendFormat("{0:X2} ", IONRequest.Data[i]);
							} 					
							LogWriteEntry(DDI.LogLevel.INFO, b.ToString(), EventLogEntryType.Error );
							
							b = new System.Text.StringBuilder();
							b.AppendFormat("Device: {0} PktFrame response = ", IONRequest.DeviceType);
							for (int i = 0; i < PktFrame.Length; i++) {
								b.AppendFormat("{0:X2} ", PktFrame[i]);
							}
							LogWriteEntry(DDI.LogLevel.INFO, b.ToString(), EventLogEntryType.Error );
						} 
					}
				}
				// Reached when the loop ends normally, after the last entry or once the reply is
				// used up.
				LogMsg("DDIION: Receive done.", DDI.LogType.PacketIO);
			}
			catch (Exception e)
			{
				LogMsg("DDIION: Receive exception: " + e.Message + " - " + e.StackTrace, DDI.LogType.PacketIO);
			}
		}

	}
}
