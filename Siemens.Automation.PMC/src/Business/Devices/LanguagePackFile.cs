using System;
using System.Text;
using Siemens.Automation.PMC.Utils;
using log4net;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	/// A class representing an bootloader language pack file.
	/// </summary>
	public class LanguagePackFile : BootloaderFile
	{
		/// <summary>
		/// Counted value is the big-endian word at offsets 1..2 plus one, so a stored 0 means one
		/// string.
		/// </summary>
		private ushort numberOfStrings;
		private byte numberOfLanguages;
		/// <summary>
		/// Sized to NumberOfLanguages, but only up to 9 (V11) or 21 (V22/V31) entries are ever
		/// filled; the rest stay zero.
		/// </summary>
		private byte[] languageIds;
		private byte acceptanceCode;
		private LanguagePackFormatVersionEnum languagePackFormatVersion;

		/// <summary>
		/// Defines the accepetance code.
		/// </summary>
		public byte AcceptanceCode
		{
			get { return acceptanceCode; }
		}

		/// <summary>
		/// Defines the language pack format version.
		/// </summary>
		public LanguagePackFormatVersionEnum LanguagePackFormatVersion
		{
			get { return languagePackFormatVersion; }
		}

		/// <summary>
		/// Defines the number of strings.
		/// </summary>
		public ushort NumberOfStrings
		{
			get { return numberOfStrings; }
		}

		/// <summary>
		/// Defines the number of languages
		/// </summary>
		public byte NumberOfLanguages
		{
			get { return numberOfLanguages; }
		}

		/// <summary>
		/// Validats a language pack file.
		/// </summary>
		/// <param name="checkFilePath">Absoluter path to the file.</param>
		/// <param name="data">Defines the encoded data to check. If as zero length byte[] is deligvered the data will be loaded from the specified path.</param>
		/// <returns>True if valid else false.</returns>
		public override bool Validate(string checkFilePath, byte[] data = null)
		{
			// A supplied buffer is used as is and LoadFile is skipped; only a null data argument
			// makes the file be read from disk.
			if (data != null)
			{
				mData = data;
				filePath = checkFilePath;
			}
			else
			{
				if (!LoadFile(checkFilePath))
				{
					return false;
				}
			}
			
			if (!CheckCrc())
			{
				return false;
			}

			// Stays "unknown" unless one of the format checks succeeds and overwrites it.
			mDeviceCode = "unknown";
			// Short or malformed buffers surface as IndexOutOfRangeException from the checks and
			// are reported as invalid rather than thrown.
			try
			{
				// The first byte selects the header layout: 0x14 is V11, 0x34 is V22 or V31.
				if (mData[0] == 0x14)
				{
					return CheckV11();
				}

				if (mData[0] == 0x34)
				{
					// V22 and V31 share the lead byte 0x34 and differ in where the total length is
					// stored, so V22 is tried first and V31 only if its length check fails.
					if(CheckV22())
					{
						return true;
					}
					
					return CheckV31();
				}
			}
			catch(IndexOutOfRangeException)
			{
				isValid = false;
				return false;
			}
			
			// Reached only for an unrecognised lead byte; the buffer is dropped so no stale data
			// remains.
			mData = null;
			isValid = false;
			return false;
		}

		private bool CheckV11()
		{
			if (mData.Length < 22)
			{
				return false;
			}

			var swapedBytes = new BigEndianByteArray(mData, 1, 2);
			numberOfStrings = (ushort)(1 + BigEndianConverter.ToUInt16(swapedBytes));
			numberOfLanguages = mData[3];
			languageIds = new byte[numberOfLanguages];
			// Language IDs occupy bytes 4..12, so at most 9 are read even if the count is larger.
			for (int i = 0; i < numberOfLanguages && i < 9; i++)
			{
				languageIds[i] = mData[4 + i];
			}

			// The 16-bit big-endian word at offsets 13..14 must equal the whole file length, e.g.
			// 0x1234 for a 4660-byte file.
			if (BigEndianConverter.ToUInt16(new BigEndianByteArray(mData, 13, 2)) != mData.Length)
			{
				return false;
			}

			acceptanceCode = mData[15];
			salesVersion = new PmcVersion(mData, 16);
			mDeviceCode = "PAC3200";
			languagePackFormatVersion = LanguagePackFormatVersionEnum.V11;
			isValid = true;
			return true;
		}

		private bool CheckV22()
		{
			if(mData.Length < 52)
			{
				return false;
			}

			var swapedBytes = new BigEndianByteArray(mData, 1, 2);
			numberOfStrings = (ushort)(1 + BigEndianConverter.ToUInt16(swapedBytes));
			numberOfLanguages = mData[3];
			// The header has room for 9 + 12 = 21 language IDs; a larger count is rejected before
			// the array is sized.
			if(numberOfLanguages > 21)
			{
				return false;
			}

			languageIds = new byte[numberOfLanguages];
			for(var i = 0; i < numberOfLanguages && i < 9; i++)
			{
				languageIds[i] = mData[4 + i];
			}

			if(numberOfLanguages > 9)
			{
				// IDs 10..21 continue at offset 31 (22 + 9), after the device name field at
				// 20..27, so ID index 20 sits at offset 42.
				for(var i = 9; i < numberOfLanguages && i < 21; i++)
				{
					languageIds[i] = mData[22 + i];
				}
			}
			
			if (BigEndianConverter.ToUInt16(new BigEndianByteArray(mData, 13, 2)) != mData.Length)
			{
				return false;
			}

			acceptanceCode = mData[15];
			salesVersion = new PmcVersion(mData, 16);

			// Device name is an 8-byte ASCII field at offsets 20..27, cut at the first NUL; an
			// all-NUL field gives an empty code.
			var deviceString = Encoding.ASCII.GetString(mData, 20, 8);
			var splitDeviceString = deviceString.Split(new char[1]{'\0'}, 2);
			mDeviceCode = splitDeviceString[0];

			languagePackFormatVersion = LanguagePackFormatVersionEnum.V22;
			isValid = true;
			return true;
		}

		private bool CheckV31()
		{
			if(mData.Length < 52)
			{
				return false;
			}

			var swapedBytes = new BigEndianByteArray(mData, 1, 2);
			numberOfStrings = (ushort)(1 + BigEndianConverter.ToUInt16(swapedBytes));
			numberOfLanguages = mData[3];
			if(numberOfLanguages > 21)
			{
				return false;
			}

			languageIds = new byte[numberOfLanguages];
			for(var i = 0; i < numberOfLanguages && i < 9; i++)
			{
				languageIds[i] = mData[4 + i];
			}

			if(numberOfLanguages > 9)
			{
				for(var i = 9; i < numberOfLanguages && i < 21; i++)
				{
					languageIds[i] = mData[22 + i];
				}
			}
			
			// V31 stores the file length as a 32-bit big-endian value at offsets 44..47, allowing
			// files above 65535 bytes.
			if (BigEndianConverter.ToUInt32(new BigEndianByteArray(mData, 44, 4)) != mData.Length)
			{
				return false;
			}

			acceptanceCode = mData[15];
			salesVersion = new PmcVersion(mData, 16);

			string deviceString = Encoding.ASCII.GetString(mData, 20, 8);
			string[] splitDeviceString = deviceString.Split(new char[1] { '\0' }, 2);
			mDeviceCode = splitDeviceString[0];

			languagePackFormatVersion = LanguagePackFormatVersionEnum.V31;
			isValid = true;
			return true;
		}

		/// <summary>
		/// Always passes; Validate's CRC step never rejects a file.
		/// </summary>
		private static bool CheckCrc()
		{
			return true;
		}

		/// <summary>
		/// Defines the language pack version.
		/// </summary>
		public enum LanguagePackFormatVersionEnum
		{
			/// <summary>
			/// A unknnown language pack version.
			/// </summary>
			Unknown,

			/// <summary>
			/// A native PMC language pack version.
			/// </summary>
			V11,

			/// <summary>
			/// A tmp from nexTime converted language pack version.
			/// </summary>
			V22,

			/// <summary>
			/// A separated language pack version.
			/// </summary>
			V31,
		}
	}
}
