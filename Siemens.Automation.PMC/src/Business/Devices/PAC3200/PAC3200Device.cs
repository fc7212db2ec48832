/*
 * Represents a PAC3200 device: it loads the device's parameter definitions, describes how to reach
 * it over Ethernet or Step7, and adjusts parameters when the plugged module changes. The static
 * constructor starts loading the parameter set and dependencies in the background and registers a
 * factory that builds new devices from that set. The first access to ParameterSet or
 * ParameterDependencies therefore blocks until loading ends. While the measuring values cockpit is
 * open, the device listens for runtime mode changes and refreshes channel units from register data
 * read through slot 1. The Ethernet port and protocol can be probed by opening test TCP
 * connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200
{
	public class PAC3200Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
	{
		private readonly static ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
		private ICloudData m_CloudData;

		#region Methods

		// ReSharper disable once UnusedMember.Global
		[UsedImplicitly]
		public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

		/// <summary>
		/// Static construction runs once, before the first use of the type. The language is
		/// captured here so the background load uses the language active at that moment.
		/// </summary>
		static PAC3200Device()
		{
		    var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(currentLanguage, "PAC3200"));
			DeviceFactory.Add(TypeId.PAC3200, () =>
			{
				var device = new PAC3200Device();
				// InitializeNewDevice reads ParameterSet, which waits on the background load, so a
				// factory call made early waits for the load to finish.
				device.InitializeNewDevice(ParameterSet);
				return device;
			});
		}

		// ReSharper disable once UnusedMember.Global
        [UsedImplicitly]
		public static void Initialize()
		{
		}

		/// <summary>
		/// Creates a new device, initialized with the parameterset
		/// </summary>
		/// <returns>A new device</returns>
		public new static PAC3200Device NewItem()
		{
			return DeviceFactory.GetNewItem<PAC3200Device>();
		}

		/// <summary>
		/// Gets the standard device action
		/// </summary>
		public override DeviceAction GetStandardDeviceAction()
		{
			return DependencyLookup.Get("StandardDeviceActionPac3200", this) as DeviceAction ?? new PAC3200DeviceAction(this, "Standard");
		}

		public override EthernetInterface GetEthernetInterface()
		{
			var ethernetInterface = new EthernetInterface
			{
				DeviceName = Handle.Name,
				HostAddress = Handle.Communication.Tcp.HostAddress,
				Port = Handle.Communication.Tcp.Port,
				Gateway = Handle.Communication.Tcp.Gateway.ToString(),
				SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
				Protocol = Handle.Communication.Tcp.Protocol
			};
            // For a device whose gateway parent is of type UDC, the interface is routed through
            // that gateway. When the gateway itself has a parent, the gateway's PC interface and
            // that outer parent are used instead, so at most two levels are followed.
            if (Handle.GetGatewayParent().IsNotNull() && Handle.GetGatewayParent().TypeId == TypeId.UDC)
			{
				var pcInterface = Handle.Communication.PCInterface;
				var gateway = Handle.GetGatewayParent();
				if (gateway?.GetGatewayParent() != null)
				{
					pcInterface = gateway.Communication.PCInterface;
					gateway = gateway.GetGatewayParent();
				}
				ethernetInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;
				return GetEthernetGatewayInterface(ethernetInterface, pcInterface, gateway);
			}
			return ethernetInterface;
		}

		public override Step7Interface GetStep7Interface()
		{
			return new Step7Interface
			{
				DeviceReference = PropertiesAccess.GetString("TpfDeviceCommReference", ""),
				FlexibleAccess = true,
				CommServerProgId = Project.CommServerProgId
			};
		}

		public override bool HasPROFINETInterface()
		{
            // Module code 4 in Slot1_PluggedModule is the one treated as PROFINET, both here and
            // in SetValue.
            return ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt() == 4;
		}

        public void SetEthernetInterfaceAndProtocol()
        {
            // Modbus TCP on port 502 is probed first, and Seabus TCP on port 17001 is tried only
            // if that fails. If both fail, the stored port and protocol stay unchanged.
            if (!SetAndTryEthernetInterface(502, EthernetProtocol.ModbusTcp))
            {
                SetAndTryEthernetInterface(17001, EthernetProtocol.SeabusTcp);
            }
        }

        private bool SetAndTryEthernetInterface(ushort port, EthernetProtocol protocol)
        {
            IPEndPoint connectServer = new IPEndPoint(GetEthernetInterface().HostAddress.GetIpAddress(), port);

            using (Socket socket = new Socket(connectServer.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    // Socket.Connect blocks until the connection succeeds or fails. A refused or
                    // unreachable endpoint throws; the exception is logged and the method returns
                    // false.
                    socket.Connect(connectServer);
                    if (socket.Connected)
                    {
                        Handle.Communication.Tcp.Port = port;
                        Handle.Communication.Tcp.Protocol = protocol;
                        socket.Disconnect(false);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    s_Logger.ErrorFormat("Failed to connect to port {0} with {1}: {2}", port, protocol, ex.Message);
                }
            }
            return false;
        }

        internal override void SetValue(IProperty property, object value)
	    {
	        // BeginUpdate groups the base change and any follow-up firmware change into one
	        // update.
	        using (BeginUpdate())
	        {
	            base.SetValue(property, value);
	            switch (property.Name)
	            {
	                case "Slot1_PluggedModule":
	                    // When module code 4 is plugged and the Slot1_ProfinetData property
	                    // reports FilteredBySupportedFirmware, the firmware drop-down is set to
	                    // the FW_2.2 entry.
	                    if (property.Value.ToInt() == 4)
	                    {
	                        var firmwareProperty = ParameterSetProperties.Get<IProperty>("Firmware");
	                        if (ParameterSetProperties.Get<IProperty>("Slot1_ProfinetData").FilteredBySupportedFirmware())
                            {
	                            firmwareProperty.SetDropDownValue(firmwareProperty.DropDownCollection.FindItemByName("FW_2.2").Name);
	                        }
	                    }
	                    break;
	            }
	        }
	    }


        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
    	{
            switch (property.DropDownListName)
            {
                case "Language":
                    var displayedValues = new List<string>();
                    // The Language list holds one entry per configured language. With
                    // Language_NumberOfLanguages at 3, the values of Language_LanguageId_0 to
                    // Language_LanguageId_2 are collected. int.Parse throws if the count text is
                    // not a number.
                    var numberOfLanguages = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>("Language_NumberOfLanguages").ToString());
                    for (var i = 0; i < numberOfLanguages; i++)
                    {
                        displayedValues.Add(ParameterSetProperties.GetByCompareId<IProperty>($"Language_LanguageId_{i}").Value.ToString());
                    }
                    return DropDownListInstance.Create(property, displayedValues);
                default:
                    return base.GetFilteredDropDownCollection(property);
            }
        }

		internal override ParameterDependencies GetParameterDependencies() => ParameterDependencies;

		public override ParameterSet GetParameterSet() => ParameterSet;


        public override void EnterMeasuringValuesCockpit()
        {
            if(Runtime.Runtime.Running)
            {
                UpdateUnits();
            }
            // Each call adds a subscription and each LeaveMeasuringValuesCockpit removes one, so
            // the two calls must be paired to avoid repeated unit refreshes.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        public override void LeaveMeasuringValuesCockpit()
        {
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
        }

        private void UpdateUnits()
        {
            // Units are read only when slot 1's communication value is 5 and the channel connects.
            // The finally block disconnects even if reading throws.
            if (Handle.Communication.Slot1 == 5 && CommunicationChannel.Connect() == CommunicationState.Connected)
            {
                try
                {
                    ICompound iCompound = ParameterSetProperties.Get("Slot1_NConductorData").GetShadow<ICompound>();
                    IRequest iRequest;
                    if (CommunicationChannel.Process(out iRequest, "ReadHoldingRegisters", iCompound))
                    {
                        // The register words are converted to one byte array so both ADC channels
                        // can slice their unit text from the same read.
                        byte[] currentValue = TransportValueConverter.TransportValueToCrumbs(((ReadHoldingRegistersRequest)iRequest).Data);
                        UpdateUnitOnChannels("2", currentValue);
                        UpdateUnitOnChannels("3", currentValue);
                    }
                }
                finally
                {
                    CommunicationChannel.Disconnect();
                }
            }
        }

        private void UpdateUnitOnChannels(String adc, byte[] bytes)
        {
            // The unit text is taken from the byte range the compound element describes. For
            // example, with ByteOffset 4 and ByteCount 3, bytes 4, 5 and 6 are decoded as ASCII.
            var unitCompoundElement = ParameterSetProperties.Get<ICompoundElement>("Slot1_NCONDUCTOR_adc" + adc + "Unit");
            int startIndex = unitCompoundElement.ByteOffset;
            int number = unitCompoundElement.ByteCount;
            string unit = System.Text.Encoding.ASCII.GetString(bytes.Skip(startIndex).Take(number).ToArray());

            // Only channels of this ADC whose names end in 20mA receive the unit.
            var channels = ParameterSetChannels.GetAll<IChannel>().Where(x => x.Name.StartsWith("Slot1_NCONDUCTOR_Adc" + adc) &&
                x.Name.EndsWith("20mA"));
            foreach (var channelElement in channels)
            {
                channelElement.Unit = unit;
            }
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // The event is raised for any device, so only a switch into running mode for this
            // device triggers a refresh.
            if (e.Device == this && e.Running)
            {
                UpdateUnits();
            }
        }

        public override IChannelDescriptor GetChannelDescriptor(IChannel channel)
        {
            return new PacChannelDescriptor(channel, this);
        }

        /// <summary>
        /// A new checker is created on every access.
        /// </summary>
        public PacFirmwareChecker FirmwareChecker => new PacFirmwareChecker();

        public ICloudData CloudData
        {
	        get
	        {
		        // The cloud data object is created on the first read, and the same instance is
		        // returned afterwards.
		        if(m_CloudData == null)
                    m_CloudData = new CloudData();
		        return m_CloudData;
	        }
        }

        #endregion
		#region Properties

		/// <summary>
		/// Reading Result blocks until the background parameter load has finished, and throws an
		/// AggregateException if the load failed.
		/// </summary>
		internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;
	    public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;
	    internal override IParameterSetItem LastConfigProperty => ParameterSetProperties.Get("Slot1");
	    #endregion
	}
}
