/*
 * Plugs the PAC3200 into the framework's driver model. It announces one measuring device and two
 * modules, Profibus DP and RS485, under a single driver GUID and hands out configuration objects
 * for them. It also turns a PAC3200Config into a SEA device runtime by asking the DevMgr singleton
 * for a port (Modbus TCP when the connection type is tcp) and then seeding registers 175 and 176
 * from the transformer parameters. Scan results become configs carrying the port, unit address and
 * IP address they were found with, and one scanner is created lazily per driver instance.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Driver;
using System.Net;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Util;
using log4net;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Datatypes;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Interfaces.IDeviceRuntime;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public class PAC3200DeviceDriver : DeviceDriver, IDeviceDriver
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared by all three DriverInfo entries; the second GUID in each entry tells the device
        /// and its modules apart.
        /// </summary>
        public static readonly Guid DeviceDriverGuidPAC3200 = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F384");

        private readonly Guid DeviceDriverInfoGuidPAC3200 = new Guid("2F9D4D6B-EAF9-4c67-99D8-D9D08FA05AAD");

        public static readonly Guid DeviceModuleInfoGuidProfibus = new Guid("066E72BC-1B48-46d4-B6A8-2638514F8858");

        /// <summary>
        /// GetNewDeviceModuleConfig compares only against the RS485 GUID; the Profibus GUID is not
        /// checked there.
        /// </summary>
        public static readonly Guid DeviceModuleInfoGuidRS485 = new Guid("3C3579A3-818F-4a8a-B875-66E4F0FF3A32");

        public PAC3200DeviceDriver()
        {
            // The entries are added in order: the device itself, then the Profibus DP module, then
            // the RS485 module.
            driverInfos = new List<DriverInfo>();
            driverInfos.Add(new DriverInfo(DeviceDriverGuidPAC3200, DeviceDriverInfoGuidPAC3200, Properties.Resources.strPAC3200Name, Properties.Resources.strPAC3200Description, Properties.Resources.strPAC3200DeviceManufacturer, Properties.Resources.strPAC3200DriverManufacturer, new Version("0.0.0.1"), null, DeviceEntityTypeEnum.MeasuringDevice));
			driverInfos.Add(new DriverInfo(DeviceDriverGuidPAC3200, DeviceModuleInfoGuidProfibus, Properties.Resources.strProfibusDPModuleName, Properties.Resources.strProfibusDPModuleDescription, 
                Properties.Resources.strPAC3200DeviceManufacturer, Properties.Resources.strPAC3200DriverManufacturer, new Version("0.0.0.1"), null,DeviceEntityTypeEnum.DeviceModule));
            driverInfos.Add(new DriverInfo(DeviceDriverGuidPAC3200, DeviceModuleInfoGuidRS485, Properties.Resources.strRS485ModuleName, Properties.Resources.strRS485ModuleDescription,
               Properties.Resources.strPAC3200DeviceManufacturer, Properties.Resources.strPAC3200DriverManufacturer, new Version("0.0.0.1"), null, DeviceEntityTypeEnum.DeviceModule));
           
            DeviceImage = Properties.Resources.icon_PAC3200;
        }

        public override IDeviceConfig GetNewDeviceConfig(DriverInfo driverInfo)
        {
            // Any DriverInfo, including a module's, yields a new PAC3200Config.
            return GetNewMeasuringDeviceConfig(driverInfo);
        }

        /// <summary>
        /// A device found by the scanner gets the port, unit and address it was found on (the
        /// workbench puts the address the user chose there).
        /// </summary>
        public override IDeviceConfig GetNewDeviceConfig(IScanResult forResult)
        {
            IDeviceConfig config = GetNewDeviceConfig(forResult.DriverInfo);
            // the port and unit it was found on, then the address the user chose
            SEAConnection found = forResult.ConnectionInfo as SEAConnection;
            // Port and unit address are copied only when the scan produced an SEAConnection. The
            // new config's Connection is cast to SEAConnection, which throws InvalidCastException
            // if it is another type.
            if (found != null)
            {
                ((SEAConnection)config.Connection).Port = found.Port;
                ((SEAConnection)config.Connection).UnitAddress = found.UnitAddress;
            }
            // The raw address bytes become an IPAddress (four bytes give IPv4, sixteen IPv6),
            // stored under the ParamIpAddress name.
            if (forResult.DevCommInfo != null && forResult.DevCommInfo.IpAddress != null)
                config.ParameterProvider.SetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString(), new IPAddress(forResult.DevCommInfo.IpAddress));
            return config;
        }

        public override IPLCConfig GetNewPLCConfig(DriverInfo driverInfo)
        {
            // Only measuring device configs are supported; PLC and switching requests throw
            // PMCException.
            throw new PMCException("The device is not a PLC!");
        }

        public override IMeasuringDeviceConfig GetNewMeasuringDeviceConfig(DriverInfo driverInfo)
        {
            return new PAC3200Config();
        }

        public override ISwitchingDeviceConfig GetNewSwitchingDeviceConfig(DriverInfo driverInfo)
        {
            throw new PMCException("The device is not a switching device!");
        }

        public override IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfigModel)
        {
            if (deviceConfigModel == null)
                throw new ArgumentNullException("deviceConfigModel");

            // The null check, the type check and the plc rejection run before the try block, so
            // their exceptions reach the caller unwrapped.
            PAC3200Config PAC3200Config = deviceConfigModel as PAC3200Config;
            if (PAC3200Config == null)
                throw new PMCException("Model is not of PAC3200 configuration model type!");

            //If connection is not supported:
            if (PAC3200Config.Connection.Type == ConnectionTypeEnum.plc)
            {
                throw new NotSupportedException("Not supported \"ConnectionTypeEnum.plc\".");
            }

            SEADeviceRuntime pacDeviceRuntime = null;

            try
            {
                DevMgr dm = DevMgr.GetInstance();

                // Every non-tcp connection type passes zero port and connection types and a null
                // server.
                PortTypes port = 0;
                ConnectionTypes ctype = 0;
                IPAddress server = null;
				if(PAC3200Config.Connection.Type == ConnectionTypeEnum.tcp)
				{
					port = PortTypes.ModbusTCP;
					ctype = ConnectionTypes.TCP;
					server = System.Net.IPAddress.Parse(((SEAConnection)PAC3200Config.Connection).IPServer);
				}
                // The variable named baud carries the connection's Port, and baudrate carries its
                // Baud. Both go to GetConnection in that order.
                ushort baud = ((SEAConnection)PAC3200Config.Connection).Port;
                uint baudrate = ((SEAConnection)PAC3200Config.Connection).Baud;
                
                // Simulation stays on (1) for every DemoMode value other than Off.
                int useSimul = 1;
                if (PAC3200Config.DemoMode == DeviceDemoModeEnum.Off)
                {
                    useSimul = 0;
                }
                int unitAdd = ((SEAConnection)PAC3200Config.Connection).UnitAddress;


                Port p = dm.GetConnection(port, ctype, server, baud, baudrate, useSimul, "Port 1", false);

                PortConfig pc = p.PConfig;

                pacDeviceRuntime = new SEADeviceRuntime(PAC3200Config, DeviceTypes.PAC3200S, p, dm, PAC3200Config.Name, unitAdd);

                IDeviceParameter parameterT = null;

                // If ParamPTTransformer is absent, parameterT stays null and the code takes the
                // same path as for true.
                PAC3200Config.ParameterProvider.TryGetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString(), out parameterT);

                if (parameterT == null || (bool)parameterT.Value)
                {
                    pacDeviceRuntime.D.Regs[175].Setd(Convert.ToDouble(PAC3200Config.ParameterProvider.GetParameter(
                        PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value));
                    pacDeviceRuntime.D.Regs[176].Setd(Convert.ToDouble(PAC3200Config.ParameterProvider.GetParameter(
                        PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value));
                }
                else
                {
                    pacDeviceRuntime.D.Regs[175].Setd(Convert.ToDouble(PAC3200Config.ParameterProvider.GetParameter(
                        PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value));
                    pacDeviceRuntime.D.Regs[176].Setd(Convert.ToDouble(PAC3200Config.ParameterProvider.GetParameter(
                        PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value));
                }


                return pacDeviceRuntime;
            }
            catch (Exception ex)
            {
                string strException = ex.ToString();
                // Every failure inside the try, including from DevMgr or the parameter lookups,
                // becomes an ApplicationException. Its message holds the original exception's full
                // text, but the original is not attached as InnerException.
                throw new ApplicationException("Error creating PAC3200 (SEAbus) device driver runtime.\r\n\t" + strException);
            }
        }


        public override IDeviceModuleConfig GetNewDeviceModuleConfig(DriverInfo forInfo)
        {
            // Any info other than RS485, including the device's own, gets a Profibus module
            // config.
            if (forInfo.DriverInfoGuid == DeviceModuleInfoGuidRS485)
            {
                return new RS485ModuleConfig(forInfo);
            }
            return new ProfibusModuleConfig(forInfo);
        }

        /// <summary>
        /// Created on the first GetScanner call and reused for the life of this driver instance.
        /// </summary>
        PAC3200SScanner pac3200SScanner;

        /// <summary>
        /// Returns the device scanner implementation. This scanner uses the DevMagaer with the SeaBus protocoll to scan
        /// for devices. 
        /// </summary>
        /// <returns></returns>
        public override IDeviceScanner GetScanner()
        {
            logger.Info("Get a PAC3200 SeaBus Scanner");

            if (pac3200SScanner == null)
            {
                logger.Info("Creating a new PAC3200 SeaBus scanner");
                pac3200SScanner = new PAC3200SScanner(this);
            }
          
            return pac3200SScanner;


        }
    }
}
