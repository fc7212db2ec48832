/*
 * Provides a process-wide IPcapDotNet that is loaded by reflection from a DLL in the current
 * directory. When loading fails, it falls back to an object that does nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.IO;

using log4net;

namespace Siemens.Automation.PMC.Protocols.Dcp
{
    public class PcapDotNet
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Shared by all callers. Once any value is stored here, including the null object, the
        /// getter stops trying to load the DLL.
        /// </summary>
        private static IPcapDotNet s_Instance;

        public static IPcapDotNet Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    const string dllName = "Siemens.Automation.PMC.Dcp.dll";
                    const string typeName = "Siemens.Automation.PMC.Protocols.Dcp.PcapDotNetImpl";
                    const string propertyName = "Instance";

                    s_Logger.Info("Trying to load DCP assembly");
                    Assembly pcapDotNetAssembly = null;
                    try {
                        // A load failure is only logged; the assembly stays null, so the getter
                        // falls back to the null object.
                        pcapDotNetAssembly = Assembly.LoadFrom(Path.Combine(PowerManagement.GetCurrentDirectory(), dllName));
                    }
                    catch (Exception ex) {
                        s_Logger.ErrorFormat("Could not load Dcp.dll: {0}", ex);
                    }

                    if (pcapDotNetAssembly != null)
                    {
                        s_Logger.Info("Trying to get PcapDotNet type");
                        var pcapDotNetType = pcapDotNetAssembly.GetType(typeName);
                        if (pcapDotNetType != null)
                        {
                            s_Logger.Info("Trying to get instance");
                            var currentInstanceProperty = pcapDotNetType.GetProperty(
                                propertyName, 
                                BindingFlags.Static | BindingFlags.Public);

                            if (currentInstanceProperty != null)
                            {
                                // The as cast yields null when the property's value does not
                                // implement IPcapDotNet, which also leads to the fallback.
                                s_Instance = currentInstanceProperty.GetValue(null, null) as IPcapDotNet;
                            }
                        }
                    }
                }

                if (s_Instance == null)
                {
                    s_Logger.Info("Using null object");
                    // Example: with the DLL missing, the first get logs the error, stores this
                    // object and returns it; later gets return it without another load attempt.
                    s_Instance = new PcapDotNetNullObject();
                }

                return s_Instance;
            }
            set
            {
                // Replaces the cached instance; assigning null makes the next get try to load the
                // DLL again.
                s_Instance = value;
            }
        }
    }

    public class PcapDotNetNullObject : IPcapDotNet
    {
        void IPcapDotNet.Init()
        {
        }

        /// <summary>
        /// Returning no interfaces, and IPAddress.None from resolution, lets callers see an empty
        /// result instead of an exception.
        /// </summary>
        IEnumerable<IPcapDotNetLivePacketDevice> IPcapDotNet.GetInterfaces()
        {
            yield break;
        }

        IEnumerable<Tuple<string, string>> IPcapDotNet.GetInterfacesInfo()
        {
            yield break;
        }

        IPAddress IPcapDotNet.ResolveToIpAddress(string dcpInterface, string dnsName)
        {
            return IPAddress.None;
        }
    }
}
