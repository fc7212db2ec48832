using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Properties;


namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// Interface which should be used by Sentron3WABreakerTestsDisplayControl.
    /// All methods here are command methods which invokes some execution, from threading or popups.
    /// </summary>
    public interface ISentron3WABreakerTestsDisplayControlCommands
    {
        /// <summary>
        /// Deletes data asynchronously from the underlying Sentron3WA business model.
        /// </summary>
        /// <param name="testDataRoot">test data root of the business model which holds the items to delete</param>
        /// <param name="itemsToDelete">list of items which should be deleted in a new new task</param>
        void CommandDeleteData(TestDataRoot testDataRoot, List<TestDataResult> itemsToDelete);

        /// <summary>
        /// Executes the log upload for the given device in a new task with popup.
        /// </summary>
        /// <param name="Sentron3WADevice">Device of which the logs should be uploaded</param>
        /// <param name="Sentron3WADeviceCopy">Copy of the device in which the logs should be uploaded</param>
        /// <param name="testType">Test type which should be perfromed</param>
        /// <param name="isBreakerTripped">Flag which says if the breaker alread has a test result stored in the device</param>
        /// <param name="isBSSAvaiable">Flag which says if the breaker supports BSD status</param>
        void CommandUpload3WALog(Sentron3WADevice Sentron3WADevice, Sentron3WADevice Sentron3WADeviceCopy, TestType testType, bool isBreakerTripped, IProperty isBSSAvaiable);

        /// <summary>
        /// Marks items with the passed name as via Tags.
        /// </summary>
        /// <param name="project">project which holds the items</param>
        /// <param name="itemNames">names of the items which should be marked</param>
        void CommandMarkItems(Business.Project project, params Guid[] itemNames);
    }
}
