using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using PcapDotNet.Core;
using PcapDotNet.Core.Extensions;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class PcapDotNetImpl : IPcapDotNet {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static IPcapDotNet s_Instance;
        private Task<Tuple<IPcapDotNetLivePacketDevice[], Tuple<string, string>[]>> m_InterfacesTask;

        public static IPcapDotNet Instance {
            get {
                if (s_Instance == null) {
                    // Install AssemblyResolve Delegate
                    AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                    s_Instance = new PcapDotNetImpl();
                }
                return s_Instance;
            }
        }

        void IPcapDotNet.Init() {
            try {
                InitTask();
            }
            catch (Exception x) {
                s_Logger.ErrorFormat("Could not load PcapDotNet {0}", x);
                // Restore to old AssemblyResolve Delegate
                AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
                s_Instance = new PcapDotNetNullObject();
            }
        }

        IEnumerable<IPcapDotNetLivePacketDevice> IPcapDotNet.GetInterfaces() {
            try {
                return m_InterfacesTask.Result.Item1;
            }
            catch (AggregateException ex) {
                s_Logger.WarnFormat("Caught AggregateException {0}", ex);
            }
            catch (Exception ex) {
                s_Logger.WarnFormat("Caught Exception{0}", ex);
            }
            return new IPcapDotNetLivePacketDevice[]{};
        }

        IEnumerable<Tuple<string, string>> IPcapDotNet.GetInterfacesInfo() {
            try {
                return m_InterfacesTask.Result.Item2;
            }
            catch (AggregateException ex) {
                s_Logger.ErrorFormat("Caught AggregateException {0}", ex);
            }
            catch (Exception ex) {
                s_Logger.ErrorFormat("Caught Exception{0}", ex);
            }
            return new Tuple<string, string>[]{};
        }

        System.Net.IPAddress IPcapDotNet.ResolveToIpAddress(string dcpInterface, string dnsName) {
            return new DcpResolver(dcpInterface).ResolveToIpAddress(dnsName);
        }

        private void InitTask() {
            m_InterfacesTask = Task<IPcapDotNetLivePacketDevice[]>.Factory.StartNew(() => {
                    try {
                        return LivePacketDevice.AllLocalMachine.Select(x => new PcapDotNetLivePacketDeviceImpl(x)).Cast<IPcapDotNetLivePacketDevice>().ToArray();
                    }
                    catch (InvalidOperationException ioe) {
                        s_Logger.WarnFormat("WinPcap is probably not installed: {0}", ioe);
                    }
                    return new IPcapDotNetLivePacketDevice[] {};
                })
                .ContinueWith(x => Tuple.Create(x.Result, x.Result.Select(y => y.GetNetworkInterface()).Where(y => y != null &&
                                                                                                                  y.Description.IsNotNullOrEmpty() &&
                                                                                                                  y.Id.IsNotNullOrEmpty()).Select(y => Tuple.Create(y.Description, y.Id)).ToArray()));
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e) {
            if (e.Name.StartsWith("PcapDotNet.", StringComparison.OrdinalIgnoreCase)) {
                var filePath = Path.Combine(PowerManagement.GetCurrentDirectory(), Environment.Is64BitProcess ? "x64" : "x86", e.Name.Substring(0, e.Name.IndexOf(',')) + ".dll");
                try {
                    return Assembly.LoadFile(filePath);
                }
                catch (Exception ex) {
                    s_Logger.WarnFormat("Could not load {0}: {1}", filePath, ex);
                }
            }
            return null;
        }
    }
}
