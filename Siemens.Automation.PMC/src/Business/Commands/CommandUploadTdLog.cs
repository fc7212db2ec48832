using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Reads the TD test log, merges the test results into the TD device's test data and then
    /// reorganizes it through the child command, so that undo can remove them.
    /// </summary>
    public class CommandUploadTdLog : CommandMacro
    {
        private readonly ITestDataVisitor m_MergeVisitor;
        private readonly TDDevice m_TDDevice;
        private readonly MCCBDevice m_MCCBDevice;
        private readonly LoadTestDataToPC.LoadAmount m_LoadAmount;
        private readonly Devices.IDeviceActionRunner m_DeviceActionRunner;
        private List<TestDataResult> m_AddedUndeletedItems = new List<TestDataResult>();

        public CommandUploadTdLog(Devices.IDeviceActionRunner deviceActionRunner, TDDevice tdDevice, LoadTestDataToPC.LoadAmount loadAmount, MCCBDevice mccbDevice, ITestDataVisitor mergeVisitor, ITestDataVisitor reorganizeVisitor) : base(() => Resources.CommandUploadTdLog_Text, CommandType.Normal)
        {
            m_DeviceActionRunner = deviceActionRunner;
            m_TDDevice = tdDevice;
            m_LoadAmount = loadAmount;
            m_MCCBDevice = mccbDevice;
            m_MergeVisitor = mergeVisitor;
            base.Add(new CommandReorganizeTestDataRoot(reorganizeVisitor, tdDevice.TestData));
        }

        protected override CommandResult Do()
        {
            LoadTestDataToPC loadTestDataToPc = null;

            // The callback presets the amount (Unset lets the action ask the user) and the stored
            // maximum OIDs, and holds on to the action so its test log can be read after the run.
            m_DeviceActionRunner.CmdDeviceAction(m_TDDevice, m_TDDevice.GetParameterSet().DictionaryCommands["LoadTestDataToPC"] as Properties.Command, (x) =>
            {
                loadTestDataToPc = (LoadTestDataToPC)x;
                loadTestDataToPc.LoadedAmount = m_LoadAmount;
                loadTestDataToPc.FromOid = m_TDDevice.TestData.MaxOid;
            });

            // Cancel is checked before failure, so a stop by the user gives Canceled instead of
            // Error.
            if(m_DeviceActionRunner.CmdDeviceActionStoppedByUser)
            {
                return CommandResult.Canceled;
            }
            if(!m_DeviceActionRunner.CmdDeviceActionSucceed)
            {
                return CommandResult.Error;
            }

            // The list is replaced on each run; the merge fills it with the items that Undo
            // deletes and Redo restores. The MCCB device is the breaker the records belong to.
            m_AddedUndeletedItems = new List<TestDataResult>();
            var testLogFile = loadTestDataToPc.TestLogFile;
            m_TDDevice.TestData.AcceptVisitor(m_MergeVisitor, testLogFile, m_AddedUndeletedItems, m_MCCBDevice);
            return base.Do();
        }

        protected override bool Undo()
        {
            // The macro's child commands are undone first; on failure the test data is left alone.
            if(!base.Undo()) return false;

            if(m_AddedUndeletedItems.Count > 0)
                m_TDDevice.TestData.Delete(m_AddedUndeletedItems);

            return true;
        }

        protected override bool Redo()
        {
            m_TDDevice.TestData.UnDelete(m_AddedUndeletedItems);
            return base.Redo();
        }
    }
}
