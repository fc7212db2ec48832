/*
 * Fills cockpit cells with channel values on a background thread. SetValueInfo queues requests
 * under m_Lock and starts one worker on demand. The worker dequeues each request and copies the
 * device property into a shadow. When the request is online and the runtime is running, it reads
 * the value from the device first. Then it stores the value in the cell and invalidates it. The
 * worker exits after an idle period and restarts itself if work arrived while it was shutting
 * down.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Business.Properties.TypeConverters;

    internal class CellValueUpdater
    {
        private class CellInfo
        {
            public string ChannelName { get; set; }
            public Cell Cell { get; set; }
            public bool Online { get; set; }
            public Device Device { get; set; }
        }

        /// <summary>
        /// Returns at once and can be called from any thread; the cell is updated later on the
        /// worker thread.
        /// </summary>
        public static void SetValueInfo(string channelName, Cell cell, bool online, Device device)
        {
            var info = new CellInfo
            {
                Cell = cell,
                ChannelName = channelName,
                Online = online,
                Device = device
            };
            lock (m_Lock)
            {
                // Skips a cell whose channel is already waiting for it, so one read serves duplicate requests;
                // once dequeued, the same channel can be queued again.
                if (m_CellInfos.Any(x => x.Cell == cell && x.ChannelName == channelName))
                {
                    return;
                }

                m_CellInfos.Enqueue(info);

                // The null check and Start run under m_Lock, and the worker clears m_CycleThread
                // only under the same lock, so at most one worker runs at a time.
                if (m_CycleThread == null)
                {
                    Start();
                }
            }
        }

        private static void Start()
        {
            // The caller's cultures are copied so that the worker formats values the same way as
            // the UI thread. IsBackground lets the process end while the worker is still waiting.
            m_CycleThread = new Thread(ThreadProc)
            {
                Name = "Init cell values",
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture,
                IsBackground = true
            };
            m_CycleThread.Start();
        }

        private static void ThreadProc()
        {
            // The idle deadline is one minute before the first item and is reset to ten seconds
            // after each item. For example, an item finished at time t with an empty queue means
            // the worker polls every 100 ms and exits just after t+10s.
            var nextTime = DateTime.Now + new TimeSpan(0, 1, 0);
            CellInfo actual;
            IProperty devProp;
            IProperty newDevProperty;
            while (true)
            {
                lock (m_Lock)
                {
                    // Only the dequeue is locked, so callers can keep queueing while a slow device
                    // read runs.
                    actual = m_CellInfos.Count > 0 ? m_CellInfos.Dequeue() : null;
                }
                if (actual == null)
                {
                    if (DateTime.Now > nextTime)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    continue;
                }

                nextTime = DateTime.Now + new TimeSpan(0, 0, 10);

                devProp = actual.Device.ParameterSetProperties.Get<IProperty>(actual.ChannelName);
                // The shadow starts with the stored value, so a cell that is offline or read
                // without success still shows that value.
                newDevProperty = devProp.GetShadow<IProperty>();
                newDevProperty.SetValueRaw(devProp.Value);

                if (actual.Online && Runtime.Runtime.Running)
                {
                    actual.Device.CommunicationChannel.Connect();
                    ReceiveFromDevice(devProp, actual, newDevProperty);

                    var commonParameter = actual.Cell.CellDefinition.CommonParameter;
                    // An ATC6300 output cell also reads its common parameter and stores that
                    // value's display string on the cell.
                    if (actual.Cell.CellDefinition.CellInfoType == CellInfoType.PropertyValueATC6300Output &&
                        !string.IsNullOrEmpty(commonParameter))
                    {
                        var deviceProperty = actual.Device.ParameterSetProperties.Get<IProperty>(commonParameter);
                        var newDeviceProperty = deviceProperty.GetShadow<IProperty>();
                        ReceiveFromDevice(deviceProperty, actual, newDeviceProperty);
                        actual.Cell.CommonParameter = newDeviceProperty.Value.ToDisplayString();
                    }
                    
                    // The channel is connected and disconnected around each queued item's reads.
                    actual.Device.CommunicationChannel.Disconnect();
                }

                actual.Cell.CockpitValueInfo = newDevProperty as ICockpitValueInfo;
                // OfflineValue comes from the original property, not from the shadow that may hold
                // freshly read data.
                actual.Cell.OfflineValue = devProp.Value.ToString();

                actual.Cell.Invalidate();
            }
            // A request queued between the break and this lock saw a non-null thread and so
            // started nothing, which is why the worker restarts here if the queue is not empty.
            lock (m_Lock)
            {
                m_CycleThread = null;
                if (m_CellInfos.Count > 0)
                {
                    Start();
                }
            }
        }

        /// <summary>
        /// For a compound element, the whole compound is read by its name and the element's part is
        /// then cut out. For example, ByteOffset 2 and ByteCount 2 over 8 crumbs keep items 2 and
        /// 3. When the request fails, newProperty keeps its copied value.
        /// </summary>
        private static void ReceiveFromDevice(IProperty property, CellInfo actualInfo, IProperty newProperty)
        {
            var name = property is ICompoundElement
                ? ((ICompoundElement) property).Compound.Name
                : property.Name;
            // Returns without a device read when the name resolves to no property; reads go
            // to every property found, such as a plain property or a compound.
            if (!(actualInfo.Device.ParameterSetProperties.Get(name) is IProperty))
            {
                return;
            }

            var req = actualInfo.Device.CommunicationChannel.CreateRequest("ReadHoldingRegisters",
                actualInfo.Device.ParameterSetProperties.Get(name), true);
            actualInfo.Device.CommunicationChannel.Process(req);
            if (req.ActionSucceed)
            {
                var transportValue = ((ReadHoldingRegistersRequest) req).Data;
                if (newProperty is ICompoundElement)
                {
                    var element = (ICompoundElement) newProperty;
                    var fullContent = TransportValueConverter.TransportValueToCrumbs(transportValue);
                    var content = fullContent.Skip(element.ByteOffset).Take(element.ByteCount).ToArray();
                    element.Content = content;
                }
                // A property that is both a compound element and a device property gets both the
                // sliced content and the raw transport value.
                if (newProperty is IDeviceProperty)
                {
                    ((IDeviceProperty) newProperty).TransportValue = transportValue;
                }
            }
        }

        /// <summary>
        /// Guards both m_CellInfos and m_CycleThread.
        /// </summary>
        private static object m_Lock = new object();

        /// <summary>
        /// First-in, first-out queue; SetValueInfo drops a request whose cell and channel are
        /// already waiting in it.
        /// </summary>
        private static Queue<CellInfo> m_CellInfos = new Queue<CellInfo>();
        /// <summary>
        /// Null whenever no worker is running.
        /// </summary>
        private static Thread m_CycleThread;
    }
}
