/*
 * Query and command surface over project objects: tree models, measuring point, device and switch
 * configurations, message categories, device commands and tasks, mostly looked up by int id.
 * Several lookups come in pairs, an HMI view taking an allFields flag beside a full configuration
 * object, e.g. GetMeasuringPointHMIConfig next to GetMeasuringPointConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IObjectAccess
    {
        TreeModel GetTreeModel(TreeTypeEnum treeType);
        ProjectionTree GetProjectionTreeModel(TreeTypeEnum treeType);
        /// <summary>
        /// Returns ids only; each one is passed to GetManualMeasuringPointConfig to load its
        /// configuration.
        /// </summary>
        IList<Int32> GetManualMeasuringPointIDs();
        IMPHmi GetMeasuringPointHMIConfig(int measuringPointID, bool allFields);
        ManualMeasuringPoint GetManualMeasuringPointConfig(int manualMeasuringPointID);
        VirtualMeasuringPoint GetVirtualMeasuringPointConfig(int virtualMeasuringPointID);
        MeasuringPoint GetMeasuringPointConfig(int measuringPointID);
        IHmiDevice GetMeasuringDeviceHMIConfig(int measuringDeviceID, bool allFields);
        MeasuringDevice GetMeasuringDeviceConfig(int measuringDeviceID);
        IHmiSwitchingDevice GetSwitchingDeviceHMIConfig(int switchingDeviceID, bool allFields);     
        SwitchingDevice GetSwitchDeviceConfig(int switchID);
        MessageCategory GetMessageCategory(int categoryID);
        DeviceEntityTypeEnum GetEntityType(int entityId);
        List<int> GetAssociatedMeasuringPointIDsForDevice(int deviceID);
        List<DeviceCommand> GetDeviceCommands(int deviceID, CultureInfo ci);
        /// <summary>
        /// A user name and password are passed with each call, not taken from the interface.
        /// </summary>
        void ExecuteDeviceCommand(int deviceID, int commandID, string user, string password);
        /// <summary>
        /// The parameter name marks the timestamp as UTC, so callers pass a UTC DateTime.
        /// </summary>
        void ExecuteTaskById(int taskId, DateTime utcTimeStamp);
        IDictionary<int, string> GetTasks();
    }
}
