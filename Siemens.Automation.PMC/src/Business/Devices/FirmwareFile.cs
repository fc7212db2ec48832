/*
 * Validates a firmware image loaded through the base LoadFile, recognising PAC3x00 and PAC4200
 * layouts and recording the device code and sales version. Validate tries the PAC3x00 check and
 * then the PAC4200 check. The PAC3x00 variants share a whole-buffer CRC and branch on a header
 * byte near the end of the file, while PAC4200 carries a big-endian CRC and keeps its fields at
 * fixed positions from the start. Results go into the inherited isValid, mDeviceCode and
 * salesVersion fields.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
  /// <summary>
  /// This class represents the basic functionality of a PAC device firmware.
  /// </summary>
  public class FirmwareFile : BootloaderFile
  {
    /// <summary>
    /// Negative offsets are added to mData.Length and count back from the end of the file; the
    /// PAC4200 values below are absolute indexes from the start.
    /// </summary>
    private const int PAC3200_FW_V3_ID_OFFSET   = -64;
    private const int PAC3100_FW_V1_ID_OFFSET = -64;

    private const int PAC3x00_FW_SALES_VERSION_OFFSET = -12;
    private const int PAC3x00_FW_HEADER_OFFSET  = -8;

    // <!-- PAC4200 -->
    private const int PAC4200_FW_HEADER_OFFSET  = 4;
    /// <summary>
    /// PAC4200_FW_HEADER_OFFSET serves both as the header byte index and as the number of leading
    /// bytes skipped before the CRC is computed.
    /// </summary>
    private const int PAC4200_FW_SALES_VERSION_OFFSET = 60;
    private const int PAC4200_FW_ID_OFFSET      = 64;

    public override bool Validate( string checkFilePath, byte[] data = null )
    {
      if ( !LoadFile( checkFilePath ) )
      {
        return ( false );
      }
      try
      {
        if ( CheckPAC3x00fw() )
          return ( true );
        if ( CheckPAC4200fw() )
          return ( true );
      }
      catch ( IndexOutOfRangeException )
      {
        this.isValid = false;
        return ( false );
      }
      this.isValid = false;
      return ( false );
    }

    #region CheckPAC3200fw

    private Boolean CheckPAC3x00fw()
    {
      // check CRC
      if ( Crc32.Calculate( mData ) != 0 )
      {
        return ( false );
      }

      mDeviceCode = "unknown";

      // The header byte at Length - 8 selects the variant: 3 or 4 checks the PAC3200 signature, 2
      // accepts PAC3200 with no signature check, 1 checks the PAC3100 signature, and any other
      // value fails. For a 4096-byte file the header is at 4088 and the sales version at 4084.
      if ( mData[mData.Length + PAC3x00_FW_HEADER_OFFSET] == 4 || mData[mData.Length + PAC3x00_FW_HEADER_OFFSET] == 3 )
      {
        return CheckPAC3x00fwV3V4();
      }
      if ( mData[mData.Length + PAC3x00_FW_HEADER_OFFSET] == 2 )
      {
        salesVersion = new PmcVersion( mData, mData.Length + PAC3x00_FW_SALES_VERSION_OFFSET );
        isValid = true;
        this.mDeviceCode = "PAC3200";
        return ( true );
      }
      if ( mData[mData.Length + PAC3x00_FW_HEADER_OFFSET] == 1 )
      {
        return ( CheckPAC3100fwV1() );
      }
      return ( false );
    }

    private Boolean CheckPAC3100fwV1()
    {
      // Three signature bytes starting at Length - 64 must all match.
      Byte[] PAC3200_FW_ID = { 0x31, 0x00, 0x41 };
      for ( int i = 0; i < PAC3200_FW_ID.Length; i++ )
      {
        if ( mData[mData.Length + PAC3100_FW_V1_ID_OFFSET + i] != PAC3200_FW_ID[i] )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
      }

      salesVersion = new PmcVersion( mData, mData.Length + PAC3x00_FW_SALES_VERSION_OFFSET );
      isValid = true;
      this.mDeviceCode = "PAC3100";
      return ( true );
    }

    private Boolean CheckPAC3x00fwV3V4()
    {
      Byte[] PAC3200_FW_ID = { 0x32, 0x00, 0x41 };
      for ( int i = 0; i < PAC3200_FW_ID.Length; i++ )
      {
        if ( mData[mData.Length + PAC3200_FW_V3_ID_OFFSET + i] != PAC3200_FW_ID[i] )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
      }

      salesVersion = new PmcVersion( mData, mData.Length + PAC3x00_FW_SALES_VERSION_OFFSET );
      isValid = true;
      this.mDeviceCode = "PAC3200";
      return ( true );
    }

    #endregion CheckPAC3200fw

    #region CheckPAC4200fw

    /// <summary>
    /// The first four bytes hold the expected CRC in big-endian order, e.g. 00 00 12 34 reads as
    /// 0x1234, and it must equal the CRC over everything from byte 4 onward. The byte at index 4
    /// must then be 3 or 4 before the signature check runs.
    /// </summary>
    private Boolean CheckPAC4200fw()
    {
      // check CRC
      if ( Crc32.Calculate(mData.Skip(PAC4200_FW_HEADER_OFFSET).ToArray()) != BigEndianConverter.ToUInt32( new BigEndianByteArray( mData, 0, 4 ) ) )
      {
        return ( false );
      }

      mDeviceCode = "unknown";

      if( ( mData[PAC4200_FW_HEADER_OFFSET] == 3 || mData[PAC4200_FW_HEADER_OFFSET] == 4 ) && CheckPAC4200fwV3V4() )
        return ( true );

      return ( false );
    }

    private Boolean CheckPAC4200fwV3V4()
    {
      // Four signature bytes at indexes 64 to 67 must match; the sales version is parsed from
      // index 60, just before them.
      Byte[] PAC4200_FW_ID = { 0xAA, 0x55, 0xAA, 0x55 };
      for ( int i = 0; i < PAC4200_FW_ID.Length; i++ )
      {
        if ( mData[PAC4200_FW_ID_OFFSET + i] != PAC4200_FW_ID[i] )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
      }

      salesVersion = new PmcVersion( mData, PAC4200_FW_SALES_VERSION_OFFSET );

      isValid = true;
      this.mDeviceCode = "PAC4200";
      return ( true );
    }

    #endregion CheckPAC4200fw

  }

}
