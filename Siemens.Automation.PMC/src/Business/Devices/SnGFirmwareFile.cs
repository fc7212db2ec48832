/*
 * Loads SnG firmware images from a file path or a stream, reads their 48-byte header and keeps
 * only the payload in mData. The path-based Validate and the one-argument Load run
 * ParseFileAndCheckValidity, which needs a zero CRC result, takes the first device code for the
 * header's device byte and drops both the header and the trailing four CRC bytes. The
 * three-argument Load instead runs ParseFileAndCheckValidityFor3WA, which skips the CRC check,
 * requires the requested device name among the codes, drops only the header and prefixes a role
 * byte chosen from the module name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
  /// <summary>
  /// This class represents a 3WA/3VA SnG firmware
  /// </summary>
  public class SnGFirmwareFile : FirmwareFile
  {
    #region Consts
    /// <summary>
    /// Bytes 2 and 3 carry the stream and device ids, 4 to 7 the payload size and 8 to 47 the
    /// developer version text, inside the 48-byte header.
    /// </summary>
    private const int FW_V1_HEADER_LENGTH = 48;
    private const int FW_V1_CRC_LENGTH = 4;
    private const int METADATA_SIZE_IN_BYTES = 48;
    #endregion

    #region Properties
    public SystemFileFileId FileId { get; private set; }

    public UInt32 PayloadSize { get; private set; }

    public String DeveloperVersion { get; private set; }

    /// <summary>
    /// Returns the part before the first '-', e.g. V1.2-beta gives V1.2; null, blank or dash-free
    /// values are returned unchanged.
    /// </summary>
    public string DeveloperVersionShortString
    {
      get
      {
        if ( string.IsNullOrWhiteSpace( DeveloperVersion ) || !DeveloperVersion.Contains('-') )
          return DeveloperVersion;

        return DeveloperVersion.Split( '-' )[0];
      }
    }

    #endregion

    #region Constructors

    public SnGFirmwareFile() : base() { }

    #endregion

    #region Overrides

    public override bool Validate( string checkFilePath, byte[] data = null )
    {
      if ( LoadFile( checkFilePath ) )
      {
        try
        {
          if ( ParseFileAndCheckValidity() )
            return ( true );
        }
        catch( IndexOutOfRangeException )
        {
          this.isValid = false;
        }
        return ( false );
      }
      return ( false );
    }

    protected Boolean ParseFileAndCheckValidity()
    {
      // check CRC
      if (Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils.Crc32.Calculate(uint.MaxValue, mData) != 0)
      {
        return (false);
      }
      FileId = new SystemFileFileId( new SystemFileDeviceId( mData[3] ), new SystemFileStreamId( mData[2] ) );
      // ToCode must yield at least one code, as First throws on an empty sequence; an empty first
      // code rejects the file.
      mDeviceCode = FileId.DeviceId.ToCode().First();
      if (mDeviceCode == "")
      {
        return false;
      }

      // BitConverter reads bytes 4 to 7 in the platform's byte order.
      PayloadSize = BitConverter.ToUInt32( mData, 4 );
      DeveloperVersion = new String( Encoding.ASCII.GetChars( mData, 8, 40 ) ).Trim();

      // cut off header and crc, as we can use the built in CRC checksum generator
      Byte[] strippedData = new Byte[mData.Length - FW_V1_CRC_LENGTH - FW_V1_HEADER_LENGTH];
      // For a 1000-byte file strippedData has 948 bytes copied from indexes 48 to 995, dropping
      // the four bytes at 996 to 999.
      Array.Copy( mData, FW_V1_HEADER_LENGTH, strippedData, 0, strippedData.Length );
      mData = strippedData;
      isValid = true;
      return ( true );
    }

    private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Reads the whole stream into mData, then validates it for the named 3WA device and module; an
    /// exception while reading or a short read is logged and returns false.
    /// </summary>
    public bool Load( Stream fileStream, string deviceName, string comIom3WAModuleName )
    {
      try
      {
        mData = new byte[ fileStream.Length ];
        // Reading continues until the stream ends; fewer bytes than the stream length is treated as
        // a failure. Streams longer than Int32 cannot be read.
        Int32 total = 0, read;
        while ( total < (Int32)fileStream.Length && ( read = fileStream.Read( mData, total, (Int32)fileStream.Length - total ) ) > 0 )
          total += read;
        if ( total < (Int32)fileStream.Length )
        {
          s_Logger.Error( "Load: Not enough byte loaded" );
          return ( false );
        }
      }
      catch ( Exception )
      {
        s_Logger.Error( "Load: Error occured during loading the file stream." );
        return ( false );
      }
      try
      {
        if ( !ParseFileAndCheckValidityFor3WA( deviceName, comIom3WAModuleName ) )
        {
          s_Logger.Error( "Load: Parse and Check failed." );
          return ( false );
        }
      }
      catch ( IndexOutOfRangeException )
      {
        s_Logger.Error( "Load: IndexOutOfRangeException" );
        this.isValid = false;
      }
      return ( true );
    }


    #region ParseFileAndCheckValidityFor3WA

    protected Boolean ParseFileAndCheckValidityFor3WA(string deviceName, string comIomModuleName)
    {
      FileId = new SystemFileFileId( new SystemFileDeviceId( mData[3] ), new SystemFileStreamId( mData[2] ) );
      // FirstOrDefault yields null when deviceName is not among the codes, and the next check
      // rejects it.
      mDeviceCode = FileId.DeviceId.ToCode().FirstOrDefault(x => x.Equals(deviceName));
      if (string.IsNullOrEmpty(mDeviceCode))
      {
        return false;
      }

      PayloadSize = BitConverter.ToUInt32( mData, 4 );
      DeveloperVersion = new String( Encoding.ASCII.GetChars( mData, 8, 40 ) ).Trim();

      // Has to run after FileId, PayloadSize and DeveloperVersion are read, because it discards
      // the header bytes they come from.
      RemoveMetadataForSecureFileContainer();

      // we add an extra byte containing information in which component the file is used
      Byte[] strippedData = new Byte[mData.Length + 1];
      // we add an extra byte containing information in which component the file is used
      strippedData[0] = SetRole( comIomModuleName );

      // A 1000-byte file shrinks to 952 bytes and then grows to 953 with the role byte at index 0;
      // the trailing four bytes are kept on this path.
      Array.Copy( mData, 0, strippedData, 1, mData.Length );
      mData = strippedData;
      isValid = true;
      return ( true );
    }


    /// <summary>
    /// Maps the module name to a role index; COM190 role B and IOM23_1 share 1, and unknown or null
    /// names fall back to 0 like role A.
    /// </summary>
    private byte SetRole( string comIomModuleName )
    {
      switch ( comIomModuleName )
      {
        case ("3WA_COM190RoleA"):
        case ("3WA_IOM23_0"):
          return 0;
        case ("3WA_COM190RoleB"):
        case ("3WA_IOM23_1"):
          return 1;
        case ("3WA_IOM23_2"):
          return 2;
        case ("3WA_IOM23_3"):
          return 3;
        case ("3WA_IOM23_4"):
          return 4;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Drops the first 48 bytes and lowers PayloadSize by the same amount; each call strips another
    /// 48 bytes, so it runs once per loaded buffer.
    /// </summary>
    public void RemoveMetadataForSecureFileContainer()
    {
      PayloadSize -= FW_V1_HEADER_LENGTH;
      byte[] strippedData = mData.Skip( FW_V1_HEADER_LENGTH ).ToArray();
      mData = strippedData;
    }
    #endregion ParseFileAndCheckValidityFor3WA

    /// <summary>
    /// Reads the stream the same way as the three-argument Load, then applies the CRC-checked
    /// ParseFileAndCheckValidity that Validate uses.
    /// </summary>
    public bool Load( Stream fileStream )
    {
      try
      {
        mData = new byte[fileStream.Length];
        Int32 total = 0, read;
        while ( total < (Int32)fileStream.Length && ( read = fileStream.Read( mData, total, (Int32)fileStream.Length - total ) ) > 0 )
          total += read;
        if ( total < (Int32)fileStream.Length )
        {
          s_Logger.Error( "Load: Not enough byte loaded" );
          return ( false );
        }
      }
      catch ( Exception )
      {
        s_Logger.Error( "Load: Error occured during loading the file stream." );
        return ( false );
      }
      try
      {
        if ( !ParseFileAndCheckValidity() )
        {
          s_Logger.Error( "Load: Parse and Check failed." );
          return ( false );
        }
      }
      catch ( IndexOutOfRangeException )
      {
        s_Logger.Error( "Load: IndexOutOfRangeException"); 
        this.isValid = false;
      }
      return ( true );
    }

    #endregion

  }
}
