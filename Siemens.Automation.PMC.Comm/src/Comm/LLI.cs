/*
 * Converts between primitive values and raw byte buffers, and supplies C-style helpers for
 * zero-terminated byte strings, substring search, whole-second timestamps and finding the current
 * project database. Each setter and getter has an offset form that does the work and a zero-offset
 * form that forwards to it. The integer setters and the plain getters use little-endian order, and
 * the Swap getters read the same widths big-endian. The float and double members, and the signed
 * setters, copy bytes through the overlaid Union fields, so they follow the host's byte order.
 * Apart from the bounded scan in BytesToString, the buffer methods check no bounds, and an index
 * past the array end throws unless strlen or strcpy catch it.
 */
using System;
using System.IO;

using System.Data.SqlClient;
using Microsoft.Win32;

namespace Siemens.Automation.PMC.Comm
{
	public class LLI
	{
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
		public struct Union
		{
			[System.Runtime.InteropServices.FieldOffset(0)]
			public byte B0;
			[System.Runtime.InteropServices.FieldOffset(1)]
			public byte B1;
			[System.Runtime.InteropServices.FieldOffset(2)]
			public byte B2;
			[System.Runtime.InteropServices.FieldOffset(3)]
			public byte B3;
			[System.Runtime.InteropServices.FieldOffset(4)]
			public byte B4;
			[System.Runtime.InteropServices.FieldOffset(5)]
			public byte B5;
			[System.Runtime.InteropServices.FieldOffset(6)]
			public byte B6;
			[System.Runtime.InteropServices.FieldOffset(7)]
			public byte B7;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public float F;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public double D;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public uint UI;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public int I;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public ushort US;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public short S;
			/// <summary>
			/// Four-byte int that starts at byte 2, so it overlaps B2 through B5.
			/// </summary>
			[System.Runtime.InteropServices.FieldOffset(2)]
			public int UIoff2;
		}

		/** Setters **/
		public static void SetShort(ref byte[] Dest, int Offset, short Val)
		{
			// Writes the two bytes of S in host memory order; on a little-endian host -2 (0xFFFE)
			// gives Dest[Offset]=0xFE and Dest[Offset+1]=0xFF.
			Union U = new Union();
			
			U.B0 = 0; U.B1 = 0;

			U.S = Val;

			Dest[Offset + 0] = U.B0;
			Dest[Offset + 1] = U.B1;
		}
		/// <summary>
		/// Writes little-endian by arithmetic, whatever the host order: 0x1234 gives
		/// Dest[Offset]=0x34 and Dest[Offset+1]=0x12.
		/// </summary>
		public static void SetUShort(ref byte[] Dest, int Offset, ushort Val)
		{
			Dest[Offset + 0] = (byte)((Val % 0x100));
			Dest[Offset + 1] = (byte)((Val / 0x100));
		}
		public static void SetInt(ref byte[] Dest, int Offset, int Val)
		{
			// Copies the four host-order bytes of the int, as SetShort does for two; Dest must
			// hold at least Offset+4 bytes.
			Union U = new Union();
			
			U.B0 = 0; U.B1 = 0; U.B2 = 0; U.B3 = 0;

			U.I = Val;

			Dest[Offset + 0] = U.B0;
			Dest[Offset + 1] = U.B1;
			Dest[Offset + 2] = U.B2;
			Dest[Offset + 3] = U.B3;
		}
		/// <summary>
		/// Each line takes one base-256 digit, lowest first, so 0x12345678 is written as 78 56 34
		/// 12 whatever the host order.
		/// </summary>
		public static void SetUInt(ref byte[] Dest, int Offset, uint Val)
		{
			Dest[Offset + 0] = (byte)((Val			)	% 0x100);
			Dest[Offset + 1] = (byte)((Val / 0x100	)	% 0x100);
			Dest[Offset + 2] = (byte)((Val / 0x10000) 	% 0x100);
			Dest[Offset + 3] = (byte)((Val / 0x1000000) % 0x100);
		}
		public static void SetFloat(ref byte[] Dest, int Offset, float Val)
		{
			// Copies the IEEE single-precision bit pattern in host order; on a little-endian host
			// 1.0f writes 00 00 80 3F.
			Union U = new Union();
			
			U.B0 = 0; U.B1 = 0; U.B2 = 0; U.B3 = 0;

			U.F = Val;

			Dest[Offset + 0] = U.B0;
			Dest[Offset + 1] = U.B1;
			Dest[Offset + 2] = U.B2;
			Dest[Offset + 3] = U.B3;
		}
		public static void SetDouble(ref byte[] Dest, int Offset, double Val)
		{
			// Same as SetFloat for the eight bytes of a double; Dest must hold Offset+8 bytes.
			Union U = new Union();
			
			U.B0 = 0; U.B1 = 0; U.B2 = 0; U.B3 = 0;
			U.B4 = 0; U.B5 = 0; U.B6 = 0; U.B7 = 0;

			U.D = Val;

			Dest[Offset + 0] = U.B0;
			Dest[Offset + 1] = U.B1;
			Dest[Offset + 2] = U.B2;
			Dest[Offset + 3] = U.B3;
			Dest[Offset + 4] = U.B4;
			Dest[Offset + 5] = U.B5;
			Dest[Offset + 6] = U.B6;
			Dest[Offset + 7] = U.B7;
		}

		/** Default case for all Setters (with Zero offset) **/
		public static void SetShort(ref byte[] Dest, short Val)
		{
			// The zero-offset setters always write at index 0 of Dest.
			SetShort(ref Dest, 0, Val);
		}
		public static void SetUShort(ref byte[] Dest, ushort Val)
		{
			SetUShort(ref Dest, 0, Val);
		}
		public static void SetInt(ref byte[] Dest, int Val)
		{
			SetInt(ref Dest, 0, Val);
		}
		public static void SetUInt(ref byte[] Dest, uint Val)
		{
			SetUInt(ref Dest, 0, Val);
		}
		public static void SetFloat(ref byte[] Dest, float Val)
		{
			SetFloat(ref Dest, 0, Val);
		}
		public static void SetDouble(ref byte[] Dest, double Val)
		{
			SetDouble(ref Dest, 0, Val);
		}


		/** Getters **/
		public static short Short(byte[] Buf)
		{
			// The one-argument getters read from index 0 through the offset overloads below.
			return LLI.Short(Buf, 0);
		}
		public static short ShortSwap(byte[] Buf)
		{
			return LLI.ShortSwap(Buf, 0);
		}
		public static ushort UShort(byte[] Buf)
		{
			return LLI.UShort(Buf, 0);
		}
		public static ushort UShortSwap(byte[] Buf)
		{
			return LLI.UShortSwap(Buf, 0);
		}
		public static int Int(byte[] Buf)
		{
			return LLI.Int(Buf, 0);
		}
		public static int IntSwap(byte[] Buf)
		{
			return LLI.IntSwap(Buf, 0);
		}
		public static uint UInt(byte[] Buf)
		{
			return LLI.UInt(Buf,0);
		}
		public static uint UIntSwap(byte[] Buf)
		{
			return LLI.UIntSwap(Buf,0);
		}
		public static float Float(byte[] Buf)
		{
			return Float(Buf, 0);
		}
		public static float FloatSwap(byte[] Buf)
		{
			return FloatSwap(Buf, 0);
		}
		public static double Double(byte[] Buf)
		{
			return LLI.Double(Buf, 0);
		}
		public static double DoubleSwap(byte[] Buf)
		{
			return LLI.DoubleSwap(Buf, 0);
		}

		/* Getters with offset */
		public static short Short(byte[] Buf, int Offset)
		{
			// The second byte is the high byte. The sum is an int, and the cast to short wraps
			// values of 0x8000 and up, so bytes FF FF give 65535 and then -1.
			return (short)( (Buf[Offset + 0]) +
				(Buf[Offset + 1] * 0x100) );
		}
		/// <summary>
		/// Big-endian form of Short: Buf[Offset] is the high byte, so bytes 12 34 give 0x1234.
		/// </summary>
		public static short ShortSwap(byte[] Buf, int Offset)
		{
			return (short)( (Buf[Offset + 1]) +
				(Buf[Offset + 0] * 0x100) );
		}
		public static ushort UShort(byte[] Buf, int Offset)
		{
			return (ushort)( (Buf[Offset + 0]) +
				(Buf[Offset + 1] * 0x100) );
		}
		public static ushort UShortSwap(byte[] Buf, int Offset)
		{
			return (ushort)( (Buf[Offset + 1]) +
				(Buf[Offset + 0] * 0x100) );
		}
		/// <summary>
		/// Little-endian four-byte read. When the top byte is 0x80 or more, the last product
		/// exceeds the int range and wraps under unchecked arithmetic, which yields the
		/// two's-complement value: FF FF FF FF sums to -1.
		/// </summary>
		public static int Int(byte[] Buf, int Offset)
		{
			return (int) ( (Buf[Offset + 0]) +
				(Buf[Offset + 1] * 0x100) +
				(Buf[Offset + 2] * 0x10000) +
				(Buf[Offset + 3] * 0x1000000)
				);
		}
		/// <summary>
		/// Big-endian form of Int: Buf[Offset] is the most significant byte.
		/// </summary>
		public static int IntSwap(byte[] Buf, int Offset)
		{
			return (int) ( (Buf[Offset + 3]) +
				(Buf[Offset + 2] * 0x100) +
				(Buf[Offset + 1] * 0x10000) +
				(Buf[Offset + 0] * 0x1000000)
				);
		}
		/// <summary>
		/// Computes the same int sum as Int and then casts it, so FF FF FF FF yields 0xFFFFFFFF
		/// rather than -1.
		/// </summary>
		public static uint UInt(byte[] Buf, int Offset)
		{
			return (uint) ( (Buf[Offset + 0]) +
				(Buf[Offset + 1] * 0x100) +
				(Buf[Offset + 2] * 0x10000) +
				(Buf[Offset + 3] * 0x1000000)
				);
		}
		public static uint UIntSwap(byte[] Buf, int Offset)
		{
			return (uint) ( (Buf[Offset + 3]) +
				(Buf[Offset + 2] * 0x100) +
				(Buf[Offset + 1] * 0x10000) +
				(Buf[Offset + 0] * 0x1000000)
				);
		}
		/// <summary>
		/// Copies the bytes in buffer order, so the buffer must already hold the float in host
		/// order.
		/// </summary>
		public static float Float(byte[] Buf, int Offset)
		{
			Union U = new Union();
			
			U.F = 0.0f;

			U.B0 = Buf[Offset + 0];
			U.B1 = Buf[Offset + 1];
			U.B2 = Buf[Offset + 2];
			U.B3 = Buf[Offset + 3];

			return U.F;
		}
		/// <summary>
		/// Reverses the four bytes to read a big-endian float: 3F 80 00 00 yields 1.0f on a
		/// little-endian host.
		/// </summary>
		public static float FloatSwap(byte[] Buf, int Offset)
		{
			Union U = new Union();
			
			U.F = 0.0f;

			U.B3 = Buf[Offset + 0];
			U.B2 = Buf[Offset + 1];
			U.B1 = Buf[Offset + 2];
			U.B0 = Buf[Offset + 3];

			return U.F;
		}
		/// <summary>
		/// Eight-byte host-order read, the counterpart of SetDouble.
		/// </summary>
		public static double Double(byte[] Buf, int Offset)
		{
			Union U = new Union();
			
			U.D = 0.0;

			U.B0 = Buf[Offset + 0];
			U.B1 = Buf[Offset + 1];
			U.B2 = Buf[Offset + 2];
			U.B3 = Buf[Offset + 3];
			U.B4 = Buf[Offset + 4];
			U.B5 = Buf[Offset + 5];
			U.B6 = Buf[Offset + 6];
			U.B7 = Buf[Offset + 7];

			return U.D;
		}
		/// <summary>
		/// Buf[Offset] goes to B7, the highest address. 3F F0 00 00 00 00 00 00 yields 1.0 on a
		/// little-endian host.
		/// </summary>
		public static double DoubleSwap(byte[] Buf, int Offset)
		{
			Union U = new Union();
			
			U.D = 0.0;

			U.B7 = Buf[Offset + 0];
			U.B6 = Buf[Offset + 1];
			U.B5 = Buf[Offset + 2];
			U.B4 = Buf[Offset + 3];
			U.B3 = Buf[Offset + 4];
			U.B2 = Buf[Offset + 5];
			U.B1 = Buf[Offset + 6];
			U.B0 = Buf[Offset + 7];


			return U.D;
		}

		
		/// <summary>
		/// A MaxLength of -1 means no limit, and the length then comes from strlen.
		/// </summary>
		public static string BytesToString(byte[] Str, int Offset)
		{
			return BytesToString(Str, Offset, -1);
		}
		public static string BytesToString(byte[] Str, int Offset, int MaxLength)
		{
			int Length;

			// The unlimited path relies on strlen, which returns 0 when there is no terminator, so
			// an unterminated buffer decodes as an empty string.
			if(MaxLength == -1)
				Length = strlen(Str, Offset);
			else
			{
				Length = 0;
				// Stops at MaxLength bytes, at the array end or at the first zero byte, whichever
				// comes first: 'A','B',0 at Offset 0 with MaxLength 5 gives length 2.
				while(Length < MaxLength && Offset + Length < Str.Length && Str[Offset + Length] != 0)
					Length++;
			}
		
			// Bytes above 0x7F are not ASCII and decode as '?'.
			return System.Text.Encoding.ASCII.GetString(Str, Offset, Length);
		}

		/// <summary>
		/// The shorter memcpy overloads pass zero for whichever offset they leave out.
		/// </summary>
		public static void memcpy(ref byte[] Dest, byte[] Src, int SrcOffset, Int32 Size)
		{
			memcpy(ref Dest, 0, Src, SrcOffset, Size);
		}

		public static void memcpy(ref byte[] Dest, int DestOffset, byte[] Src, Int32 Size)
		{
			memcpy(ref Dest, DestOffset, Src, 0, Size);
		}

		public static void memcpy(ref byte[] Dest, byte[] Src, Int32 Size)
		{
			memcpy(ref Dest, 0, Src, 0, Size);
		}

		public static void memcpy(ref byte[] Dest, int DestOffset, byte[] Src, int SrcOffset, Int32 Size)
		{
			// Copies byte by byte from the lowest index upward. An index out of range throws after
			// the earlier bytes are already written.
			for(int i = 0; i < Size; i++)
				Dest[DestOffset+i] = Src[SrcOffset + i];
		}

		public static int strlen(byte[] Str, int Offset)
		{
			int	i = 0;

			//Count the number of bytes in the string
			try
			{
				// Counts the bytes before the first zero. Running off the array end throws, and
				// the catch turns that into 0, so 0 means either an empty string or a missing
				// terminator.
				while( Str[Offset + i] != 0 )
				{
					i++;
				}

				return i;
			}
			catch(Exception E)
			{
				return 0;
			}
		}

		public static void strcpy(byte[] Dest, int DestOffset, byte[] Src, int SrcOffset)
		{
			int i = 0;

			//Copy all bytes from the source string to the destination
			try
			{
				// The do-while copies each byte before testing it, so the terminator is copied
				// too: 'H','i',0 fills Dest with 'H','i',0. If either index runs out of range, the
				// catch writes 0 at Dest[DestOffset], which leaves Dest as an empty string.
				do 
				{
					Dest[DestOffset + i] = Src[SrcOffset + i];
				}
				while( Src[SrcOffset + i++] != 0 );	
		
			}
			catch(Exception E)
			{
				//If we run out of bounds on the buffer, terminate the string
				Dest[DestOffset] = 0;
			}
		}

		/// <summary>
		/// Returns the index of the first occurrence of Str2 in Str1, 0 for an empty Str2, and -1
		/// when Str2 is absent or longer than Str1. For "abcabc" and "ca", start 2 matches both
		/// characters and 2 is returned.
		/// </summary>
		public static int strstr(string Str1, string Str2)
		{			
			if(Str2.Length == 0)
				return 0;

			//For each possible distinct string to start with
			for(int i = 0; i <= (Str1.Length - Str2.Length); i++)
			{
				// k walks Str1 from start i while j walks Str2; because i never exceeds
				// Str1.Length - Str2.Length, k stays in range until j reaches Str2.Length.
				int j = 0;
				int k = i;

				//Compare the characters in the source to the search string
				while( Str1[k] == Str2[j] && k < Str1.Length )
				{
					k++;
					j++;
					if(j >= Str2.Length)
						return i;
				}
			}

			//Search string not found!
			return -1;
		}

		public static DateTime ZeroDate()
		{
			DateTime DT = new DateTime(1970, 1, 1);
			// Turns the unspecified-kind start date into the same instant in UTC. The local offset
			// is added here, and ToUniversalTime then treats the value as local and removes the
			// same offset: at UTC+2, midnight becomes 02:00 and then midnight again with UTC kind.
			DT = DT.AddTicks(TimeZone.CurrentTimeZone.GetUtcOffset(DT).Ticks);
			DT = DT.ToUniversalTime();

			return DT;
		}

		public static uint DateTimeToUInt(DateTime T)
		{
			DateTime ZeroDateTime = LLI.ZeroDate();
			// Whole seconds since the ZeroDate instant, with the fraction dropped by the cast, so
			// 90.7 seconds gives 90. A Local or Unspecified T is converted from local time first.
			return (uint)((T.ToUniversalTime() - ZeroDateTime).TotalSeconds);
		}

		/// <summary>
		/// The result has UTC kind because ZeroDate returns UTC: t = 90 gives the zero point plus 1
		/// minute 30 seconds.
		/// </summary>
		public static DateTime UIntToDateTime(uint t)
		{
			DateTime ZeroDateTime = ZeroDate();
			DateTime NewDT = ZeroDateTime.AddSeconds(t);
			return NewDT;
		}
		public static DateTime UIntToLocalDateTime(uint t)
		{
			DateTime ZeroDateTime = ZeroDate();
			DateTime NewDT = ZeroDateTime.AddSeconds(t);

			// Converts to this machine's time zone, so the same t shows different clock times on
			// hosts in different zones.
			NewDT = NewDT.ToLocalTime();

			return NewDT;
		}
		
		/// <summary>
		/// Builds a connection to the default project database. The server, user and password come
		/// from lines two to four of a script file found under the SysxPath registry value. A first
		/// connection to the SysX_Projects catalog looks up the default project's DatabaseName, and
		/// the connection returned, new and not opened, targets that catalog.
		/// </summary>
		public static SqlConnection GetAEM_DB_Static()
		{
			string strInit = "sa";
			string strPassword = "";
			string strServer = "localhost";
			RegistryKey key;
			string strProjectPath;
			string strDBPath;

			try
			{
				key = Registry.LocalMachine;
				key = key.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
				// OpenSubKey returns null when the key is missing; the next call then throws, and
				// the outer catch returns null.
				strProjectPath = key.GetValue("SysxPath").ToString();
				key.Close();

				key = Registry.LocalMachine;
				key = key.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
				strDBPath = key.GetValue("DBPath").ToString();
				key.Close();

				// get connection String from DBSCRIPT.SQL
				strDBPath=strDBPath + @"\";
				// The file is read by position: line one is skipped, and the next three lines must
				// be server, user id and password in that order. A shorter file yields null
				// strings for the missing lines.
				StreamReader DBSrcipt =  new StreamReader(File.OpenRead(strProjectPath + @"\DAL\Database\Scripts\dbscript.sql"));
				DBSrcipt.ReadLine(); //skip the first line
				strServer = DBSrcipt.ReadLine();
				strInit = DBSrcipt.ReadLine();
				strPassword = DBSrcipt.ReadLine();
				DBSrcipt.Close();

				SqlConnection Conn;

				// Fallback catalog, kept when the lookup below fails.
				String strCurrentProject = "SysX";
				Conn = new SqlConnection("Data Source=" + strServer + ";Initial Catalog=SysX_Projects;Pooling = 'true';User Id=" + strInit + ";Password=" + strPassword);

				string selectStr = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
				SqlCommand cSql = new SqlCommand(selectStr);

				cSql.Connection = Conn;
				Conn.Open();
				try
				{
					// With no row where DefaultProject = 1, Read returns false and GetString
					// throws. The empty catch then keeps the fallback. Only the first matching row
					// is used.
					SqlDataReader reader = cSql.ExecuteReader();
					reader.Read();
					strCurrentProject = reader.GetString(0);
				}
				catch(System.Exception e)
				{
					// No projects, use default database
				}

				// The lookup connection is closed before a second connection is built for the
				// chosen catalog.
				Conn.Close();

				Conn = new SqlConnection("Data Source=" 
					+ strServer
					+ ";Initial Catalog=" + strCurrentProject
					+ ";Pooling = 'true';User Id=" + strInit
					+ ";Password=" + strPassword);
				return Conn;
			}
			catch(System.Exception e)
			{
				// Any registry, file or SQL failure ends here, so callers must test the result for
				// null.
				return null;
			}
		}  
	}

	/// <summary>
	/// Each constant has exactly one bit set, and the same bit appears under several names, such as
	/// 0x0002 for CUTAR, ZIN and IN2.
	/// </summary>
	public class LLI3CP
	{
		public const ushort DSTAR  = 0x0004;
		public const ushort CUTAR  = 0x0002;
		public const ushort VUTAR  = 0x0008;
		public const ushort UVTAR  = 0x0800;
		public const ushort OVTAR  = 0x1000;
		public const ushort UFTAR  = 0x2000;
		public const ushort OFTAR  = 0x4000;
		public const ushort RPTAR  = 0x8000;
		public const ushort LTPU  =  0x0001;
		public const ushort ZIN   =  0x0002;
		public const ushort ZOUT  =  0x0004;
		public const ushort PHWT  =  0x0008;
		public const ushort GTAR  =  0x0010;
		public const ushort NZTAR =  0x0020;
		public const ushort LTTAR  = 0x0040;
		public const ushort WDTAR = 	0x0080;
		public const ushort STRESET= 0x0100;
		public const ushort STTRIP = 0x0200;
		public const ushort STITRIP= 0x0400;
		public const ushort BPOSITION= 0x0001;
		public const ushort IN2 = 0x0002 ;
		public const ushort CRESET = 0x0004;
		public const ushort CCLOSE  = 0x0008;
		public const ushort CPHWT  = 0x0010;
		public const ushort CZSI  = 0x0020;
		public const ushort CTRIP  = 0x0040;
		public const ushort TFAIL  = 0x0080;
		public const ushort STMM   = 0x0100;
		public const ushort RTRIP  = 0x0200;
	}
}
