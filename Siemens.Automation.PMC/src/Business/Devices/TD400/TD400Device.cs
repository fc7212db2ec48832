/*
 * Device model for the TD400. Its static constructor starts loading the parameter set and
 * dependencies on a background task, and registers a creation function with DeviceFactory for use
 * by NewItem. The static accessors read the task's Result, so the first access blocks until
 * loading ends, while IsParameterSetLoaded reports completion without blocking. The class also
 * supplies the Bluetooth LE service and characteristic identifiers.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Bluetooth.Interface;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD400
{
    public class TD400Device : Device, IBluetoothLEDeviceInfo
    {
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;
        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        static TD400Device()
        {
            // The language is read here and captured, so the background load uses the language
            // current when the type is first used.
            var currentLanguage = Languages.GetCurrentLanguage();

            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(currentLanguage, "TD400"));

            // Register the function to create new TD400Device's
            DeviceFactory.Add(
                TypeId.TD400,
                () =>
                {
                    var device = new TD400Device();
                    // This uses ParameterSet, so creating a device waits for the background load
                    // if it is still running.
                    device.InitializeNewDevice(ParameterSet);
                    return device;
                });
        }

        /// <summary>
        /// Calling this empty method forces the static constructor to run, which starts the load
        /// and the factory registration.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        [UsedImplicitly]
        public static TD400Device NewItem()
        {
            return DeviceFactory.GetNewItem<TD400Device>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A lookup entry under this name is used only if it is a DeviceAction; otherwise a
            // plain TD400DeviceAction labelled Standard is returned.
            return DependencyLookup.Get("StandardDeviceActionTestDevice", this) as DeviceAction ?? new TD400DeviceAction(this, "Standard");
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public string DeviceId { get; set; }
        /// <summary>
        /// Each access builds new values, so changing the returned array affects no other caller.
        /// </summary>
        public Guid ServiceId { get { return new Guid("39107FA0-73C0-11E8-ADC0-FA7AE01BBEBC"); } }
        public Guid[] CommunicationCharacteristicIds { get { return new[] { new Guid("39108216-73C0-11E8-ADC0-FA7AE01BBEBC") }; } }
        public Guid NotificationCharacteristicId { get { return new Guid("39108766-73C0-11E8-ADC0-FA7AE01BBEBC"); } }
    }
}
