/*
 * Describes the Sentron 3VL device type. Its static constructor starts a background load of the
 * 3VL parameter set and dependencies, and it registers a factory under TypeId.Sentron3VL, so
 * NewItem goes through DeviceFactory to create and initialize instances. Instance members pick
 * register addresses by the COM21 tag and translate between device codes and baud rate, frame
 * format and S7 time values.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL
{
	public class Sentron3VLDevice : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

		/// <summary>
		/// The body is empty; calling it forces the static constructor to run, so the load starts
		/// and the factory is registered.
		/// </summary>
		[UsedImplicitly]
		public static void Initialize()
		{
		}

		static Sentron3VLDevice()
		{
			var language = Languages.GetCurrentLanguage();

			m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "3VL"));

			DeviceFactory.Add(TypeId.Sentron3VL, () =>
			{
				var device = new Sentron3VLDevice();
				// The factory reads ParameterSet, so creating a device blocks until the background
				// load finishes.
				device.InitializeNewDevice(ParameterSet);
				return device;
			});
		}

		public Sentron3VLDevice()
		{
			// Replaces Tags with a TagsPropertyByte bound to this device; GetRegisterAddress reads
			// it.
			Tags = new TagsPropertyByte(this, Tags.TagsType.Tags);
		}

		internal static ParameterDependencies ParameterDependencies
		{
			get { return m_ParameterTask.Result.Item2; }
		}

		public static ParameterSet ParameterSet
		{
			get { return m_ParameterTask.Result.Item1; }
		}

		[UsedImplicitly]
		public static bool IsParameterSetLoaded
		{
			get { return m_ParameterTask.IsCompleted; }
		}

		internal override IParameterSetItem LastConfigProperty
		{
			get { return ParameterSetProperties.Get("MeteringSettings"); }
		}

		public static Sentron3VLDevice NewItem()
		{
			return DeviceFactory.GetNewItem<Sentron3VLDevice>();
		}

		public override DeviceAction GetStandardDeviceAction()
		{
			// If the lookup returns null or something that is not a DeviceAction, this falls back
			// to the built-in standard action.
			return DependencyLookup.Get("StandardDeviceActionSentron3VL", this) as DeviceAction ??
				   new Sentron3VLDeviceAction(this, "Standard");
		}

		internal override ParameterDependencies GetParameterDependencies()
		{
			return ParameterDependencies;
		}

		public override ParameterSet GetParameterSet()
		{
			return ParameterSet;
		}

		public override ushort GetRegisterAddress(IRegisterAddress registerAddress)
		{
			// Devices tagged COM21 use the second address of each register pair.
			if (Tags.Contains("COM21"))
			{
				return registerAddress.RegisterAddress2;
			}
			return registerAddress.RegisterAddress;
		}

		public override BaudRate BaudrateFromInt(int baudRate)
		{
			// Codes 0 to 5 map to rates doubling from 1200; for example, 3 gives 9600. Any other
			// code gives BaudRate.Empty.
			switch (baudRate)
			{
				case 0:
					return BaudRate.BaudRate1200;
				case 1:
					return BaudRate.BaudRate2400;
				case 2:
					return BaudRate.BaudRate4800;
				case 3:
					return BaudRate.BaudRate9600;
				case 4:
					return BaudRate.BaudRate19200;
				case 5:
					return BaudRate.BaudRate38400;
				default:
					return BaudRate.Empty;
			}
		}

		public override byte BaudrateToByte(BaudRate baudRate)
		{
			// Inverse of BaudrateFromInt; any unsupported rate gives 255.
			switch (baudRate.ToValue())
			{
				case 1200:
					return 0;
				case 2400:
					return 1;
				case 4800:
					return 2;
				case 9600:
					return 3;
				case 19200:
					return 4;
				case 38400:
					return 5;
				default:
					return 255;
			}
		}

		public override Format BitSettingsFromInt(int bitSettings)
		{
			switch (bitSettings)
			{
				case 0:
					return Format.Format8N2;
				case 1:
					return Format.Format8O1;
				case 2:
					return Format.Format8E1;
				default:
					return Format.Empty;
			}
		}

		public override byte BitSettingsToByte(Format format)
		{
			// Formats are matched by display text: 8N2 gives 0, 8O1 gives 1, 8E1 gives 2, and
			// anything else gives 255, mirroring BitSettingsFromInt.
			switch (format.ToDisplayString())
			{
				case "8N2":
					return 0;
				case "8O1":
					return 1;
				case "8E1":
					return 2;
				default:
					return 255;
			}
		}

		public override DateTime TransportValueToDateTime(ushort[] value)
		{
			// All four time conversions delegate to the S7 time helpers of
			// TransportValueConverter, both for register words and for byte arrays.
			return TransportValueConverter.TransportValueToS7TimeToDateTime(value);
		}

		public override ushort[] DateTimeToTransportValue(DateTime value)
		{
			return TransportValueConverter.DateTimeToS7TimeToTransportValue(value);
		}

		public override DateTime CrumbsToDateTime(byte[] value)
		{
			return TransportValueConverter.CrumbsToS7TimeToDateTime(value);
		}

		public override byte[] DateTimeToCrumbs(DateTime value)
		{
			return TransportValueConverter.DateTimeToS7TimeToCrumbs(value);
		}
	}
}
