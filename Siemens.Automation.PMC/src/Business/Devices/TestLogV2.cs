/*
 * Defines a device type whose parameter set and dependencies load once on a background task
 * started by the static constructor. The static properties block on that task's Result until
 * loading ends, while IsParameterSetLoaded checks without blocking. NewItem builds a new device
 * attached to a fresh in-memory project.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class TestLogV2 : Device
    {
        #region Constants and Fields

        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

        #endregion

        #region Properties

        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        #endregion

        #region Constructors and Destructors

        static TestLogV2()
        {
            // Read on the initializing thread so the task loads in the language current at type
            // initialization.
            var currentLanguage = Languages.GetCurrentLanguage();

            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(
                () => { return InitializeParameterData(currentLanguage, "TestLogV2"); });
        }

        /// <summary>
        /// Calling it runs the static constructor if it has not run yet, which starts the
        /// background load.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        public static TestLogV2 NewItem()
        {
            var project = new Project(new StorageInMemory());
            var d = new TestLogV2()
            {
                ID = Guid.NewGuid()
            };
            // Blocks until loading ends; a failed load surfaces here as an AggregateException from
            // Result.
            d.InitializeNewDevice(ParameterSet);
            d.Handle = new ProjectItemHandle(project.Index, null, ObjectId.Empty, "DUMMY", TypeId.Project);
            return d;
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        #endregion
    }
}
