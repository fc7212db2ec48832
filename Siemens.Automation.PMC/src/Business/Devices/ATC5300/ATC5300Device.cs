/*
 * Describes the ATC5300 device type: its parameter data, factory registration and lazily created
 * online status. It also converts between device register values and the application's serial
 * settings and timestamps. The static constructor starts loading the parameter set and
 * dependencies on a background task and registers a factory that builds new devices from that set.
 * The static ParameterSet and ParameterDependencies properties block on that task until it
 * completes. The instance overrides translate small integer codes from or to the device into baud
 * rate, frame format and serial protocol values, and unpack a seven-word clock reading.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
    public class ATC5300Device : Device, IATCDevice
    {
        /// <summary>
        /// Holds the one-time load of parameter data shared by all instances; reading Result blocks
        /// the caller until loading ends and rethrows a load failure wrapped in AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        private ITwoLineAtcOnlineStatus m_OnlineStatus;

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
            // Lets callers check for completion without blocking on Result.
            get { return m_ParameterTask.IsCompleted; }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            get { return ParameterSetProperties.Get("SystemRatings"); }
        }

        public ITwoLineAtcOnlineStatus OnlineStatus
        {
            get
            {
                // Created on first access and reused afterwards.
                if (m_OnlineStatus == null)
                    m_OnlineStatus = new Atc5300OnlineStatus(this);
                return m_OnlineStatus;
            }
        }

        static ATC5300Device()
        {
            // The language is read here, on the initializing thread, and captured by the lambda,
            // so the background load uses it.
            Language language = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "ATC5300"));
            DeviceFactory.Add(TypeId.ATC5300,
                              () =>
                              {
                                  // Runs each time the factory creates a device; ParameterSet
                                  // waits for the background load if it is still running.
                                  ATC5300Device device = new ATC5300Device();
                                  device.InitializeNewDevice(ParameterSet);
                                  return device;
                              });
        }

        /// <summary>
        /// The empty body is enough: calling any static member first runs the static constructor,
        /// which starts the load and registers the factory.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        /// <summary>
        /// Create a new ATC5300Device.
        /// </summary>
        /// <returns>The new device</returns>
        public static ATC5300Device NewItem()
        {
            return DeviceFactory.GetNewItem<ATC5300Device>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A standard action registered through DependencyLookup for this device takes
            // precedence; otherwise a new ATC5300DeviceAction is built on every call.
            DeviceAction ret = DependencyLookup.Get("StandardDeviceAction", this) as DeviceAction;
            if (ret == null)
            {
                ret = new ATC5300DeviceAction(this, "Standard");
            }
            return ret;
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public override BaudRate BaudrateFromTransportValue(ushort[] value)
        {
            // The register words hold a code, not the rate itself: 3 maps to 19200 baud, and any
            // code outside 0 to 4 throws.
            var baudrate = TransportValueConverter.TransportValueToInt16(value);

            switch (baudrate)
            {
                case 0:
                    return BaudRate.BaudRate2400;
                case 1:
                    return BaudRate.BaudRate4800;
                case 2:
                    return BaudRate.BaudRate9600;
                case 3:
                    return BaudRate.BaudRate19200;
                case 4:
                    return BaudRate.BaudRate38400;
                default:
                    throw new Exception("Unknown baudrate: " + baudrate);
            }
        }

        public override Format BitSettingsFromTransportValue(ushort[] value)
        {
            // Codes 0, 1 and 2 stand for 8N1, 8O1 and 8E1; any other code throws.
            var bitsettings = TransportValueConverter.TransportValueToInt16(value);

            switch (bitsettings)
            {
                case 0:
                    return Format.Format8N1;
                case 1:
                    return Format.Format8O1;
                case 2:
                    return Format.Format8E1;
                default:
                    throw new Exception("Unknown bitsettings: " + bitsettings);
            }
        }

        public override ushort[] BaudrateToTransportValue(BaudRate baudRate)
        {
            short baud;
            // Matches on the numeric rate and is the inverse of BaudrateFromTransportValue, so
            // 9600 becomes code 2 in transport form.
            switch (baudRate.ToValue())
            {
                case 2400:
                    baud = 0;
                    break;
                case 4800:
                    baud = 1;
                    break;
                case 9600:
                    baud = 2;
                    break;
                case 19200:
                    baud = 3;
                    break;
                case 38400:
                    baud = 4;
                    break;
                default:
                    throw new Exception("Unknown baudrate: " + baudRate);
            }
            return TransportValueConverter.Int16ToTransportValue(baud);
        }

        public override ushort[] BitSettingsToTransportValue(Format format)
        {
            short bitsettings = 0;

            // Matches on the format's display text, so it relies on ToDisplayString returning
            // exactly 8N1, 8O1 or 8E1.
            switch (format.ToDisplayString())
            {
                case "8N1":
                    bitsettings = 0;
                    break;
                case "8O1":
                    bitsettings = 1;
                    break;
                case "8E1":
                    bitsettings = 2;
                    break;
                default:
                    throw new Exception("Unknown bitsettings: " + format.ToDisplayString());
            }

            return TransportValueConverter.Int16ToTransportValue(bitsettings);
        }

        public override SerialProtocolType SerialProtocolFromInt(int value)
        {
            // Values other than 0, 1 and 2 are cast straight to the enum without a check, whereas
            // SerialProtocolToInt throws for any protocol outside these three.
            switch (value)
            {
                case 0:
                    return SerialProtocolType.ModbusRTU;
                case 1:
                    return SerialProtocolType.ModbusAscii;
                case 2:
                    return SerialProtocolType.ModbusAsciiModem;
                default:
                    return (SerialProtocolType)value;
            }
        }

        public override int SerialProtocolToInt(SerialProtocolType serialProtocolType)
        {
            switch (serialProtocolType)
            {
                case SerialProtocolType.ModbusRTU:
                    return 0;
                case SerialProtocolType.ModbusAscii:
                    return 1;
                case SerialProtocolType.ModbusAsciiModem:
                    return 2;
                default:
                    throw new ArgumentOutOfRangeException("serialProtocolType");
            }
        }

        /// <summary>
        /// Converts the array of 7 UInt16 to the CP.NET DateTime.
        /// </summary>
        /// <param name="value"> The received date and time in transport format.</param>
        /// <returns>The actual date and time.</returns>
        public override DateTime TransportValueToDateTime(ushort[] value)
        {
            // An all-zero reading, including an empty array, means there is no clock value and
            // returns DateTime.MinValue instead of throwing.
            if (value.All(x => x == 0))
                return DateTime.MinValue;

            // Word 6 is the year counted from 2000, words 5 and 4 are month and day, and words 2,
            // 1 and 0 are hour, minute and second; word 3 is not read. Out-of-range fields make
            // the DateTime constructor throw ArgumentOutOfRangeException, and fewer than seven
            // words throws IndexOutOfRangeException.
            var dt = new DateTime(value[6] + 2000,
                                  value[5], // month
                                  value[4], // day
                                  value[2], // hour
                                  value[1], // minute
                                  value[0], // second
                                  DateTimeKind.Unspecified);
            return dt;
        }
    }
}
