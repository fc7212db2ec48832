/*
 * Loads the test log from the device, then uploads the configuration through a second device
 * object that shares the real device's PC interface and TCP address. After that it merges the log
 * into the real device's test data. The merge visitor is handed m_AddedUndeletedItems to collect
 * the results it adds. Undo deletes those entries, Redo undeletes them, and each also runs the
 * base macro's own undo or redo.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
using static Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandUpload3WALog : CommandMacro
    {
        private readonly ITestDataVisitor m_MergeVisitor;
        private readonly Sentron3WADevice m_Sentron3WADevice;
        private readonly Devices.IDeviceActionRunner m_DeviceActionRunner;
        private List<TestDataResult> m_AddedUndeletedItems = new List<TestDataResult>();
        private readonly Sentron3WADevice m_Sentron3WADeviceCopy;
        private IM0 m_Sentron3WAIm0;

        public CommandUpload3WALog(Devices.IDeviceActionRunner deviceActionRunner, Sentron3WADevice Sentron3WADevice, Sentron3WADevice Sentron3WADeviceCopy, ITestDataVisitor mergeVisitor, ITestDataVisitor reorganizeVisitor, TestType testType) : base(() => Resources.CommandUploadTdLog_Text, CommandType.Normal)
        {
            m_DeviceActionRunner = deviceActionRunner;
            m_Sentron3WADevice = Sentron3WADevice;
            m_MergeVisitor = mergeVisitor;
            m_Sentron3WADeviceCopy = Sentron3WADeviceCopy;
        }

        protected override CommandResult Do()
        {
            LoadTestDataToPC loadTestDataToPc = null;
            UploadConfiguration loadDataFromTestDevice3WA = null;

            // The callback receives the created action; turning ValidateDevice off and keeping the
            // instance lets Do read its TestLogFile after the run.
            m_DeviceActionRunner.CmdDeviceAction(m_Sentron3WADevice, m_Sentron3WADevice.GetParameterSet().DictionaryCommands["LoadTestDataToPC"] as Properties.Command, (x) =>
            {
                x.ValidateDevice = false;
                loadTestDataToPc = (LoadTestDataToPC)x;
            });

            // The copy device talks over the same PC interface, at the same address, as the real device.
            m_Sentron3WADeviceCopy.Handle.Communication.PCInterface = m_Sentron3WADevice.Handle.Communication.PCInterface;
            m_Sentron3WADeviceCopy.Handle.Communication.Tcp.HostAddress = m_Sentron3WADevice.Handle.Communication.Tcp.HostAddress;
            m_Sentron3WADeviceCopy.Handle.Communication.Tcp.Port = m_Sentron3WADevice.Handle.Communication.Tcp.Port;
            // The UploadConfiguration command comes from the real device's parameter set but runs
            // against the copy, with configuration checking turned off.
            m_DeviceActionRunner.CmdDeviceAction(m_Sentron3WADeviceCopy, m_Sentron3WADevice.GetParameterSet().DictionaryCommands["UploadConfiguration"] as Properties.Command, (x) =>
            {
                x.CheckConfiguration = false;
                loadDataFromTestDevice3WA = (UploadConfiguration)x;
            });

            // Both flags are read only after both actions. A user stop is checked first, so it
            // returns Canceled even when the action also failed.
            if(m_DeviceActionRunner.CmdDeviceActionStoppedByUser)
            {
                return CommandResult.Canceled;
            }
            if(!m_DeviceActionRunner.CmdDeviceActionSucceed)
            {
                return CommandResult.Error;
            }

            // A fresh list on each run keeps entries from an earlier merge out of what Undo and
            // Redo act on.
            m_AddedUndeletedItems = new List<TestDataResult>();
            var testLogFile = loadTestDataToPc.TestLogFile;
            m_Sentron3WAIm0 = testLogFile.IM0DataOfSentron3WA;
            m_Sentron3WADevice.TestData.AcceptVisitor(m_MergeVisitor, testLogFile, m_AddedUndeletedItems, m_Sentron3WADeviceCopy);
            return base.Do();
        }

        protected override bool Undo()
        {
            if(!base.Undo()) return false;

            if(m_AddedUndeletedItems.Count > 0)
                m_Sentron3WADevice.TestData.Delete(m_AddedUndeletedItems);

            return true;
        }

        protected override bool Redo()
        {
            m_Sentron3WADevice.TestData.UnDelete(m_AddedUndeletedItems);
            return base.Redo();
        }
    }
}
