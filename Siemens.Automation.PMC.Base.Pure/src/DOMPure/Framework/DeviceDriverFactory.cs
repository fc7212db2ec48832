using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	public class DeviceDriverFactory
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static DeviceDriverFactory _instance = null;
		private static object syncObject = new object();
		private Dictionary<DriverInfo, IDeviceDriver> deviceDriverList = new Dictionary<DriverInfo, IDeviceDriver>();

		private DeviceDriverFactory()
		{
		}

		public static DeviceDriverFactory Instance
		{
			get
			{
				if (null == _instance)
				{
					lock (syncObject)
					{
						if (null == _instance)
						{
							DeviceDriverFactory instance = new DeviceDriverFactory();
							// Init runs inside the lock, so the first caller sees a fully loaded
							// driver list.
							instance.Init();
							_instance = instance;
						}
					}
				}
				return _instance;
			}
		}

		public void Init()
		{
			// Clearing first lets a repeated Init rebuild the list instead of adding duplicate
			// keys.
			deviceDriverList.Clear();

			// Liste im Pfad des Frameworks aufbauen
			string startDir = Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().CodeBase).LocalPath);

			DirectoryInfo currentDir = new DirectoryInfo(startDir);
			// Only DLLs in the directory of the calling assembly are scanned; subfolders are not
			// searched.
			FileInfo[] files = currentDir.GetFiles("*.dll");
			foreach (FileInfo filesDLL in files)
			{
				// skip framework and third-party assemblies which contain no device drivers
				string lowerFileName = filesDLL.Name.ToLower();
				// Known assemblies without device drivers are skipped before loading, which avoids
				// loading them and cuts start-up time; names are compared in lower case.
				if (lowerFileName == "formulamanager.dll")
					continue;
				if (lowerFileName.EndsWith("base.domrepository.dll"))
					continue;
				if (lowerFileName.EndsWith("base.reporting.dll"))
					continue;
				if (lowerFileName.EndsWith("base.communication.dll"))
					continue;
				if (lowerFileName.EndsWith("client.base.dll"))
					continue;
				if (lowerFileName.EndsWith("opcrcw.ae.dll"))
					continue;
				if (lowerFileName.EndsWith("opcrcw.comn.dll"))
					continue;
				if (lowerFileName.EndsWith("opcrcw.da.dll"))
					continue;
				if (lowerFileName.EndsWith("opcrcw.dx.dll"))
					continue;
				if (lowerFileName.EndsWith("opcrcw.hda.dll"))
					continue;
				if (lowerFileName.EndsWith("s7sim.general.dll"))
					continue;
				if (lowerFileName.EndsWith("s7sim.simplegen.dll"))
					continue;
				if (lowerFileName.EndsWith("s7sim.value.dll"))
					continue;
				if (lowerFileName.EndsWith("spcdasimserverdll.dll"))
					continue;
				if (lowerFileName.EndsWith("spcdaserverdll.dll"))
					continue;
				if (lowerFileName.EndsWith("base.serialisation.dll"))
					continue;
				if (lowerFileName.EndsWith(".pluginmanager.dll"))
					continue;
				if (lowerFileName.EndsWith(".test.dll"))
					continue;
				if (lowerFileName.EndsWith("base.datatypes.dll"))
					continue;
				if (lowerFileName.EndsWith("base.math.dll"))
					continue;
				if (lowerFileName.EndsWith("base.dom.dll"))
					continue;
				if (lowerFileName.EndsWith("base.driver.dll"))
					continue;
				if (lowerFileName.EndsWith("base.util.dll"))
					continue;
				if (lowerFileName.StartsWith("siemens.automation.pmc.edi."))
					continue;
				if (lowerFileName.EndsWith("base.controls.dll"))
					continue;
				if (lowerFileName.StartsWith("siemens.automation.pmc.hmi."))
					continue;
				if (lowerFileName.StartsWith("almproxy."))
					continue;
				if (lowerFileName.StartsWith("janus."))
					continue;
				if (lowerFileName.StartsWith("opcnetapi."))
					continue;
				if (lowerFileName.StartsWith("nunit."))
					continue;
				if (lowerFileName.EndsWith("trview20lib.dll"))
					continue;
				if (lowerFileName == "log4net.dll")
					continue;
				if (lowerFileName == "tvl20eng.dll")
					continue;
				if (lowerFileName == "tvl20ger.dll")
					continue;

				// Any failure to load or inspect one file is logged and the scan moves on to the
				// next file.
				try
				{
					logger.Info("Loading: " + filesDLL.FullName);
					Assembly Assembly = Assembly.LoadFrom(filesDLL.FullName);

					if (null != Assembly)
					{
						Type[] types = Assembly.GetTypes();
						foreach (Type type in types)
						{
							// check for nested interface
							Type iDeviceDriver = type.GetInterface("IDeviceDriver");
							// Only types whose IDeviceDriver interface is this exact type are
							// accepted, so an interface of the same name from another assembly
							// does not match.
							if (iDeviceDriver == typeof(IDeviceDriver))
							{
								// Each driver type needs a public parameterless constructor for
								// Activator.CreateInstance.
								IDeviceDriver deviceDriver = Activator.CreateInstance(type) as IDeviceDriver;
								if (null != deviceDriver)
								{
									logger.Info("Device Driver found :" + filesDLL.FullName);
									// iterate over all driver data
									foreach (DriverInfo driverInfo in deviceDriver.DriverInfos)
									{
										// One driver instance is registered under each DriverInfo
										// it reports; a DriverInfo already present throws, which
										// skips the rest of that file.
										deviceDriverList.Add(driverInfo, deviceDriver);
									}
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					logger.Info(e);
					continue;
				}
			}

			if (deviceDriverList.Count == 0)
			{
				logger.Warn("No Device Driver found.");
			}
		}

		public IDeviceDriver this[DriverInfo driverInfo]
		{
			get
			{
				if (null == driverInfo)
				{
					throw new ArgumentNullException("driverInfo");
				}

				// Lookup uses DriverGuid, not DriverInfoGuid, so any DriverInfo of the same driver
				// returns the same instance.
				IDeviceDriver driver = GetDeviceDriverFromDriverGuid(driverInfo.DriverGuid);
				if (null == driver)
				{
					throw new DeviceDriverNotFoundException(driverInfo);
				}

				return driver;
			}
		}

		/// <summary>
		/// Linear search over all keys; returns null when nothing matches.
		/// </summary>
		public DriverInfo GetDriverInfoForDriverInfoGuid(Guid inDriverInfoGuid)
		{
			foreach (DriverInfo driverInfo in this.DeviceDrivers.Keys)
			{
				if (driverInfo.DriverInfoGuid == inDriverInfoGuid)
				{
					return driverInfo;
				}
			}
			return null;
		}

		public IDeviceDriver GetDeviceDriverFromDriverGuid(Guid inDriverGuid)
		{
			foreach (KeyValuePair<DriverInfo, IDeviceDriver> driverMap in this.DeviceDrivers)
			{
				if (driverMap.Key.DriverGuid == inDriverGuid)
				{
					return driverMap.Value;
				}
			}
			return null;
		}

		public IDeviceDriver GetDeviceDriverFromDriverInfoGuid(Guid inDriverInfoGuid)
		{
			foreach (KeyValuePair<DriverInfo, IDeviceDriver> driverMap in this.DeviceDrivers)
			{
				if (driverMap.Key.DriverInfoGuid == inDriverInfoGuid)
				{
					return driverMap.Value;
				}
			}
			return null;
		}

		public ReadOnlyDictionary<DriverInfo, IDeviceDriver> DeviceDrivers
		{
			get
			{
				return ReadOnlyDictionary<DriverInfo, IDeviceDriver>.ReadOnly(this.deviceDriverList);
			}
		}
	}
}
