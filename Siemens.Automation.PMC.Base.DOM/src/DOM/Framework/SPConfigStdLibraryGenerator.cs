using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Serialisation;
using Siemens.Automation.PMC.Base.Util;



namespace Siemens.Automation.PMC.Base.DOM.Framework
{   
    /// <summary>
    /// Creates SPConfig standard library
    /// </summary>
    public class SPConfigStdLibraryGenerator : ISPStdLibraryGenerator
    {
        /// <summary>
        /// Instance of ILog
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Standard Library
        /// </summary>
        private StandardLibrary stdLib;

        /// <summary>
        /// Sirius devices Folder 
        /// </summary>
        private LocalizedFolder devicesFolder;

        /// <summary>
        /// PAC devices Folder 
        /// </summary>        
        private LocalizedFolder moduleDevicesFolder;

        /// <summary>
        /// Measuring devices added to the library are gathered here so the hardware tree can be
        /// built from them after the loop.
        /// </summary>
        List<MeasuringDevice> measuringDevices = new List<MeasuringDevice>();

        List<DeviceModule> deviceModules = new List<DeviceModule>();

        /// <summary>
        /// Instantiates concrete implementations of devices(PAC, Sirius) and 
        /// network modules (PAC RTU Modbus, PAC RTU DNP)
        /// Adds in standard library
        /// Creates HardwareTree
        /// </summary>
        /// <param name="stdLibrary">Standard library taken from library manager</param>
        /// <param name="cultureInfo">Current culture info</param>
        /// <returns>Populated standard library</returns>
        public StandardLibrary Populate(StandardLibrary stdLibrary, CultureInfo cultureInfo)
        {
            //assign passed std library in stdLib to use across in all member methods
            this.stdLib = stdLibrary;
            // The lists are cleared at the start, so calling Populate again does not place earlier
            // devices in the tree a second time.
            this.measuringDevices.Clear();
            this.deviceModules.Clear();

            //Add new folder "PAC" in standard library and assign standard library to the folder
            this.devicesFolder = new LocalizedFolder("SPConfigStdLibraryPACDevicesFolder", "PAC Series");
            
            //Add PAC, sirius devices folder in standard library
            this.stdLib.AddEntity(this.devicesFolder);


            //Add new folder PACModules in standard library            
            this.moduleDevicesFolder = new LocalizedFolder("SPConfigStdLibraryPACModulesFolder", "PAC Modules");
            // Both folders are added to the library before any device, even when no matching
            // driver is found.
            this.stdLib.AddEntity(this.moduleDevicesFolder);



            // only the drivers with these two Sirius GUIDs are added to the library
            Guid siriusNewGuid = new Guid("6E224516-8F74-45d3-A00F-2F6E7B7C0366");
            // Drivers are filtered by DriverGuid; only these two identifiers take part, and every
            // other installed driver is skipped.
            Guid siriusOldGuid = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F384");

            // The driver dictionary is read from the project factory singleton, so the result
            // depends on which drivers are registered there.
            foreach (DriverInfo driverInfo in ProjectFactory.Instance(null).DeviceDriverFactory.DeviceDrivers.Keys)
            {
                if (driverInfo.DriverGuid != siriusNewGuid && driverInfo.DriverGuid != siriusOldGuid)
                {
                    continue;
                }

                // check if the device is a measuring (power) device or a network module device 
                // the name is the same so no need to test the device again
                if (driverInfo.DeviceType == DeviceEntityTypeEnum.MeasuringDevice)
                {
                    // Create concrete implementations of PAC, Sirius devices
                    // The constant objects of driverInfo instatiates this objects

                    MeasuringDevice md = CreateMeasuringDevice(driverInfo);

                    // A device that failed to build has already been logged and is simply left
                    // out.
                    if (md == null)
                    {
                        continue;
                    }

                    //Add PAC, Sirius as measuring devices in standard library
                    this.stdLib.AddEntity(md);

                    //add measuring device to a list for creating the hw tree
                    this.measuringDevices.Add(md);

                }

                // Create concrete implementations of PAC network modules 
                // The constant objects of driverInfo instatiates this objects
                if (driverInfo.DeviceType == DeviceEntityTypeEnum.DeviceModule)
                {               
                    // Device modules are kept unique by DriverInfoGuid, so a second driver entry
                    // with the same info GUID adds nothing.
                    DeviceModule dm = CreateDeviceModule(driverInfo);

                    if (dm != null)
                    {
                        //Do not add if drivers with same guid have already been added. ensure toi search all entries
                        bool alreadyAdded = false;
                        foreach (DeviceModule device in this.deviceModules)
                        {
                            // This is a linear search over the modules already added; it is fine
                            // for the small number of drivers involved.
                            if (dm.DriverInfo.DriverInfoGuid == device.DriverInfo.DriverInfoGuid)
                            {
                                alreadyAdded = true;
                                break;
                            }
                        }

                        if (!alreadyAdded)
                        {
                            //Add pac modules as device modules in standard library
                            this.stdLib.AddEntity(dm);

                            //add device module to a list for creating the hw tree
                            this.deviceModules.Add(dm);
                        }
                    }
                }
            }

            //Create HW tree. Add entities and assign folder structure            
            this.CreateHardwareTree();

            return this.stdLib;
        }

        /// <summary>
        /// Creates hw tree structure
        /// </summary>
        private void CreateHardwareTree()
        {
            try
            {

                //Create a tree structure of Folders
                //HardwareTree Root-PAC-[MeasuringDevices, Networks]
                //and assign to hardware entity tree
                HardwareTree hwTree = this.stdLib.HWTree;
                // Measuring devices go under the devices folder node and modules under the module
                // folder node, each attached to the root of the library's tree.
                BaseNode folder = new BaseNode(this.devicesFolder);

                //Add entities(folders and devices)

                //Create nodes for the measuring devices and assign these to the PAC folder
                // just iterete the PAC devices list and add new entities to the folder
                BaseNode node;
                foreach (MeasuringDevice md in this.measuringDevices)
                {
                    node = new BaseNode(md);
                    folder.Add(node);
                }

                //Add whole folder structure to hw tree            
                hwTree.Root.Add(folder);

                //Create nodes for the device modules and assign these to the PAC module folder
                {
                    BaseNode moduleFolder = new BaseNode(this.moduleDevicesFolder);
                    // just iterete the PAC modules list and add new entities to the folder
                    foreach (DeviceModule module in this.deviceModules)
                    {
                        node = new BaseNode(module);
                        moduleFolder.Add(node);
                    }

                    //Add whole module folder structure to hw tree            
                    hwTree.Root.Add(moduleFolder);
                }
            }
            catch (Exception ex)
            {
                logger.Error("HardwareTree could not be created " + ex.Message);
                // The error is logged and then rethrown, so a failed tree build also makes
                // Populate fail.
                throw;
            }
        }

        /// <summary>
        /// Creates object of a specific Device type
        /// </summary>
        /// <param name="driverInfo">DriverInfo of concrete device type</param>
        /// <returns>Object of type measuring device</returns>
        private MeasuringDevice CreateMeasuringDevice(DriverInfo driverInfo)
        {
            MeasuringDevice measuringDevice = null;

            try
            {

                // The driver's name and description become the device's name and description.
                measuringDevice = new MeasuringDevice(driverInfo.Name, driverInfo.Description, driverInfo);
            }
            catch (Exception ex)
            {
                // Construction errors are logged and turned into null, so one bad driver does not
                // stop the whole library from being built.
                measuringDevice = null;
                logger.Error("MeasuringDevice " + driverInfo + " could not be created " + ex.Message);                
            }

            return measuringDevice;
        }

        /// <summary>
        /// Creates object of a specific Device module type
        /// </summary>
        /// <param name="driverInfo">DriverInfo of concrete device module type</param>
        /// <returns>Object of type device module</returns>
        private DeviceModule CreateDeviceModule(DriverInfo driverInfo)
        {
            DeviceModule module = null;
                      

            try
            {

                //instantiate network module, here only used for pac network module
                //there should be a VxWorks, Modbus and DNP module available
                module = new NetworkDeviceModule(driverInfo.Name, driverInfo.Description, driverInfo);
            }
            catch (Exception ex)
            {
                module = null;
                logger.Error("DeviceModule " + driverInfo + " could not be created " + ex.Message);                
            }
            return module;
        }
    }
}
