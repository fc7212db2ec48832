using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Siemens.Automation.PMC.Comm
{
	/// <summary>
	/// Summary description for DCB.
	/// </summary>

	[StructLayout(LayoutKind.Sequential), Serializable]
		public struct DCB 
	{		
		public int DCBlength;		/* sizeof(DCB)	*/
		public uint BaudRate;		/* Baudrate at which running */
		public uint Flags;			//DWORD

									/* set state to enable */ 
		public uint fBinary			//{ Binary Mode (skip EOF check)	} 
		{
			get { return(Flags & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFFE)  | value; }
		}
	
		public uint fParity			// { Enable parity checking DWORD FALSE=ignore parity}
		{
			get { return((Flags>>1) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFFD)  | (value<<1); }
		}
	

		public uint fOutxCtsFlow		// { CTS handshaking on output. }
		{
			get { return((Flags>>2) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFFB)  | (value<<2); }
		}
		public uint fOutxDsrFlow	// { DSR handshaking on output. }
		{
			get { return((Flags>>3) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFF7)  | (value<<3); }
		}
		//*must turn off at init*
		public uint fDtrControl	//:2 //{ DTR Flow control                  }
		{
			get { return((Flags>>4) & 0x0003); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFCF)  | (value<<4); }
		}
		public uint fDsrSensitivity	// { DSR sensitivity...				}
		{
			get { return((Flags>>6) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFFBF)  | (value<<6); }
		}	
		public uint fTXContinueOnXoff	// { Continue TX when Xoff sent		}
		{
			get { return((Flags>>7) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFF7F)  | (value<<7); }
		}		
		public uint fOutX				// { Enable output X-ON/X-OFF		}
		{
			get { return((Flags>> 8) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFEFF)  | (value<<8); }
		}
		public uint fInX				// { Enable input X-ON/X-OFF		}
		{
			get { return((Flags>> 9) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFFDFF)  | (value<<9); }
		}	
		public uint fErrorChar			// { Enable Err Replacement			}
		{
			get { return((Flags>> 10) & 0x0001); }	//BYTE
			set { Flags = (Flags & 0xFFFFFBFF)  | (value<<10); }
		}
		public uint fNull				// { Enable Null stripping			}
		{
			get { return((Flags>> 11) & 0x0001); }	//BYTE
			set { Flags = (Flags & 0xFFFFF7FF)  | (value<<11); }
		}
	
		//*must turn off this for message protocol*
		public uint fRtsControl		//:2 { RTS Flow control				}
		{
			get { return((Flags>>12) & 0x0003); }		//BYTE
			set { Flags = (Flags & 0xFFFFCFFF)  | (value<<12); }
		}
		public uint fAbortOnError	//:1 { Fail reads/writes on error	  }
		{
			get { return((Flags>>14) & 0x0001); }		//BYTE
			set { Flags = (Flags & 0xFFFFBFFF)  | (value<<14); }
		}

		public ushort wReserved;	/* not currently used				*/
		public ushort XonLim;		//WORD
		public ushort XoffLim;		//WORD
		public byte ByteSize;		//BYTE
		public byte Parity;			// /* 0-4=None,Odd,Even,Mark,Space      */
		public byte StopBits;		// /* 0,1,2 = 1, 1.5, 2                 */
		public sbyte XonChar;		//CHAR
		public sbyte XoffChar;		//CHAR
		public sbyte ErrorChar;		//CHAR
		public sbyte EofChar;		//CHAR
		public sbyte EvtChar;		//CHAR
		public ushort wReserved1;	/* reserved...	*/
	} //end of struct DCB

	[StructLayout(LayoutKind.Sequential)]
		public struct COMSTAT 
	{																
		public ushort Flags; 
		public int cbInQue; 
		public int cbOutQue;

		public uint fCtsHold 
		{
			get { return(uint)(Flags & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFFE) | value ); }
		}
	
		public uint fDsrHold 
		{
			get { return(uint)((Flags>>1) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFFD) | (value<<1) ); }
		}
		public uint fRlsdHold 
		{
			get { return(uint)((Flags>>2) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFFB) | (value<<2) ); }
		}
		public uint fXoffHold 
		{
			get { return(uint)((Flags>>3) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFF7) | (value<<3) ); }
		}
		public uint fXoffSend 
		{
			get { return(uint)((Flags>>4) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFEF) | (value<<4) ); }
		}
		public uint fEof 
		{
			get { return(uint)((Flags>>5) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFDF) | (value<<5) ); }
		}
		public uint fTxim 
		{
			get { return(uint)((Flags>>6) & 0x0001); }		//BYTE
			set { Flags = (ushort) ((Flags & 0xFFBF) | (value<<6) ); }
		}
	} //end of struct COMSTAT


} //end of namespace Siemens.Automation.PMC.Comm
