/*
 * Turns a stored choice of what to do about parameter-set differences into an option object that
 * gives the checker status, the enum value to save, and the text shown to the user. Create picks
 * one of four option classes by enum value. Each class has fixed values: Result is the status,
 * SerializableResult is the enum value that creates it again, and ToString gives the localized
 * label.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MassOperationOptions
{
    /// <summary>
    /// Maps the serializable option enum to an option object used when parameter-set differences
    /// appear during a bulk operation.
    /// </summary>
    public class MassOperationConsistencyCheckerOptionFactory : IMassOperationConsistencyCheckerOptionFactory
    {
        /// <summary>
        /// Each call returns a new instance. An enum value that no case matches leaves checkOption
        /// null, so callers get null back and must check for it.
        /// </summary>
        public IMassOperationConsistencyCheckOption Create(MassOperationConsistencyCheckOption option)
        {
            // Starting as null means any value outside the four listed cases returns null and
            // never throws.
            IMassOperationConsistencyCheckOption checkOption = null;

            // The "as" casts always succeed, because every listed class implements
            // IMassOperationConsistencyCheckOption.
            switch (option)
            {
                case MassOperationConsistencyCheckOption.None:
                    // Example: Create(None) gives an object whose Result is ContinueWithoutSync
                    // and whose SerializableResult is None, so it reports the value it was built
                    // from.
                    checkOption = new MassOperationConsistencyCheckOptionNone() as IMassOperationConsistencyCheckOption;
                    break;
                case MassOperationConsistencyCheckOption.Cancel:
                    checkOption = new MassOperationConsistencyCheckOptionCancel() as IMassOperationConsistencyCheckOption;
                    break;
                case MassOperationConsistencyCheckOption.LoadFromDevice:
                    checkOption = new MassOperationConsistencyCheckOptionLoadDifferencesFromDevice() as IMassOperationConsistencyCheckOption;
                    break;
                case MassOperationConsistencyCheckOption.LoadToDevice:
                    checkOption = new MassOperationConsistencyCheckOptionLoadDifferencesToDevice() as IMassOperationConsistencyCheckOption;
                    break;
            }

            return checkOption;
        }
    }

    /// <summary>
    /// Aborts the bulk operation when differences are found.
    /// </summary>
    public class MassOperationConsistencyCheckOptionCancel : IMassOperationConsistencyCheckOption
    {
        /// <summary>
        /// The checker strategy reads this status. Cancel stops the run instead of syncing or
        /// continuing.
        /// </summary>
        public ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Result
        {
            get
            {
                return ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.Cancel;
            }
        }

        /// <summary>
        /// This matches the enum case that builds this class, so a saved value passed back to
        /// Create gives an equivalent option.
        /// </summary>
        public MassOperationConsistencyCheckOption SerializableResult
        {
            get
            {
                return MassOperationConsistencyCheckOption.Cancel;
            }
        }

        /// <summary>
        /// The text shown in the choice list comes from a localized resource.
        /// </summary>
        public override string ToString()
        {
            return Resource.MassOperationConsistencyCheckOptionCancel;
        }
    }

    /// <summary>
    /// Both load directions return SyncAndContinue; the direction can only be told apart through
    /// SerializableResult.
    /// </summary>
    public class MassOperationConsistencyCheckOptionLoadDifferencesFromDevice : IMassOperationConsistencyCheckOption
    {
        public ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Result
        {
            get
            {
                return ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.SyncAndContinue;
            }
        }

        public MassOperationConsistencyCheckOption SerializableResult
        {
            get
            {
                return MassOperationConsistencyCheckOption.LoadFromDevice;
            }
        }

        public override string ToString()
        {
            return Resource.MassOperationConsistencyCheckOptionLoadDifferencesFromDevice;
        }
    }

    /// <summary>
    /// This is the to-device side of the pair. Its Result is SyncAndContinue, the same as the
    /// from-device option, and only SerializableResult and the label are different.
    /// </summary>
    public class MassOperationConsistencyCheckOptionLoadDifferencesToDevice : IMassOperationConsistencyCheckOption
    {
        public ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Result
        {
            get
            {
                return ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.SyncAndContinue;
            }
        }

        public MassOperationConsistencyCheckOption SerializableResult
        {
            get
            {
                return MassOperationConsistencyCheckOption.LoadToDevice;
            }
        }

        public override string ToString()
        {
            return Resource.MassOperationConsistencyCheckOptionLoadDifferencesToDevice;
        }
    }

    /// <summary>
    /// Continues without synchronizing the differences.
    /// </summary>
    public class MassOperationConsistencyCheckOptionNone : IMassOperationConsistencyCheckOption
    {
        public ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Result
        {
            get
            {
                // ContinueWithoutSync lets the operation go on and leaves the found differences as
                // they are.
                return ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.ContinueWithoutSync;
            }
        }

        public MassOperationConsistencyCheckOption SerializableResult
        {
            get
            {
                return MassOperationConsistencyCheckOption.None;
            }
        }

        /// <summary>
        /// The label comes from the resource at call time, so it follows the current resource
        /// culture.
        /// </summary>
        public override string ToString()
        {
            return Resource.MassOperationConsistencyCheckOptionNone;
        }
    }
}
