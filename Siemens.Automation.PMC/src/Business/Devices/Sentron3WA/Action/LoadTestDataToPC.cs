/*
 * Reads the result of a breaker test into a TestLogFileV2, advancing the progress bar in thirds.
 * For a self-test with trip, a ten-second wait comes first. The test log is then built from the
 * holding registers at Etu_ETU_ERROR_FLAGS, together with the device's test type, breaker-tripped
 * flag and isBssAvaible flag.
 */
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class LoadTestDataToPC : Sentron3WADeviceAction
    {
        #region Public Properties

        public TestLogFile.IM0 Sentron3WAIm0 { get; protected set; }
        public TestLogFileV2 TestLogFile { get; set; }

        #endregion

        #region Constructors

        public LoadTestDataToPC(Device device, string actionText) : base(device, actionText)
        {
            // The base action is told not to validate the device before this action runs.
            ValidateDevice = false;
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            ProgressBarDialog.PerformStep((1d / 3d)*100);
            // A self-test with trip waits 10 seconds before reading, one second per loop; each
            // loop performs a tenth of a third-sized step, so the wait fills one third of the bar.
            if (Sentron3WADevice.TestType == TestType.SelfTestWithTrip)
            {
                var count = 10;
                while (count > 0)
                {
                    count--;
                    ProgressBarDialog.PerformStep((1d/3d)*100/10);
                    Thread.Sleep(1000);
                }
            }      

            // ReadTestLog always returns true, so only a problematic Status stops the bar reaching
            // 100. For a trip test, the steps add up to 33.3 + 10 × 3.33 + 33.3 ≈ 100. For other
            // test types, the bar is at about 66.7 before this jump.
            if (Status.IsProblematic || !ReadTestLog((1d / 3d) * 100)) return;
            ProgressBarDialog.SetCurrentProgress(100);
        }

        #endregion

        #region Private methods

        private bool ReadTestLog(double step)
        {
            ProgressBarDialog.PerformStep(step);
            var testbitAddress = Device.ParameterSetChannels.Get<IAddress>("Etu_ETU_ERROR_FLAGS");
            // The raw response data is passed unchanged to the TestLogFileV2 constructor, which
            // does the decoding.
            var testbitAddressResponse = Master.ReadHoldingRegisters(testbitAddress);

            TestLogFile = new TestLogFileV2(testbitAddressResponse.ResponseData,
                Sentron3WADevice.TestType, Device, Sentron3WADevice.isBreakerTripped, Sentron3WADevice.isBssAvaible);
            return true;
        }

        #endregion
    }
}
