/*
 * Holds one device scan outcome: a scanner, driver info, a connection and optional device
 * communication parameters. Constructors set every field and properties only read them. The same
 * object serves both the pure and regular IScanResult interfaces.
 */
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
  public class ScanResult : Siemens.Automation.PMC.Base.InterfacesPure.IScanResult, Siemens.Automation.PMC.Base.Interfaces.IScanResult
  {
    private DeviceScanner deviceScanner = null;
    private DriverInfo driverInfo = null;
    private Connection.Connection connectionInfo = null;
    private DeviceCommunicationParameters devcommInfo = null;

    /// <summary>
    /// Private, so a result can only be built from a scanner, driver info and connection.
    /// </summary>
    private ScanResult() { }

    /// <summary>
    /// This overload leaves the communication parameters null.
    /// </summary>
    public ScanResult(DeviceScanner scanner, DriverInfo di, Connection.Connection connectionInfo)
    {
      this.deviceScanner = scanner;
      this.driverInfo = di;
      this.connectionInfo = connectionInfo;
    }

    public ScanResult(DeviceScanner scanner, DriverInfo di, Connection.Connection connectionInfo, DeviceCommunicationParameters devcommInfo)
    {
      this.deviceScanner = scanner;
      this.driverInfo = di;
      this.connectionInfo = connectionInfo;
      this.devcommInfo = devcommInfo;
    }

    public DeviceScanner DeviceScanner
    {
      get
      {
        return this.deviceScanner;
      }
    }

    public DriverInfo DriverInfo
    {
      get
      {
        return this.driverInfo;
      }
    }

    public Connection.Connection ConnectionInfo
    {
      get
      {
        return this.connectionInfo;
      }
    }

    /// <summary>
    /// Null when the three-argument constructor was used, so callers must check before use.
    /// </summary>
    public DeviceCommunicationParameters DevCommInfo
    {
      get
      {
        return this.devcommInfo;
      }
    }
  }
}
