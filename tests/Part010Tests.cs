using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EdiServerStandIn;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part010EdiTests
    {
        private class Display : IHmiDataObject, IMeasuringPointProxyListener
        {
            public readonly ManualResetEvent Received = new ManualResetEvent(false);
            public double Value;
            public string Name { get { return "display"; } }
            public void OnNewMeasurement(object o, MeasurementChangedEventArgs e) { Value = e.Measurement.Value; Received.Set(); }
            public void OnNewMedianMeasurement(object o, MedianMeasurementChangedEventArgs e) { }
            public void OnNewRuntimeState(object o, RuntimeStateChangedEventArgs e) { }
        }

        [Fact]
        public void ClientConnectsLogsInAndReceivesPushedMeasurements()
        {
            using (EdiServer server = new EdiServer(0))
            {
                server.Load(new StringReader("user op secret\nmeasurement 7 230.5\n"));
                server.Start();
                EDIServer client = EDIProxy.Instance.ConnectToServer("127.0.0.1", server.Port, "op", "secret", false);
                try
                {
                    Assert.NotNull(client);
                    Assert.True(client.IsLogin);
                    Display display = new Display();
                    MeasuringPointProxy proxy = MeasuringPointProxy.GetInstance(display, client.SessionDataDistributor, 7);
                    proxy.RegisterEvents(display);
                    proxy.ActivateAllNotifications(display, true);
                    Assert.True(display.Received.WaitOne(10000));
                    Assert.Equal(230.5, display.Value);
                    display.Received.Reset();
                    server.Push(7, 231.25);
                    Assert.True(display.Received.WaitOne(10000));
                    Assert.Equal(231.25, display.Value);
                }
                finally
                {
                    if (client != null)
                        client.Disconnect(true, true, true);
                    EDIProxy.Instance.ServerLibrary.AliveCheckRunning = false;
                }
            }
        }

        [Fact]
        public void DisconnectSignalsServerOfflineOnce()
        {
            using (EdiServer server = new EdiServer(0))
            {
                server.Load(new StringReader("user op secret\n"));
                server.Start();
                EDIServer client = EDIProxy.Instance.ConnectToServer("127.0.0.1", server.Port, "op", "secret", false);
                List<ProjectStatus> statuses = new List<ProjectStatus>();
                // Reacts as the client's connection manager does: an offline server is disconnected once more.
                client.SessionDataDistributor.ProjectStatusChanged += (s, e) =>
                {
                    statuses.Add(e.ProjectStatus);
                    if (e.ProjectStatus == ProjectStatus.ServerOffline)
                        client.Disconnect(true, false, true);
                };
                client.Disconnect(true, true, true);
                EDIProxy.Instance.ServerLibrary.AliveCheckRunning = false;

                Assert.Equal(ProjectStatus.ServerOffline, Assert.Single(statuses));
            }
        }
    }
}
