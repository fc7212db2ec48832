/*
 * Fills a given StandardLibrary with default template entities and arranges them into the medium,
 * EDT, hardware, tariff, task and cost center trees. Populate first creates the shared entities
 * (folders, medium, units, measuring points, cost center), taking display names from ResourceText
 * for the given culture. It then walks the keys of the device driver factory and turns each PLC,
 * measuring-device or switch driver into a device entity. These entities and the device lists are
 * held in instance fields, and the private tree builders read them, so the builders only work
 * after that first phase of the same Populate call. Device failures are logged and skipped, while
 * tree failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;

using log4net;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportE;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    public class SPControlStdLibraryGenerator : ISPStdLibraryGenerator
    {
        /// <summary>
        /// One log4net logger, keyed by this class's type, is shared by all instances and used by
        /// every catch block below.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ISPStdLibraryGenerator
        #region Properties
        #endregion
        #region Methods
        /// <summary>
        /// Returns the same StandardLibrary it was given, after adding entities to it and filling
        /// its trees; nothing is copied.
        /// </summary>
        public StandardLibrary Populate(StandardLibrary stdLibrary, System.Globalization.CultureInfo cultureInfo)
        {
            // Stored in a field because the tree builders take no library parameter and read
            // stdLib instead.
            this.stdLib = stdLibrary;
            // The device lists persist across calls on one instance, so clearing them keeps a
            // second Populate from putting the previous run's devices into the new trees.
            measuringDevices.Clear();
            plcDevices.Clear();
            switchingDevices.Clear();

            // Create standard entities translated to current language
            plcsFolder = new LocalizedFolder("StandardLibraryPLCFolder", "Programmable Logic Controllers");
            // Each entity is registered with AddEntity before any tree refers to it; the trees
            // later wrap these same objects in BaseNodes.
            stdLib.AddEntity(plcsFolder);
            generalDevicesFolder = new LocalizedFolder("StandardLibraryGeneralDeviceFolder", "General Devices");
            stdLib.AddEntity(generalDevicesFolder);
            protectionDevicesFolder = new LocalizedFolder("StandardLibrarySwitchingProtectionDeviceFolder", "Switching/Protection Devices");
            stdLib.AddEntity(protectionDevicesFolder);

            // One ResourceText variable is reused for each entity, and GetText with the caller's
            // culture supplies the localized display name.
            ResourceText text = new ResourceText("StandardLibraryMedium");
            medium = new Medium(text.GetText(cultureInfo), "Electricity", MediumTypeEnum.Electricity, 0);
            stdLib.AddEntity(medium);
            text = new ResourceText("StandardLibraryWorkUnit");
            workUnit = new WorkUnit(text.GetText(cultureInfo), "workingUnit", StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "", null, 1.0);
            stdLib.AddEntity(workUnit);
            text = new ResourceText("StandardLibraryMeasuringPoint");
            measuringPoint = new MeasuringPoint(text.GetText(cultureInfo), "MeasuringPoint", AcquisitionPriorityEnum.periodic, SubstituteValueTypeEnum.SubstitueValue, 0);
            stdLib.AddEntity(measuringPoint);
            text = new ResourceText("StandardLibraryVirtualMeasuringPoint");
            virtualMeasuringPoint = new VirtualMeasuringPoint(text.GetText(cultureInfo), "ManualMeasuringPoint");
            stdLib.AddEntity(virtualMeasuringPoint);
            text = new ResourceText("StandardLibraryManualMeasuringPoint");
            manualMeasuringPoint = new ManualMeasuringPoint(text.GetText(cultureInfo), "ManualMeasuringPoint");
            stdLib.AddEntity(manualMeasuringPoint);
            text = new ResourceText("StandardLibraryFolder");
            folder = new Folder(text.GetText(cultureInfo), "Folder");
            stdLib.AddEntity(folder);
            text = new ResourceText("StandardLibraryCapacityUnit");
            capacityUnit = new CapacityUnit(text.GetText(cultureInfo), "capacityUnit", StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "", null, 1.0);
            stdLib.AddEntity(capacityUnit);
            text = new ResourceText("StandardLibraryFormulaMeasuringPoint");
            costCenterFormulaMeasuringPoint = new CostCenterFormulaMeasuringPoint(text.GetText(cultureInfo), "formulaMeasuringPoint");
            stdLib.AddEntity(costCenterFormulaMeasuringPoint);

            text = new ResourceText("StandardLibraryCostcenter");
            costcenter = new Costcenter(text.GetText(cultureInfo), "costcenter");
            stdLib.AddEntity(costcenter);

            // Create all Devices that are in the Plugin collection and add them to the standard library
            // check which devices can be instantiated
            #region Driver Plugins consideration
            foreach (DriverInfo driverInfo in ProjectFactory.Instance(null).DeviceDriverFactory.DeviceDrivers.Keys)
            {
                // Only the Plc, IDisMeasuringPointDevice and Switch device types produce entities.
                // SensierEmeter and any other type are ignored, so those drivers never show up in
                // a tree.
                switch (driverInfo.DeviceType)
                {
                    case DeviceEntityTypeEnum.Plc:
                        // The Create helpers return null instead of throwing when construction
                        // fails. The null check means one bad driver is skipped while the loop
                        // goes on with the rest.
                        PLC plcDevice = CreatePlcDevice(driverInfo);
                        if (plcDevice != null)
                        {
                            stdLib.AddEntity(plcDevice);
                            // Devices are added both to the library and to the type's list; the
                            // lists feed CreateEDTTree and CreateHardwareTree.
                            plcDevices.Add(plcDevice);
                        }
                        break;
                    case DeviceEntityTypeEnum.IDisMeasuringPointDevice:
                        MeasuringDevice measuringDevice = CreateMeasuringDevice(driverInfo);
                        if (measuringDevice != null)
                        {
                            stdLib.AddEntity(measuringDevice);
                            measuringDevices.Add(measuringDevice);
                        }
                        break;
                    case DeviceEntityTypeEnum.Switch:
                        SwitchingDevice switchingDevice = CreateSwitchingDevice(driverInfo);
                        if (switchingDevice != null)
                        {
                            stdLib.AddEntity(switchingDevice);
                            switchingDevices.Add(switchingDevice);
                        }
                        break;
                    case DeviceEntityTypeEnum.SensierEmeter:
                        break;
                    default:
                        break;
                }
            }
            #endregion

            // Create all trees and add standard elemnts to them
            CreateMediumTree();
            // The tree builders must run after the driver loop, since the EDT and hardware trees
            // read the device lists. An exception in any builder ends Populate, and the entities
            // added so far stay in stdLib.
            CreateEDTTree();
            CreateHardwareTree();
            CreateTariffTree(cultureInfo);
            CreateTaskTree(cultureInfo);
            CreateCostcenterTree();

            return stdLib;
        }

        #endregion
        #endregion

        #region private Methods

        #region create standard trees

        #region List of all created devices

        /// <summary>
        /// Filled only by Populate's driver loop and read only by the tree builders; each holds the
        /// entities of one device type.
        /// </summary>
        List<SwitchingDevice> switchingDevices = new List<SwitchingDevice>();
        List<PLC> plcDevices = new List<PLC>();
        List<MeasuringDevice> measuringDevices = new List<MeasuringDevice>();
        #endregion
        /// <summary>
        /// Template entities created in Populate and reused by the tree builders. The shared
        /// folder, for example, ends up under the root of all six trees through separate BaseNodes.
        /// </summary>
        WorkUnit workUnit;
        CapacityUnit capacityUnit;
        Medium medium;
        MeasuringPoint measuringPoint;
        VirtualMeasuringPoint virtualMeasuringPoint;
        Folder folder;
        ManualMeasuringPoint manualMeasuringPoint;
        CostCenterFormulaMeasuringPoint costCenterFormulaMeasuringPoint;
        Costcenter costcenter;
        LocalizedFolder plcsFolder;
        LocalizedFolder generalDevicesFolder;
        LocalizedFolder protectionDevicesFolder;
        StandardLibrary stdLib;
        /// <summary>
        /// Root order is folder, the three measuring point kinds, then the general-devices and
        /// protection-devices folders with one child node per measuring or switching device. With
        /// no devices of a kind, the folder node is still added, only empty.
        /// </summary>
        private void CreateEDTTree()
        {
            EDTTree edtTree = stdLib.EDTTree;
            try
            {
                edtTree.Root.Add(new BaseNode(folder));
                edtTree.Root.Add(new BaseNode(measuringPoint));
                edtTree.Root.Add(new BaseNode(virtualMeasuringPoint));
                edtTree.Root.Add(new BaseNode(manualMeasuringPoint));
                // The general-devices folder gets its own BaseNode here and another in
                // CreateHardwareTree, so the two trees share the entity but not the node.
                BaseNode GeneralFolder = new BaseNode(generalDevicesFolder);
                foreach (MeasuringDevice md in measuringDevices)
                {
                    GeneralFolder.Add(new BaseNode(md));  
                }
                edtTree.Root.Add(GeneralFolder);
                BaseNode ProtectionFolder = new BaseNode(protectionDevicesFolder);
                foreach (SwitchingDevice sd in switchingDevices)
                {
                    ProtectionFolder.Add(new BaseNode(sd));
                }
                edtTree.Root.Add(ProtectionFolder);
            }
            catch (Exception e)
            {
                // Logs only the message, then rethrows with throw; so the original stack trace
                // reaches the caller of Populate.
                logger.Error("EDTTree could not be created " + e.Message);
                throw;
            }

        }
        /// <summary>
        /// Like the EDT tree, but with a PLC folder holding one node per created PLC, and without
        /// the virtual and manual measuring points.
        /// </summary>
        private void CreateHardwareTree()
        {
            try
            {
                HardwareTree hwTree = stdLib.HWTree;
                hwTree.Root.Add(new BaseNode(folder));
                hwTree.Root.Add(new BaseNode(measuringPoint));
                BaseNode plcFolder = new BaseNode(plcsFolder);
                foreach (PLC p in plcDevices)
                {
                    plcFolder.Add(new BaseNode(p));
                }
                hwTree.Root.Add(plcFolder);
                BaseNode GeneralFolder = new BaseNode(generalDevicesFolder);
                foreach (MeasuringDevice md in measuringDevices)
                {
                    GeneralFolder.Add(new BaseNode(md));
                }
                hwTree.Root.Add(GeneralFolder);
                BaseNode ProtectionFolder = new BaseNode(protectionDevicesFolder);
                foreach (SwitchingDevice sd in switchingDevices)
                {
                    ProtectionFolder.Add(new BaseNode(sd));
                }
                hwTree.Root.Add(ProtectionFolder);
            }
            catch (Exception e)
            {
                logger.Error("HardwareTree could not be created " + e.Message);
                throw;
            }

        }
        /// <summary>
        /// Unlike the other trees, this one creates its own supplier agreement and tariff on each
        /// call and registers them before they are placed under the root.
        /// </summary>
        private void CreateTariffTree(CultureInfo cultureInfo)
        {
            try
            {
                TariffTree tTree = stdLib.TariffTree;
                ResourceText suppliertext = new ResourceText("StandardLibrarySupplierAgreement");
                ResourceText tariffText = new ResourceText("StandardLibraryTariff");
                // The second constructor argument is an empty string for both the supplier
                // agreement and the tariff.
                SupplierAgreement supplierAgreement = new SupplierAgreement(suppliertext.GetText(cultureInfo), "");
                stdLib.AddEntity(supplierAgreement);
                Tariff t = new Tariff(tariffText.GetText(cultureInfo), "");
                stdLib.AddEntity(t);

                tTree.Root.Add(new BaseNode(folder));
                // Unlike the folder, these two entities are passed to Root.Add as they are.
                tTree.Root.Add(supplierAgreement);
                tTree.Root.Add(t);
            }
            catch (Exception e)
            {
                logger.Error("TariffTree could not be created " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Builds a root with the shared folder, a report folder holding six report task templates
        /// and an export folder holding three data export templates. Each task's display name comes
        /// from its own resource key in the caller's culture.
        /// </summary>
        private void CreateTaskTree(CultureInfo cultureInfo)
        {
            try
            {
                TaskTree taskTree = stdLib.TaskTree;
                taskTree.Root.Add(new BaseNode(folder));
                LocalizedFolder reportFolder = new LocalizedFolder("ReportFolderName", "ReportFolder");
                stdLib.AddEntity(reportFolder);
                BaseNode BNReport = new BaseNode(reportFolder);
                LocalizedFolder exportFolder = new LocalizedFolder("ExportFolderName", "ExportFolder");
                stdLib.AddEntity(exportFolder);
                BaseNode BNExport = new BaseNode(exportFolder);
                // The folder nodes are attached to the root before their children are added; the
                // tasks still appear under them because the root holds the node objects
                // themselves.
                taskTree.Root.Add(BNReport);
                taskTree.Root.Add(BNExport);

                // Every task below follows the same three steps: create it with a localized name,
                // register it with AddEntity, and add a BaseNode for it under the report or export
                // node.
                ResourceText reportResText = new ResourceText("ReportATaskTypeName");
                ReportATask rpt = new ReportATask(reportResText.GetText(cultureInfo), "ReportATask");
                stdLib.AddEntity(rpt);
                BNReport.Add(new BaseNode(rpt));

                reportResText = new ResourceText("ReportBTaskTypeName");
                ReportBTask rptb = new ReportBTask(reportResText.GetText(cultureInfo), "ReportBTask");
                stdLib.AddEntity(rptb);
                BNReport.Add(new BaseNode(rptb));

                reportResText = new ResourceText("ReportCTaskTypeName");
                ReportCTask rptc = new ReportCTask(reportResText.GetText(cultureInfo), "ReportCTask");
                stdLib.AddEntity(rptc);
                BNReport.Add(new BaseNode(rptc));

                reportResText = new ResourceText("ReportCATaskTypeName");
                ReportCATask rptca = new ReportCATask(reportResText.GetText(cultureInfo), "ReportCATask");
                stdLib.AddEntity(rptca);
                BNReport.Add(new BaseNode(rptca));

                reportResText = new ResourceText("ReportDTaskTypeName");
                ReportDTask rptd = new ReportDTask(reportResText.GetText(cultureInfo), "ReportDTask");
                stdLib.AddEntity(rptd);
                BNReport.Add(new BaseNode(rptd));

                reportResText = new ResourceText("ReportETaskTypeName");
                ReportETask re = new ReportETask(reportResText.GetText(cultureInfo), "ReportETask");
                stdLib.AddEntity(re);
                BNReport.Add(new BaseNode(re));

                reportResText = new ResourceText("DataExportATaskTypeName");
                DataExportATask expa = new DataExportATask(reportResText.GetText(cultureInfo), "DataExportATask");
                stdLib.AddEntity(expa);
                BNExport.Add(new BaseNode(expa));

                reportResText = new ResourceText("DataExportCATaskTypeName");
                DataExportCATask expca = new DataExportCATask(reportResText.GetText(cultureInfo), "DataExportCATask");
                stdLib.AddEntity(expca);
                BNExport.Add(new BaseNode(expca));

                reportResText = new ResourceText("DataExportMATaskTypeName");
                DataExportMATask expma = new DataExportMATask(reportResText.GetText(cultureInfo), "DataExportMATask");
                stdLib.AddEntity(expma);
                BNExport.Add(new BaseNode(expma));

            }
            catch (Exception e)
            {
                logger.Error("TaskTree could not be created " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Root order is folder, medium, capacity unit, work unit; all four entities must already
        /// exist from Populate.
        /// </summary>
        private void CreateMediumTree()
        {
            try
            {
                MediumTree mediumTree = stdLib.MediumTree;
                mediumTree.Root.Add(new BaseNode(folder));
                mediumTree.Root.Add(new BaseNode(medium));
                mediumTree.Root.Add(new BaseNode(capacityUnit));
                mediumTree.Root.Add(new BaseNode(workUnit));
            }
            catch (Exception e)
            {
                logger.Error("MediumTree could not be created " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Create a standard costcenter tree
        /// </summary>
        private void CreateCostcenterTree()
        {

            try
            {
                // Uses the cost center and formula measuring point created in Populate, next to
                // the shared folder.
                CostcenterTree costcenterTree = stdLib.CostcenterTree;
                costcenterTree.Root.Add(new BaseNode(folder));
                costcenterTree.Root.Add(new BaseNode(costcenter));
                costcenterTree.Root.Add(new BaseNode(costCenterFormulaMeasuringPoint));
            }
            catch (Exception e)
            {
                logger.Error("CostcenterTree could not be created " + e.Message);
                throw;
            }

        }
        #endregion

        #region Make Devices
        /// <summary>
        /// Returns null on any exception from the constructor, after logging the driver's ToString
        /// and the message; Populate checks for that null.
        /// </summary>
        private SwitchingDevice CreateSwitchingDevice(DriverInfo di)
        {
            SwitchingDevice switchingDevice = null;
            try
            {
                // Name and description come straight from the driver info, and the driver info is
                // passed on to the device.
                switchingDevice = new SwitchingDevice(di.Name, di.Description, di);
            }
            catch (Exception e)
            {
                switchingDevice = null;
                logger.Error("SwitchingDevice " + di.ToString() + " could not be created " + e.Message);
            }
            return switchingDevice;
        }
        /// <summary>
        /// Same pattern as CreateSwitchingDevice, for PLC drivers.
        /// </summary>
        private PLC CreatePlcDevice(DriverInfo di)
        {
            PLC plcDevice = null;
            try
            {
                plcDevice = new PLC(di.Name, di.Description, di);
            }
            catch (Exception e)
            {
                plcDevice = null;
                logger.Error("PLC " + di.ToString() + " could not be created " + e.Message);
            }
            return plcDevice;
        }
        /// <summary>
        /// Same pattern as CreateSwitchingDevice, for drivers of type IDisMeasuringPointDevice.
        /// </summary>
        private MeasuringDevice CreateMeasuringDevice(DriverInfo di)
        {
            MeasuringDevice measuringDevice = null;
            try
            {
                measuringDevice = new MeasuringDevice(di.Name, di.Description, di);
            }
            catch (Exception e)
            {
                measuringDevice = null;
                logger.Error("MeasuringDevice " + di.ToString() + " could not be created " + e.Message);
            }
            return measuringDevice;
        }
        #endregion
        #endregion
    }
}
