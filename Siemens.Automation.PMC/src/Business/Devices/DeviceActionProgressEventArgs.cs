using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// A progress report of a device action: either a percentage or the text of the current step.
    /// </summary>
    public class DeviceActionProgressEventArgs : EventArgs
    {
        public DeviceActionProgressEventArgs(int? percentage, string text)
        {
            Percentage = percentage;
            Text = text;
        }

        public int? Percentage { get; private set; }

        public string Text { get; private set; }
    }
}
