/*
 * Keeps one lazily created, process-wide list of PC interface ports and answers lookups against
 * it. RefreshPorts fills the list from an IPortAccess source, which is the WMI one by default. If
 * the detailed query throws, bare serial port names are used instead, each name doubling as its
 * friendly name. Exists, IsTD4x0 and GetPortItems all read the same cached list, so they reflect
 * the last refresh until RefreshPortsPost or SwapPortAccess reloads it. PCInterfacePortData
 * records a port's name, display name and connection type, which only its constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using System.Reflection;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class PCIPort
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /** @brief Lock object for singelton implementation. */
        private static readonly object s_SyncRoot = new Object();
        /** @brief Singelton instance of class PCIPort. */
        private static volatile PCIPort m_Instance;

        /// <summary>
        /// Source of port data, replaced by SwapPortAccess, which then reloads the list from the
        /// new source.
        /// </summary>
        private IPortAccess m_PortAccess;

        /**
         * @brief Private contructor, initializes PCIPort.
         */
        private PCIPort()
            : this(new PortAccessWmi())
        {
            // Runs after the chained constructor has stored the WMI access object, so the refresh
            // has a source to query and the singleton starts with a filled list.
            RefreshPorts();
        }

        /**
         * @brief Private constructor taking the port access implementation.
         * @param portAccess IPortAccess object.
         */
        private PCIPort(IPortAccess portAccess)
        {
            m_PortAccess = portAccess;
        }

        /**
         * @brief Singelton instance.
         */
        public static PCIPort Instance
        {
            get
            {
                // Creation happens under the lock so that concurrent first calls build a single
                // instance, and the port query in the constructor runs once.
                lock (s_SyncRoot)
                {
                    if (m_Instance == null)
                    {
                        m_Instance = new PCIPort();
                    }
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Replaced as a whole on each refresh rather than edited in place, so a caller still
        /// holding a list from ComPortData keeps the old one.
        /// </summary>
        private List<PCInterfacePortData> m_ComPortData;
        /**
         * @brief List of COM port availabel in system.
         */
        public IEnumerable<PCInterfacePortData> ComPortData
        {
            get { return m_ComPortData; }
        }

        /**
         * @brief Checks if the specified COM port exists.
         */
        public bool Exists(string portName)
        {
            // Exact, case-sensitive match on the port name, such as "COM3", not on the friendly
            // name.
            return m_ComPortData.Any(x => x.Name == portName);
        }

        /**
         * @brief Checks if the uniquely selected com port is TD410 or TD420.
         */
        public bool IsTD4x0(string comName)
        {
            // An unknown name gives false. With the feature toggle on, generic "USB Serial Port"
            // adapters also count; otherwise only friendly names starting with TD410 or TD420 do.
            var port = m_ComPortData.FirstOrDefault(x => x.Name == comName);
            if (port != null)
            {
                if(FeatureToggle.EnableAllTD.IsActive && port.FriendlyName.StartsWith("USB Serial Port"))
                {
                    return true;
                }
                if (port.FriendlyName.StartsWith("TD410") || port.FriendlyName.StartsWith("TD420"))
                {
                    return true;
                }
            }

            return false;
        }

        /**
         * @brief Forms a Drop-down menu for the PC Interface port names.
         */
        public DropDownCollection GetPortItems()
        {
            DropDownCollection returnList = new DropDownCollection();

            // Items are ordered by display name, and each item's value is the bare port name, so a
            // selection maps back to the key that Exists and IsTD4x0 expect.
            IEnumerable<PCInterfacePortData> sortedPorts = m_ComPortData
                .OrderBy(x => x.FriendlyName);

            foreach (var port in sortedPorts)
            {
                var item = new DropDownListItem
                {
                    Name = port.FriendlyName,
                    Text = port.FriendlyName,
                    InternalName = port.FriendlyName,
                    ValueMember = port.Name
                };
                returnList.Items.Add(item);
            }

            return returnList;
        }
        /**
         * @brief Refreshes the available PC Interface port names, posted on the command Thread
         */
        public void RefreshPortsPost()
        {
            // Hands RefreshPorts to the command processor's main context with the Post dispatch
            // type instead of calling it directly on the caller's thread.
            DispatchTypeExtensions.Dispatch(DispatchType.Post, CommandProcessor.Instance.MainContext, new System.Action(RefreshPorts));
        }

        /**
        * @brief Swap IPortAccess
        */
        public void SwapPortAccess(IPortAccess portAccess)
        {
            m_PortAccess = portAccess;

            // Reloads at once so the cached list matches the new source.
            RefreshPorts();
        }

        private void RefreshPorts()
        {
            try
            {
                // Any exception thrown by GetPorts triggers the fallback below.
                m_ComPortData = m_PortAccess.GetPorts();
            }
            catch (Exception ex)
            {
                s_Logger.Warn("Falling back to bare COM port names", ex);

                // Duplicates are dropped, and each name becomes both Name and FriendlyName with
                // the default COM type, e.g. "COM3" gives ("COM3", "COM3"). If GetPortNames also
                // throws, the exception leaves this method and the previous list stays.
                m_ComPortData = m_PortAccess.GetPortNames().Distinct().Select(x => new PCInterfacePortData(x, x)).ToList();
            }
        }
    }

    public class PCInterfacePortData
    {
        public string Name { get; private set; }
        public string FriendlyName { get; private set; }
        public CommPortType CommPortType { get; private set; }

        public PCInterfacePortData(string name, string frendlyname, CommPortType cpType = CommPortType.COM)
        {
            Name = name;
            FriendlyName = frendlyname;
            CommPortType = cpType;
        }

        /// <summary>
        /// Placeholder port with empty name and friendly name and the COM type.
        /// </summary>
        public static PCInterfacePortData Empty { get; set; } = new PCInterfacePortData("","", CommPortType.COM);

        internal bool IsTD500()
        {
            // Prefix test against a configured name, so a friendly name built as that name plus a
            // suffix still matches.
            return FriendlyName.StartsWith(KernelSettings.Default.TestDeviceComPortName);
        }

        internal bool IsTD400()
        {
            // PortAccessWmi builds TD400 friendly names as TestDevice400ComPortName followed by
            // the port in parentheses, which this prefix test matches.
            return FriendlyName.StartsWith(KernelSettings.Default.TestDevice400ComPortName);
        }

        internal bool IsUSB()
        {
            // Any friendly name starting with TD4 counts as USB even when its CommPortType is COM,
            // as it is for the TD400 entries PortAccessWmi creates.
            if (FriendlyName.StartsWith("TD4"))
            {
                return true;
            }

            return CommPortType.Equals(CommPortType.USB);
        }

        internal bool IsCOM()
        {
            return CommPortType.Equals(CommPortType.COM);
        }

        internal bool IsInfraRed()
        {
            return CommPortType.Equals(CommPortType.Cx01InfraRed);
        }
    }
}
