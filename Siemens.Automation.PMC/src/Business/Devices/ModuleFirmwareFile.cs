using System;
using System.Text;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	/// Represents a module firmware file for PAC3200.
	/// </summary>
	public class ModuleFirmwareFile : BootloaderFile
	{
		/// <summary>
		/// Offsets are negative and counted back from the end of the file, e.g. for a 1000-byte
		/// file the version starts at 992.
		/// </summary>
		private const int MODULE_SALESVERSION_OFFSET = -8;
		private const int MODULE_HEADER_OFFSET = -12;
		private const int MODULE_TYPE_OFFSET = -16;

		private const string MODULE_DEVICE_4BYTE_DIDO = "4I2O";
		private const string MODULE_DEVICE_4BYTE_PROFINET = "PNIO";

		/// <summary>
		/// Contains the string "MODULE_PROFIBUS" which identifies a PAC3200 PB module firmware file.
		/// </summary>
		public const string MODULE_DEVICE_CODE_PROFIBUS = "MODULE_PROFIBUS";

		/// <summary>
		/// Contains the string "MODULE_DIDO" which identifies a PAC3200 DIDO module firmware file.
		/// </summary>
		public const string MODULE_DEVICE_CODE_DIDO = "MODULE_DIDO";

		/// <summary>
		/// Contains the string "MODULE_PROFINET" which identifies a PAC3200 Profinet module firmware file.
		/// </summary>
		public const string MODULE_DEVICE_CODE_PROFINET = "MODULE_PROFINET";

		/// <summary>
		/// Validats a module firmware file.
		/// </summary>
		/// <param name="checkFilePath">Absoluter path to the file.</param>
		/// <param name="data">Defines the encoded data to check. If as zero length byte[] is deligvered the data will be loaded from the specified path.</param>
		/// <returns>True if valid else false.</returns>
		public override bool Validate(string checkFilePath, byte[] data = null)
		{
			// The data parameter is ignored here; the file is always loaded from checkFilePath.
			if (!LoadFile(checkFilePath))
			{
				return false;
			}

			mDeviceCode = "unknown";

			// A non-zero CRC result means no trailer-based CRC match, so the older fixed-offset
			// layout is tried first; if it fails the trailer header is still inspected.
			if (Crc32.Calculate(mData) != 0)
			{
				if (this.CheckPbV0()) return true;
			}

			try
			{
				// The header byte 12 bytes before the end selects the layout: 0x01 is the old
				// Profibus trailer, 0x00 or 0x02 the typed trailer.
				if (this.mData[this.mData.Length + MODULE_HEADER_OFFSET] == 0x01)
				{
					return this.CheckPbV1();
				}

				if (this.mData[this.mData.Length + MODULE_HEADER_OFFSET] == 0x02 || this.mData[this.mData.Length + MODULE_HEADER_OFFSET] == 0x00)
				{
					return this.CheckPbV2();
				}
			}
			catch (IndexOutOfRangeException)
			{
				isValid = false;
				return false;
			}
			catch (ArgumentOutOfRangeException)
			{
				isValid = false;
				return false;
			}

			// If we reached this point, the module file is compatible with no known device family.
			return false;
		}

		private bool CheckPbV0()
		{
			// Obsolete module type containing the complete firmware binary with the version at a fixed offset.
			if (this.mData.Length > 36971)
			{
				// Requires the file to extend past offset 36971 so both the V200 and V101 offsets
				// below are inside the buffer.
				var version = new PmcVersion(this.mData, 36971);
				if ((version.SalesVersionShortString == "V200") &&
					 (Encoding.ASCII.GetString(this.mData, 36951, 18) == "7KM9300-0AB00-0AA0"))
				{
					this.salesVersion = version;
					this.isValid = true;
					this.mDeviceCode = MODULE_DEVICE_CODE_PROFIBUS;
					return true;
				}

				// same test for V101 at its own offsets
				version = new PmcVersion(this.mData, 33267);
				if ((version.SalesVersionShortString == "V101") &&
					 (Encoding.ASCII.GetString(this.mData, 33247, 18) == "7KM9300-0AB00-0AA0"))
				{
					salesVersion = version;
					isValid = true;
					mDeviceCode = MODULE_DEVICE_CODE_PROFIBUS;
					return true;
				}
			}

			return false;
		}

		private bool CheckPbV1()
		{
			// Version is read 8 bytes from the end; a file shorter than 8 bytes throws, caught in
			// Validate.
			var newSalesVersionOffset = this.mData.Length + MODULE_SALESVERSION_OFFSET;
			this.salesVersion = new PmcVersion(this.mData, newSalesVersionOffset);

			this.isValid = true;
			this.mDeviceCode = MODULE_DEVICE_CODE_PROFIBUS;
			return true;
		}

		private bool CheckPbV2()
		{
			var newSalesVersionOffset = this.mData.Length + MODULE_SALESVERSION_OFFSET;
			this.salesVersion = new PmcVersion(this.mData, newSalesVersionOffset);

			// isValid is set before the type check, so an unknown 4-byte type tag returns false
			// while the file still counts as valid.
			this.isValid = true;
			// The 4-byte ASCII type tag sits 16 bytes before the end of the file.
			if (Encoding.ASCII.GetString(this.mData, this.mData.Length + MODULE_TYPE_OFFSET, 4) == MODULE_DEVICE_4BYTE_DIDO)
			{
				this.mDeviceCode = MODULE_DEVICE_CODE_DIDO;
				return true;
			}

			if	(Encoding.ASCII.GetString(this.mData, this.mData.Length + MODULE_TYPE_OFFSET, 4) == MODULE_DEVICE_4BYTE_PROFINET)
			{
				this.mDeviceCode = MODULE_DEVICE_CODE_PROFINET;
				return true;
			}

			return false;
		}
	}
}
