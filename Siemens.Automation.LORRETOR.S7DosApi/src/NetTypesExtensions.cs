/// <summary>
/// The S7 Protocoll suite supports several types of networks.
/// </summary>
namespace Siemens.Automation.PMC.S7DosApi
{
    internal static class NetTypesExtensions
    {
        /// <summary>
        /// Returns a certain network type as the wording used as parameter in:
        /// 
        ///Lists the logdevices for a specific NetType, LogDevices are communication-interfaces
        ///like Tcpip, Isoonline etc. which are bound to the S7ONLINE access-point
        ///if 0 is passed the function lists the logdevices of ALL net-types
        ///The enumeration according to the net-type is stable as long as no
        ///changes of the system or communication configurations too to make the
        ///call_back indices invalid
        ///
        /// </summary>
        /// <param name="nettypes">The type of network, which should be used for the function</param>
        /// <returns>The type of network penetrated to the API in String structure</returns>
        internal static string GetNetType(this NetTypes nettypes)
        {
            // Each name here must match the net-type string the native API expects. Do not change
            // the spelling.
            switch (nettypes)
            {
                case NetTypes.Mpi: return "MPI";
                case NetTypes.L2: return "L2";
                case NetTypes.H1: return "H1";
                case NetTypes.S7Usb: return "S7USB";
                case NetTypes.Auto_Pro: return "AUTO_PRO";
                case NetTypes.Kbus: return "KBUS";
            }
            // NetTypes.All and any undefined enum value return null. Callers check for All before
            // appending a -NetType argument.
            return null;
        }
    }

    /// <summary>
    /// Often only MPI networks are supposed to be before. The range of application is with our device yet considerable wider. possible network types
    /// </summary>
    public enum NetTypes
    {
        /// <summary>
        /// Default value, use all net types
        /// </summary>
        All,

        /// <summary>
        /// Multi-point interface
        /// </summary>
        Mpi,

        /// <summary>
        /// Profibus
        /// </summary>
        L2,

        /// <summary>
        /// ISO Ethernet
        /// </summary>
        H1,

        /// <summary>
        /// Network type USB
        /// </summary>
        S7Usb,

        /// <summary>
        /// Network type AUTO_PRI
        /// </summary>
        Auto_Pro,

        /// <summary>
        /// KBus
        /// </summary>
        Kbus,
    }
}
