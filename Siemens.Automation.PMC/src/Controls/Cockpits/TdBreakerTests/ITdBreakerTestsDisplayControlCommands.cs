using System;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Interface which should be used by TdBreakerTestsDisplayControl.
    /// All methods here are command methods which invokes some execution, from threading or popups.
    /// </summary>
    public interface ITdBreakerTestsDisplayControlCommands
    {
        /// <summary>
        /// Deletes data asynchronously from the underlying td breaker business model.
        /// </summary>
        /// <param name="testDataRoot">test data root of the business model which holds the items to delete</param>
        /// <param name="itemsToDelete">list of items which should be deleted in a new new task</param>
        void CommandDeleteData(TestDataRoot testDataRoot, System.Collections.Generic.List<TestDataResult> itemsToDelete);

        /// <summary>
        /// Executes the log upload for the given td devices in a new task with popup.
        /// </summary>
        /// <param name="tdDevice">td device of which the logs should be uploaded</param>
        /// <param name="mccbDevice">mccb device</param>
        /// <param name="loadAmount">Should be Unset so far loadAmount is deprecated</param>
        void CommandUploadTdLog(TDDevice tdDevice, MCCBDevice mccbDevice, LoadTestDataToPC.LoadAmount loadAmount = LoadTestDataToPC.LoadAmount.Unset);

        /// <summary>
        /// Executes the log upload (from file) for the given td devices in a new task with popup.
        /// </summary>
        /// <param name="tdDevice">td device of which the logs should be uploaded</param>
        /// <param name="mccbDevice">mccb device</param>
        /// <param name="loadAmount">Should be Unset so far loadAmount is deprecated</param>
        void CommandUploadTdLogFromFile(TDDevice tdDevice, MCCBDevice mccbDevice, LoadTestDataToPC.LoadAmount loadAmount = LoadTestDataToPC.LoadAmount.Unset);

        /// <summary>
        /// Executes the creation of a mapped Td breaker in the project model and other wizard related features
        /// </summary>
        /// <param name="project">project which holds the device elements</param>
        /// <param name="element">mapped element</param>
        /// <param name="tdDevice">td device which representates the first device of type Td</param>
        void CommandCreateMappedBreakerTd(Business.Project project, IMCCBCreator element, TDDevice tdDevice);

        /// <summary>
        /// Synchronize the given device's communication relevant attributes with the passed Td device.
        /// </summary>
        /// <param name="device">device which should be synchronized</param>
        /// <param name="deviceLookup">lookup of the device with infos of which the the device should be synchronized</param>
        /// <param name="tdDevice">Td device which holds the communication informations</param>
        void CommandSyncTdBreaker(MCCBDevice device, IDeviceLookup deviceLookup, TDDevice tdDevice);

        /// <summary>
        /// Marks items with the passed name as via Tags.
        /// </summary>
        /// <param name="project">project which holds the items</param>
        /// <param name="itemNames">names of the items which should be marked</param>
        void CommandMarkItems(Business.Project project, params Guid[] itemNames);
    }
}
