namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;

    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    /// <summary>
    /// Waits for the query response from one device, matched by MAC address, from a shared
    /// controller.
    /// </summary>
    public class IpLessResult
    {
        /// <summary>
        ///     instance of the IpLessSearchController that provides this result class with all notifications
        /// </summary>
        private readonly IpLessSearchController m_Controller;

        /// <summary>
        ///     The devices MacAddress is used to make sure that the results response matches the device identified by the mac
        ///     address
        /// </summary>
        private readonly byte[] m_MacAddress;

        /// <summary>
        ///     contains the result that is returned
        /// </summary>
        private IpLessQueryResponse m_Response;

        /// <summary>
        ///     set to true if the IpLessResult is closed. Prevents resulting event processing which is no longer required
        /// </summary>
        private bool m_IsFinished;

        /// <summary>
        ///     Delegate to the method that closes the controller instance
        /// </summary>
        private Action<IPAddress> m_CloseAction;

        /// <summary>
        ///     this property returns the <c>IpLessQueryResponse</c> received from a search query. Property will wait until valid response is found or other tasks have been
        ///     requested
        /// </summary>
        public IpLessQueryResponse Response
        {
            get
            {
                // The wait polls every 100 ms and pumps Windows messages so the UI stays
                // responsive. It ends on a response or once Close has run. It may return null
                // after a timeout.
                while (m_Response == null && !m_IsFinished)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }

                return m_Response;
            }
        }

        /// <summary>
        ///     Indicates that a timeout had occurred while waiting for a search query response
        /// </summary>
        public bool HasCommunicationError { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="IpLessResult" /> class.
        /// </summary>
        /// <param name="controller">IpLessSearchController instance</param>
        /// <param name="macAddress">macAddress of the device queried</param>
        /// <param name="closeAction">delegate that closes the controller instance</param>
        internal IpLessResult(IpLessSearchController controller, byte[] macAddress, Action<IPAddress> closeAction)
        {
            m_Controller = controller;
            m_MacAddress = macAddress;
            // Both handlers stay attached until Close, which the matching response or the
            // controller's Finished event triggers.
            m_Controller.Discovered += OnDiscovered;
            m_Controller.Finished += OnFinished;
            m_CloseAction = closeAction;
            HasCommunicationError = false;
        }

        /// <summary>
        ///     Encapsulates the closing procedure
        /// </summary>
        private void Close()
        {
            m_Controller.Discovered -= OnDiscovered;
            m_Controller.Finished -= OnFinished;
            // Handlers are detached before the close action runs, so later events no longer reach
            // this instance.
            m_CloseAction(m_Controller.HostIpAddress);
            m_IsFinished = true;
        }

        /// <summary>
        ///     gets triggered by the IpLessSearchController instance and checks if the response received is for this mac-address
        /// </summary>
        /// <param name="sender">sending controller instance</param>
        /// <param name="e">event argument with the received response data</param>
        private void OnDiscovered(object sender, EthernetDiscoveredEventArgs e)
        {
            // Responses for other MAC addresses, or arriving after close, are ignored.
            if (m_IsFinished || !m_MacAddress.SequenceEqual(e.DiscoverResponse.MacAddress))
            {
                return;
            }

            m_Response = e.DiscoverResponse as IpLessQueryResponse;

            // A matching message that is not a query response leaves the wait running.
            if (m_Response != null)
            {
                Close();
            }
        }

        /// <summary>
        ///     gets triggered by the IpLessSearchController instance for a search query and notifies the timeout epxiration
        /// </summary>
        /// <param name="sender">sending controller instance</param>
        /// <param name="e">not used</param>
        private void OnFinished(object sender, EventArgs e)
        {
            // Finished without a match counts as a communication error. Close is reached even if a
            // response was already stored.
            HasCommunicationError = true;
            Close();
        }
    }
}
