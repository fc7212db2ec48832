/*
 * Lets a user pick a test log file from disk and turns it into a device action, in place of data
 * read from a device. CmdDeviceAction reads the file through an open dialog and wraps the bytes in
 * a TestLogFile. It puts that file in a LoadTestDataFromFileDeviceAction set to load everything
 * and hands the action to the caller's initializer. The two flags then report whether the user
 * cancelled or the action was set up.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
	public class DeviceActionRunnerLoadTdLogFromFile : IDeviceActionRunner
	{
	    private bool m_StoppedByUser = false;
        private bool m_Succeeded = false;

        bool IDeviceActionRunner.CmdDeviceAction(Device device, Business.Properties.Command command, Action<DeviceAction> initDeviceAction)
        {
            byte[] rawData = LoadFromFile();
            // A cancelled dialog yields null, which is reported as stopped by the user and not
            // successful.
            if (rawData == null)
            {
                m_StoppedByUser = true;
                m_Succeeded = false;
                return false;
            }

            
            LoadTestDataFromFileDeviceAction dla = new LoadTestDataFromFileDeviceAction(device, "Load TD from file") { LoadedAmount = LoadTestDataToPC.LoadAmount.All, Device = device, TestLogFile = new TestLogFile(rawData) };
            initDeviceAction(dla);

            // Success is set only after initDeviceAction returns, so an exception there leaves
            // both flags as they were.
            m_Succeeded = true;
            return true;
        }

        private byte[] LoadFromFile()
        {
            // CodeBase is a URI, and LocalPath turns it into a file path so the dialog can start
            // in a test data folder below the assembly's directory.
            var uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            var path = Path.GetDirectoryName(uri.LocalPath);
            string filename = "";
            using (var dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = path + "\\Test.Unit\\Business\\_TestData";
                dialog.RestoreDirectory = true;
                dialog.Filter = @"bin files (*.bin)|*.bin|All files (*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                filename = dialog.FileName;
            }

            return TestLogFile.ReadTestFileData(filename);
        }

        bool IDeviceActionRunner.CmdDeviceActionStoppedByUser
        {
            get { return m_StoppedByUser; }
        }

        bool IDeviceActionRunner.CmdDeviceActionSucceed
        {
            get { return m_Succeeded; }
        }
    }
}
