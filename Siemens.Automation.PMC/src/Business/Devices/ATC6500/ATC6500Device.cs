/*
 * Describes the ATC6500 device type. The static constructor starts loading the parameter set and
 * its dependencies on a background task and registers a creation lambda with DeviceFactory under
 * TypeId.ATC6500. The parameter accessors block on that task's Result until loading finishes,
 * while IsParameterSetLoaded lets callers check progress without blocking. GetLayoutType maps the
 * numeric SystemLayout parameter to ATC6500LayoutType.
 */
using System.Diagnostics.CodeAnalysis;

using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500
{
    using System;
    using System.Threading.Tasks;
    using Siemens.Automation.PMC.Annotations;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    public class ATC6500Device : ATC6x00Device
    {
        /// <summary>
        /// Creates the online status on first access and caches it in m_OnlineStatus, so later
        /// reads return the same instance.
        /// </summary>
        public override ITwoLineAtcOnlineStatus OnlineStatus => m_OnlineStatus ?? (m_OnlineStatus = new ATC6500OnlineStatus(this));
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;


        internal static ParameterDependencies ParameterDependencies
        {
            get
            {
                // Result blocks the caller until the background load ends; if the load threw,
                // Result rethrows it wrapped in an AggregateException.
                return m_ParameterTask.Result.Item2;
            }
        }

        public static ParameterSet ParameterSet
        {
            get
            {
                return m_ParameterTask.Result.Item1;
            }
        }

        
        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            get
            {
                // IsCompleted is also true when the task faulted, so true here does not guarantee
                // that ParameterSet will return a value.
                return m_ParameterTask.IsCompleted;
            }
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }
        public ATC6500LayoutType LayoutType
        {
            get { return GetLayoutType(); }
        }

        /// <summary>
        /// The current language is read on the initializing thread and captured by the lambda, so
        /// the background load uses the language in effect when the type is first touched.
        /// </summary>
        static ATC6500Device()
        {
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() => ProjectItem.InitializeParameterData(currentLanguage, "ATC6500"));
            DeviceFactory.Add(TypeId.ATC6500, () =>
            {
                var device = new ATC6500Device();
                // Each new device is initialized from the shared ParameterSet, so creating one
                // blocks until the background load has finished.
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// Empty on purpose: calling any static member forces the static constructor to run, which
        /// registers the factory entry.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        /// <summary>
        /// Asks DeviceFactory for a new instance; the static constructor registered the creation
        /// lambda for TypeId.ATC6500.
        /// </summary>
        public static ATC6500Device NewItem()
        {
            return DeviceFactory.GetNewItem<ATC6500Device>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // An override registered under this key takes precedence; a null result or one that is
            // not a DeviceAction falls back to the standard ATC6500DeviceAction.
            var action = DependencyLookup.Get("StandardDeviceActionATC6500", new object[] { this }) as DeviceAction;
            if (action == null)
            {
                action = new Action.ATC6500DeviceAction(this, "Standard");
            }
            return action;
        }

        private ATC6500LayoutType GetLayoutType()
        {
            // Reads SystemLayout as an int, e.g. 2 maps to TB_C; any value outside 0 to 4 gives
            // Unsupported.
            var systemLayout = ParameterSetProperties.Get<IProperty>("SystemLayout").Value.ToInt();
            switch (systemLayout)
            {
                case 0:
                    return ATC6500LayoutType.Default;
                case 1:
                    return ATC6500LayoutType.TB_B;
                case 2:
                    return ATC6500LayoutType.TB_C;
                case 3:
                    return ATC6500LayoutType.TB_D;
                case 4:
                    return ATC6500LayoutType.NPL;
                default:
                    return ATC6500LayoutType.Unsupported;
            }
        }
    }
}
