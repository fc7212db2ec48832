/*
 * Picks the breaker status logic and the breaker motor logic that fit a device's runtime type.
 * Each method checks the types in a fixed order and returns the first match. Device types that
 * match none of the checks get null.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using Business.Devices;
    using Business.Devices.AUXCOM;
    using Business.Devices.MCCB;
    using Business.Devices.Sentron3VL;
    using Business.Devices.Sentron3WA;
    using Business.Devices.Sentron3WL;
    using Business.Properties;
    using Business.Properties.Cockpits;
    using Runtime;

    public class BreakerLogicFactory
    {
        /// <summary>
        /// BreakerDevice gets its own logic and MCCBDevice another. AUXCOM and the Sentron 3VL, 3WL
        /// and 3WA device types all share the base BreakerStatusLogic.
        /// </summary>
        public static BreakerStatusLogic CreateBreakerStatusLogic(Device device)
        {
            if (device is BreakerDevice)
            {
                return new BreakerStatusLogicBreaker();
            }

            if (device is MCCBDevice)
            {
                return new BreakerStatusLogicMccb();
            }

            if (device is AUXCOMDevice ||
                device is Sentron3VLDevice ||
                device is Sentron3WLDevice ||
                device is Sentron3WADevice)
            {
                return new BreakerStatusLogic();
            }
            
            return null;
        }

        /// <summary>
        /// The MCCB motor logic is built from an SeoStatus over the device, a new
        /// ChannelMultiplexerFactory and the runtime. The Sentron types get the generic motor
        /// logic. BreakerDevice is checked last here, after the Sentron types.
        /// </summary>
        public static IBreakerMotorLogic CreateBreakerMotorLogic(Device device, IRuntime runtime)
        {
            var mccbDevice = device as MCCBDevice;

            if (mccbDevice != null)
            {
                return new BreakerMotorLogicMccb(new SeoStatus(mccbDevice), new ChannelMultiplexerFactory(), runtime);
            }

            if (device is Sentron3VLDevice ||
                device is Sentron3WLDevice ||
                device is Sentron3WADevice)
            {
                return new BreakerMotorLogic(device, runtime);
            }
            
            if (device is BreakerDevice)
            {
                return new BreakerMotorLogicBreaker(device);
            }

            return null;
        }
    }
}
