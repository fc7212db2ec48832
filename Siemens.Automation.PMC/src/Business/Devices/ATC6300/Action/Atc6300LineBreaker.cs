/*
 * Sends breaker open/close and line generator start/stop commands for one line of an ATC6300
 * device by running the matching device command with a preconfigured action.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    internal class Atc6300LineBreaker : ILineBreaker
    {
        public Atc6300LineBreaker(Device device, int lineNumber)
        {
            Device = device;
            LineNumber = lineNumber;
        }

        public Device Device { get; private set; }

        public int LineNumber { get; private set; }

        public void Open()
        {
            // Here and in the three methods below, any line number other than 1, such as 0 or 3,
            // selects the breaker-2 or line-2 variant.
            var openClose = LineNumber == 1 ? OpenClose.OpenBreaker1 : OpenClose.OpenBreaker2;
            SendCommand(openClose);
        }

        public void Close()
        {
            var openClose = LineNumber == 1 ? OpenClose.CloseBreaker1 : OpenClose.CloseBreaker2;
            SendCommand(openClose);
        }

        public void StartLineGen()
        {
            var startStopLineGenerator = LineNumber == 1 ? StartStopLineGenerator.StartLine1Gen : StartStopLineGenerator.StartLine2Gen;
            SendStartStopCommand(startStopLineGenerator);
        }

        public void StopLineGen()
        {
            var startStopLineGenerator = LineNumber == 1 ? StartStopLineGenerator.StopLine1Gen : StartStopLineGenerator.StopLine2Gen;
            SendStartStopCommand(startStopLineGenerator);
        }

        private void SendCommand(OpenClose openClose)
        {
            // If the entry under this name is not a Command, nothing is sent and the call returns
            // without notice.
            var cmd = Device.ParameterSet.DictionaryCommands["BreakerOpenClose"] as Command;
            if (cmd != null)
                Device.CmdDeviceAction(cmd, action =>
                {
                    // The callback configures the action: the progress bar is suppressed, and the
                    // action is cast to the open/close interface, which throws
                    // InvalidCastException if the command builds a different action type.
                    action.DisableProgressBar = true;
                    ((IBreakerOpenCloseAction) action).SelectedBreakerAndOperation = openClose;
                });
        }

        private void SendStartStopCommand(StartStopLineGenerator startStop)
        {
            var cmd = Device.ParameterSet.DictionaryCommands["BreakerLineGenStartStop"] as Command;
            if (cmd != null)
                Device.CmdDeviceAction(cmd, action =>
                {
                    // Same pattern as SendCommand, using the generator start/stop interface
                    // instead.
                    action.DisableProgressBar = true;
                    ((IBreakerLineGenStartStopAction) action).SelectedGensetOperation = startStop;
                });
        }
    }
}
