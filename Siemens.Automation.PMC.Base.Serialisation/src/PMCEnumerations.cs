/*
 * Groups the enums used across serialisation as nested types, so they are written as
 * PMCEnumerations.X. In each enum None is 0, the real members start at 100, and Unknown sits at
 * 2147483646, above all of them.
 */
namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Serialisation constants
    /// </summary>
    public class PMCEnumerations
    {
        /// <summary>
        /// PMCFileLocation.Identify reports itself as FileSystem.
        /// </summary>
        public enum PMCSerialisationPartner
        {
            None = 0,
            Server = 100,
            ClientPowerControl = 101,
            ClientPowerView = 102,
            HMI = 103,
            FileSystem = 104,
            Driver = 105,
            Content = 106,
            Call = 107,
            DOM = 108,
            PMCSFile = 109,
            Unknown = 2147483646
        };

        /// <summary>
        /// PMCFileLocation stamps PowerControlProject on every content it reads from disk.
        /// </summary>
        public enum PMCContentType
        {
            None = 0,
            PowerControlProject = 100,
            PowerControlProjectData = 101,
            PMCProject20 = 102,
            CallingParamtersAndResult = 200,
            Unknown = 2147483646
        };

        /// <summary>
        /// PMCSaveLoadAction.ExecuteImpl sets DotNetBinary here and Project from PMCPropagatorType
        /// before it creates its serialiser and propagator.
        /// </summary>
        public enum PMCSerialiserType
        {
            None = 0,
            DotNetBinary = 100,
            DotNetXml = 101,
            PmcBinary = 102,
            RemoteMethodCalling = 103,
            PMCProject20BinarySerialiser = 104,
            Unknown = 2147483646
        };

        /// <summary>
        /// PMCSession starts in OK rather than None.
        /// </summary>
        public enum PMCSessionState
        {
            None = 0,
            OK = 100,
            Incomplete = 101,
            Prepared = 102,
            Unknown = 2147483646
        };

        public enum PMCPropagatorType
        {
            None = 0,
            Project = 100,
            Calling = 101,
            Unknown = 2147483646
        };

        public enum PMCVMExecuteResult
        {
            None = 0,
            OK = 100,
            NoReceiver = 101,
            ContentNotPropagatable = 102,
            Unknown = 2147483646
        }
    }
}
