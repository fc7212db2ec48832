/*
 * Defines a device type whose parameter set and dependencies load on a background task started by
 * the static constructor, which also registers a TD500 factory with DeviceFactory. The static
 * properties block on that task until loading finishes, while IsParameterSetLoaded lets callers
 * check progress without blocking. Each instance holds test data that is replaced on construction
 * or reset.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD
{
    public class TDDevice : Device
    {
        #region Fields

        /// <summary>
        /// Shared by every instance and started once, in the static constructor.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        #endregion

        #region Properties

        /// <summary>
        /// Reading this blocks until loading completes; a faulted load rethrows here as an
        /// AggregateException.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        public TestDataRoot TestData { get;  private set; }

        #endregion

        #region Initialize

        static TDDevice()
        {
            // The language is read before the task starts, so loading uses whichever language is
            // current when the type is first touched.
            Language language = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() =>
                ProjectItem.InitializeParameterData(language, "TD"));

            DeviceFactory.Add(TypeId.TD500, () =>
            {
                var device = new TDDevice();
                // ParameterSet waits for the background load, so factory-created devices start
                // with fully loaded parameters.
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// The empty body is intentional: calling it only forces the static constructor to run,
        /// which starts loading early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        #endregion

        #region Creation

        public TDDevice()
        {
            ResetTestData(this);
        }

        public static TDDevice NewItem()
        {
            return DeviceFactory.GetNewItem<TDDevice>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered dependency wins only if it is a DeviceAction; null or any other type
            // falls back to a new standard action.
            var action = DependencyLookup.Get("StandardDeviceActionTestDevice", this) as DeviceAction ?? new TDDeviceAction(this, "Standard");

            return action;
        }

        #endregion

        #region Dependencies

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        #endregion

        #region ParameterSet

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        #endregion

        #region TestData

        /// <summary>
        /// The passed device, not necessarily this one, owns the new test data; the constructor
        /// passes this.
        /// </summary>
        public void ResetTestData(TDDevice device)
        {
            TestData = new TestDataRoot(device);
        }
        #endregion
    }
}
