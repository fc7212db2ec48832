namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System;

    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    /// <summary>
    /// A reply of the polling cycle together with the request it answers.
    /// </summary>
    public class DataRecievedEventArgs : EventArgs
    {
        public DataRecievedEventArgs(Request request, IpLessMessage response)
        {
            this.Request = request;
            this.Response = response;
        }

        public Request Request { get; private set; }

        public IpLessMessage Response { get; private set; }
    }
}
