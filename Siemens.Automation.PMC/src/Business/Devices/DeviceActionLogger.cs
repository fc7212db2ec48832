/*
 * Collects per-property success and failure lines during an upload and writes them to log4net as
 * two sorted blocks. SaveUploadResult records only while the SkipAndLogReadWriteErrors toggle is
 * active and info logging is enabled, and LogUploadResults sorts and emits both lists. Entries
 * accumulate for the lifetime of the instance, since nothing here clears the lists.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices
{
  /// <summary>
  /// Small Logger for Upload and Dowmload operation.
  /// The log-level for Log4Net is info.
  /// </summary>
  public class DeviceActionLogger
  {
    private readonly ILog m_Logger;
    private readonly List< string > m_Failure = new List< string >();
    private readonly List< string > m_Success = new List< string >();

    public DeviceActionLogger( ILog logger )
    {
      this.m_Logger = logger;
    }

    public void SaveUploadResult( bool result, Properties.IDeviceProperty devicePropertyRead )
    {
      if ( Siemens.Automation.PMC.Utils.FeatureToggle.SkipAndLogReadWriteErrors.IsActive && m_Logger.IsInfoEnabled )
      {
        // The register address is written in lowercase hexadecimal, e.g. 4096 becomes 1000.
        string msg = String.Format( "Name {0} - RegAddress {1} - RegCount {2}", 
          devicePropertyRead.Name, devicePropertyRead.RegisterAddress.ToString( "x" ), devicePropertyRead.RegisterCount );
        if ( result )
        {
          m_Success.Add( "Success: " + msg );
        }
        else
        {
          m_Failure.Add( "Failure: " + msg );
        }
      }
    }


    public void LogUploadResults()
    {
      if ( Siemens.Automation.PMC.Utils.FeatureToggle.SkipAndLogReadWriteErrors.IsActive )
      {
        m_Success.Sort();
        m_Failure.Sort();
        
        m_Logger.Info( "=== start ==================" );
        m_Logger.Info( "=== Success ===" );
        m_Success.ForEach( x => m_Logger.Info( x ) );
        m_Logger.Info( "=== Failure ===" );
        m_Failure.ForEach( x => m_Logger.Info( x ) );
        m_Logger.Info( "=== end ==================" );
      }
    }
  }
}
