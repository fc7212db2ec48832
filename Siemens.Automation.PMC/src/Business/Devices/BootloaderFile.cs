/*
 * Reads a bootloader image from disk and accepts it only if it passes a CRC check and carries a
 * device ID signature at a known position, recording the device code and sales version found
 * there. Validate loads the bytes through LoadFile, then tries the PAC3200, PAC4200 and PAC3100
 * checks in that order, and the first check that succeeds sets isValid, mDeviceCode and
 * salesVersion. The Data, Length and SalesVersion properties hide the loaded content while isValid
 * is false. FirmwareFile and its subclass reuse LoadFile and the protected fields with their own
 * Validate.
 */
using System;
using System.IO;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
  #region Bootloader file
  public class BootloaderFile
  {
    /// <summary>
    /// PAC3x00 bootloader offsets are absolute indexes from the start of the file, so a file needs
    /// at least 1067 bytes for the three ID bytes at 1064 to 1066 to be read.
    /// </summary>
    private const int PAC3x00_BL_SALES_VERSION_OFFSET = 1052;
    private const int PAC3x00_BL_ID_OFFSET            = 1064;

    #region Consts
    /// <summary>
    /// PAC4200 offsets are negative and are added to mData.Length, so they count back from the end
    /// of the file; for a 2000-byte file the ID starts at index 1952, the sales version at 1976 and
    /// the header byte sits at 1992.
    /// </summary>
    private const int PAC4200_BL_ID_OFFSET        = -48;
    private const int PAC4200_BL_SALES_VERSION_OFFSET = -24;

    private const int PAC4200_BL_HEADER_OFFSET = -8;
    #endregion
    //-------------------------------------------------------
    // protected members
    //-------------------------------------------------------
    #region protected members
    protected bool      isValid        = false;
    /// <summary>
    /// Set only by a successful LoadFile and kept when a later validation fails.
    /// </summary>
    protected string    filePath       = null;
    /// <summary>
    /// Holds the raw file bytes after LoadFile; derived classes may replace it with a trimmed copy.
    /// </summary>
    protected byte[]    mData          = null;
    /// <summary>
    /// Starts as "invalid", becomes "unknown" once a CRC check passes, "invalid" again on an ID
    /// mismatch and a device name on success; each check overwrites what an earlier failed check
    /// left.
    /// </summary>
    protected string    mDeviceCode;
    protected PmcVersion salesVersion;
    #endregion
    //-------------------------------------------------------
    // Properties
    //-------------------------------------------------------
    #region public Properties

    public string FilePath
    {
      get { return filePath; }
    }

    public bool IsValid
    {
      get { return isValid; }
    }

    public byte[] Data
    {
      // Returns null while isValid is false, and Length returns -1 in the same case.
      get { return ( isValid ) ? mData : null; }
    }

    public int Length
    {
      get { return ( isValid ) ? mData.Length : -1; }
    }

    public string MDeviceCode
    {
      get { return mDeviceCode; }
    }

    public PmcVersion SalesVersion
    {
      get { return ( isValid ) ? salesVersion : PmcVersion.Invalid; }
    }

    public BootloaderFile()
    {
      this.mDeviceCode = "invalid";
    }
    #endregion
    //-------------------------------------------------------
    // Public Methods
    //-------------------------------------------------------
    #region public methods

    /// <summary>
    /// Checks file for validity and caches the data into memory if file was valid.
    /// </summary>
    public virtual Boolean Validate( String checkFilePath, Byte[] data = null )
    {
      // loop through known device types
      if ( !LoadFile( checkFilePath ) )
      {
        return ( false );
      }
      // An IndexOutOfRangeException from any check, such as a file shorter than an offset needs,
      // ends validation at once with false, and the remaining checks are not tried.
      try
      {
        // Each check recomputes the CRC over the whole buffer before it reads any ID bytes.
        if ( CheckPAC3200bl() ) 
          return (true);
        if (CheckPAC4200bl() ) 
          return (true);
        if (CheckPAC3100bl()) 
          return (true);
      }
      catch( IndexOutOfRangeException )
      {
        this.isValid = false;
        return ( false );
      }
      // No check matched, so the cached bytes are dropped and Data stays null.
      mData = null;
      isValid    = false;
      return ( false );
    }

    /// <summary>
    /// Returns false when the path does not exist or reading throws; on success mData and filePath
    /// hold the new file, while isValid keeps its previous value until a check sets or clears it.
    /// </summary>
    protected bool LoadFile( string loadFilePath )
    {
      if ( !File.Exists( loadFilePath ) )
      {
        return ( false );
      }
      try
      {
        mData = File.ReadAllBytes( loadFilePath );
        filePath = loadFilePath;
      }
      catch ( Exception )
      {
        return ( false );
      }
      return ( true );
    }

    #endregion
    //-------------------------------------------------------
    // Private Methods
    //------------------=-------------------------------------
    #region private methods

    #region CheckPAC3100bl

    private Boolean CheckPAC3100bl()
    {
      // check CRC
      if ( Crc32.Calculate( mData ) != 0 )
      {
        return ( false );
      }

      mDeviceCode = "unknown";

      // The three bytes at 1064 to 1066 must equal this signature; the first mismatch marks the
      // code invalid and returns before the sales version is read.
      Byte[] BL_PAC3x00_ID = { 0x31, 0x00, 0x42 };
      for ( int i = 0; i < BL_PAC3x00_ID.Length; i++ )
      {
        if ( mData[PAC3x00_BL_ID_OFFSET + i] != BL_PAC3x00_ID[i] )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
      }

      // PmcVersion parses the sales version from offset 1052, and only after both the CRC and the
      // ID matched.
      salesVersion = new PmcVersion( mData, PAC3x00_BL_SALES_VERSION_OFFSET );
      isValid = true;
      this.mDeviceCode = "PAC3100";
      return ( true );
    }

    #endregion CheckPAC3100bl

    #region CheckPAC3200bl

    /// <summary>
    /// Same layout and steps as CheckPAC3100bl; only the first signature byte and the reported
    /// device code differ.
    /// </summary>
    private Boolean CheckPAC3200bl()
    {
      // check CRC
      if ( Crc32.Calculate( mData ) != 0 )
      {
        return ( false );
      }

      mDeviceCode = "unknown";

      Byte[] BL_PAC3x00_ID = { 0x32, 0x00, 0x42 };
      for ( int i = 0; i < BL_PAC3x00_ID.Length; i++ )
      {
        if ( mData[PAC3x00_BL_ID_OFFSET + i] != BL_PAC3x00_ID[i] )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
      }

      salesVersion = new PmcVersion( mData, PAC3x00_BL_SALES_VERSION_OFFSET );
      isValid = true;
      this.mDeviceCode = "PAC3200";
      return ( true );
    }

    #endregion CheckPAC3200bl

    #region CheckPAC4200bl

    /// <summary>
    /// After the CRC, the header byte at Length - 8 must be 1, then four signature bytes starting
    /// at Length - 48 must match, and the sales version is read from Length - 24.
    /// </summary>
    private Boolean CheckPAC4200bl()
    {
      // check CRC
      if ( Crc32.Calculate( mData ) != 0 )
      {
        return ( false );
      }

      mDeviceCode = "unknown";

      if ( mData[mData.Length + PAC4200_BL_HEADER_OFFSET] != 1 )
      {
        return ( false );
      }


      Byte[] BL_PAC42xx_ID = { 0xAA, 0x55, 0xAA, 0x55 };
      // The index moves forward one byte per signature byte, covering Length - 48 to Length - 45.
      int loadedPAC42xx = mData.Length + PAC4200_BL_ID_OFFSET;
      foreach ( Byte id in BL_PAC42xx_ID )
      {
        if ( mData[loadedPAC42xx] != id )
        {
          mDeviceCode = "invalid";
          return ( false );
        }
        loadedPAC42xx++;
      }

      int loadedSalesVersion = mData.Length + PAC4200_BL_SALES_VERSION_OFFSET;
      salesVersion = new PmcVersion( mData, loadedSalesVersion );
      isValid = true;
      this.mDeviceCode = "PAC4200";
      return ( true );
    }

    #endregion CheckPAC4200bl
    #endregion private methods
  }

  #endregion
}
