/*
 * Writes selected project devices into a semicolon-separated CSV file for an external tool and
 * reports the outcome through trace messages and dialogs. Export keeps only devices that have a
 * known target type name and a TCP path, either direct or through a gateway chain, and warns about
 * the rest. It then runs ExportCore under the progress token and reports success or failure.
 * ExportCore writes a header row and one row per device, and each column comes from a helper that
 * may walk up gateway parents. Export fills m_Folders, which GetTopFolderName reads, so Export
 * must run before the row helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    internal class PowermanagerExport
    {
        internal void Export(IEnumerable<IProjectItemHandle> handles, string fileName, IFeedbackProgressToken progressToken)
        {
            // Rule: All Power Manager FilNames must start with PM_
            string modifiedName = fileName;
            // Only the file-name part is checked and prefixed, so out\data.csv becomes
            // out\PM_data.csv while the directory stays the same.
            if (!Path.GetFileName(fileName).StartsWith("PM_"))
            {
                modifiedName = Path.Combine(Path.GetDirectoryName(fileName), "PM_" + Path.GetFileName(fileName));
            }

            // A handle is exported only if GetPowerManagerName gives a non-empty name and
            // IsTcpConnected finds TCP on the device or on a gateway ancestor.
            IProjectItemHandle[] handlesToExport = handles
                .Where(x => GetPowerManagerName(x).IsNotNullOrEmpty())
                    .Where(IsTcpConnected).ToArray();

            // Project and folder handles are neither exported nor reported as skipped.
            IProjectItemHandle[] skippedHandles = handles.Where(x => !handlesToExport.Contains(x) && (x.TypeId != TypeId.Project) && (x.TypeId != TypeId.Folder)).ToArray();

            // Only folders that were themselves part of the selection can supply the area column
            // in GetTopFolderName.
            m_Folders = handles.Where(x => x.TypeId == TypeId.Folder).ToList();

            // Checks the raw names before GetNameOf rewrites them; the resulting warning dialog
            // appears only after a successful export.
            bool deviceLongerThan40 = (handlesToExport.Any(x => x.Name.Length > 40)); 

            if (skippedHandles.Length > 0)
            {
                string deviceNames = "";
                // Names are joined with a trailing space, so A and B give "A B "; selecting the
                // trace entry marks the skipped items.
                skippedHandles.ForEach(x => deviceNames = deviceNames + x.Name + " ");
                FeedbackHandler.Trace(() => { return String.Format(Resource.WarningMsgNotPowermanagerDevices_CAT_MESSAGE, deviceNames); }, () =>
                {
                    CommandProcessor.Instance.Do(new CommandMarkItems(skippedHandles));
                }, null, () => TraceMessageType.Warning);
            }

            if (handlesToExport.Length == 0)
            {
                // With nothing to write, the dialog is shown through a Send on the main context,
                // and the method returns before any file is created.
                CommandProcessor.Instance.MainContext.Send(() =>
                {
                    FeedbackHandler.Show(Resource.ErrorMsgNoSupportedDeviceFoundForPowermanager_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK,
                        PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                });

                return;
            }

            bool isValid = true;

            // One exporter collects the header and every device row with ';' as the separator,
            // then writes them in a single Export call.
            ICsvExporter exporter = new CsvExporter(null, null, ";", true);

            // The work counts as one step per device plus one. Any exception from ExportCore is
            // swallowed and only clears isValid, which is read after Start returns.
            progressToken.Start(handlesToExport.Length + 1, 100, 
                () =>
                        {
                            try
                            {
                                ExportCore(handlesToExport, exporter, modifiedName);
                            }
                            catch
                            {
                                isValid = false;
                            }
                        });

            if (isValid)
            {
                // A fresh names list replays the same GetNameOf sequence as
                // ExportProjectItemsToPM, so the message lists the same sanitized and suffixed
                // names that went into the file.
                List<string> names = new List<string>();

                string deviceNames = "";

                foreach ( var h in handlesToExport) {
                    deviceNames = deviceNames + GetNameOf(h.Name, names) + " ";
                }
                var deviceNamesCopy = deviceNames;
                FeedbackHandler.Trace(() =>
                {
                    return String.Format(Resource.MsgExportedToPowermanager_CAT_MESSAGE, deviceNamesCopy, modifiedName);
                }, () =>
                {
                    CommandProcessor.Instance.Do(new CommandMarkItems(handlesToExport));
                }, null, null);
            }
            else
            {
                // The failure trace appends the target file name in parentheses and has no
                // selection action.
                FeedbackHandler.Trace(() =>
                {
                    return Resource.ErrorMsgDuringTdTestDataExport_CAT_MESSAGE + "(" + modifiedName + ")";
                }, null);
            }
            if (isValid && deviceLongerThan40)
            {
                FeedbackHandler.Show(Resource.ErrorMsgDeviceNameLengthGt40_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }

        }

        protected void ExportCore(IProjectItemHandle[] handles, ICsvExporter csvExporter, String fileName)
        {
            // The header is added first so that it becomes the first CSV row.
            csvExporter.AddRow(m_Header);
            ExportProjectItemsToPM(csvExporter, handles, fileName);
        }

        private void ExportProjectItemsToPM(ICsvExporter exporter, IProjectItemHandle[] handlesToExport, string fileName)
        {
            List<string> names = new List<string>();

            foreach (var d in handlesToExport)
            {
                // Column order matches m_Header: name, type, area, IP address, gateway flag, unit
                // address, frame and port.
                List<string> row = new List<string > { 
                    GetNameOf(d.Name, names),
                    GetPowerManagerName(d),
                    GetTopFolderName(d),
                    GetIPAddressOf(d),
                    GetGatewayOf(d),
                    GetUnitAddressOf(d),
                    GetFrameOf(d),
                    GetPortOrGatewayPortOf(d)
                };
                exporter.AddRow(row);
            }
            // The file is written only after every row is built, so an exception in any column
            // helper stops this call before anything is written.
            exporter.Export(fileName, false);
        }

        protected string GetTopFolderName(IProjectItemHandle handle)
        {
            IProjectItemHandle topFolder = null;
            // Walks from the direct parent up to, but not including, the project. Each matching
            // folder overwrites topFolder, so the outermost selected folder wins. For
            // Project/Plant/Hall/Device with Plant and Hall selected the result is Plant; with
            // only Hall selected it is Hall; with neither it is an empty string.
            for (IProjectItemHandle parent = handle.GetParent(); parent != null && parent.TypeId != TypeId.Project; parent = parent.GetParent())
            {
                if (parent.TypeId == TypeId.Folder && m_Folders.Contains(parent))
                {
                    topFolder = parent;
                }
            }
            if (topFolder == null)
            {
                return String.Empty;
            }
            return topFolder.Name;
        }
        protected List<IProjectItemHandle> m_Folders;

        protected string[] m_Header = {
                                      Resource.PowerManagerExport_DP_name, 
                                      Resource.PowerManagerExport_DP_type,
                                      Resource.PowerManagerExport_area,
                                      Resource.PowerManagerExport_IP_address,
                                      Resource.PowerManagerExport_gateway, 
                                      Resource.PowerManagerExport_unit_address,
                                      Resource.PowerManagerExport_frame,
                                      Resource.PowerManagerExport_port
                                  };

        /// <summary>
        /// Replaces every character that is not an ASCII letter or digit with an underscore, e.g.
        /// "PAC 1/A" becomes "PAC_1_A". A repeated name gets a suffix counting the earlier names
        /// that start with it, raised until the name is unique, e.g. the second "PAC_1_A" becomes "PAC_1_A_1".
        /// </summary>
        private static String GetNameOf(String name, List<String> names)
        {
            string returnName = "";
            name.ForEach((x) => {
                           int charCode = x;
                           if ( ( (charCode >= 65 && charCode <= 90) || (charCode >= 97 && charCode <= 122) || (char.IsDigit(x)) )  ) {
                               returnName += x;
                           } else {
                               returnName += "_";
                           }
                        });


            if (names.Contains(returnName))
            {
                // The count also includes longer names that share the prefix, so with X and XY
                // already present, a second X becomes X_2, not X_1.
                int suffix = names.Count(x => x.StartsWith(returnName));
                while (names.Contains(returnName + "_" + suffix))
                {
                    suffix++;
                }
                returnName = returnName + "_" + suffix;
            }
            names.Add(returnName);
            return returnName;
        }

        /// <summary>
        /// Recurses through gateway parents until a TCP-connected one is found or the chain ends
        /// with a null parent.
        /// </summary>
        private bool IsTcpConnected( IProjectItemHandle projectItemHandle ) {
            if (projectItemHandle.Communication.IsTcp) {
                return true;
            }

            IProjectItemHandle gateway = projectItemHandle.GetGatewayParent();
            if (gateway != null  && IsTcpConnected(gateway)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A directly TCP-connected device reports its own port; any other device reports the
        /// gateway port found along its gateway chain.
        /// </summary>
        private string GetPortOrGatewayPortOf(IProjectItemHandle projectItemHandle)
        {
            if (projectItemHandle.Communication.IsTcp)
            {
                return projectItemHandle.Communication.Tcp.Port.ToString(CultureInfo.InvariantCulture);
            }
            return GetGatewayPortOf(projectItemHandle);
        }

        /// <summary>
        /// For a serial device this climbs to the first TCP-connected gateway and returns that
        /// gateway's GatewayPort. Rows are built only for handles that passed IsTcpConnected, so
        /// such an ancestor exists.
        /// </summary>
        private string GetGatewayPortOf(IProjectItemHandle projectItemHandle)
        {
            if (projectItemHandle.Communication.IsTcp)
            {
                return projectItemHandle.Communication.Tcp.GatewayPort.ToString(CultureInfo.InvariantCulture);
            }
            return GetGatewayPortOf(projectItemHandle.GetGatewayParent());
        }

        protected string GetFrameOf( IProjectItemHandle projectItemHandle ) {
            // A device without a gateway parent, a serial device using the GatewayModbus protocol,
            // or one whose DeviceInterface is 5 is written as tcp; every other gateway-connected
            // device is written as rtu.
            if ( ( projectItemHandle.GetGatewayParent() == null ) || ( projectItemHandle.Communication.Rs485.Protocol == SerialProtocolType.GatewayModbus )
                || ( projectItemHandle.Communication.DeviceInterface == 5 ) ) {
                return "tcp";
            }
            return "rtu";
        }

        protected string GetUnitAddressOf(IProjectItemHandle projectItemHandle)
        {
            // A directly connected device gets unit address 0; behind a gateway, its Modbus
            // address is used.
            if (projectItemHandle.GetGatewayParent() == null)
            {
                return "0";
            }
            return projectItemHandle.Communication.ModbusAddress.ToString();
        }

        protected string GetGatewayOf(IProjectItemHandle projectItemHandle)
        {
            if (projectItemHandle.GetGatewayParent() != null)
            {
                return "TRUE";
            }
            return "FALSE";
        }

        private string GetIPAddressOf(IProjectItemHandle projectItemHandle)
        {
            // Uses the device's own host address if it is set, otherwise the nearest gateway
            // ancestor's; if there is neither, it formats the device's own unset address.
            if ( projectItemHandle.Communication.Tcp.HostAddress.IsSet ) {
                return projectItemHandle.Communication.Tcp.HostAddress.GetIpAddress().ToString();
            }

            IProjectItemHandle gateway = projectItemHandle.GetGatewayParent();
            if ( gateway != null ) {
                return GetIPAddressOf(gateway);
            }
            return projectItemHandle.Communication.Tcp.HostAddress.GetIpAddress().ToString();
        }

        internal static String GetPowerManagerName(IProjectItemHandle projectItemHandle)
        {
            // An empty result means the type has no target name, and Export then leaves the handle
            // out.
            if (projectItemHandle.TypeId == TypeId.PAC1200)
                return "pmDevPAC1200";
            if (projectItemHandle.TypeId == TypeId.PAC1500)
                return "pmDevPAC1500";
            if (projectItemHandle.TypeId == TypeId.PAC1600)
            {
                // The ?. operator yields null when there is no Variant property, which leaves
                // pac1600Variant empty.
                var variant = projectItemHandle.GetBody().GetProperty<IProperty>("Variant")?.Value.ToString();
                var pac1600Variant = string.Empty;
                if (!string.IsNullOrEmpty(variant))
                    pac1600Variant = variant.TrimStart(new[] { '7', 'K', 'T' });
                switch (pac1600Variant)
                {
                    case "1651":
                    case "1652":
                        pac1600Variant = "1651";
                        break;
                    case "1661":
                    case "1662":
                        pac1600Variant = "1661";
                        break;
                    case "1665":
                    case "1666":
                        pac1600Variant = "1665";
                        break;

                    default:
                        pac1600Variant = string.Empty;
                        break;
                }

                return "pmDevPAC" + pac1600Variant;
            }

            if (projectItemHandle.TypeId == TypeId.PAC2200)
                return "pmDevPAC2200";
            if (projectItemHandle.TypeId == TypeId.PAC3100)
                return "pmDevPAC3100";
            if (projectItemHandle.TypeId == TypeId.PAC3200)
                return "pmDevPAC3200";
            if (projectItemHandle.TypeId == TypeId.PAC3200T)
                return "pmDevPAC3200T";
            if (projectItemHandle.TypeId == TypeId.PAC4200)
                return "pmDevPAC4200";
            if (projectItemHandle.TypeId == TypeId.PAC5100)
                return "pmDevPAC5100";
            if (projectItemHandle.TypeId == TypeId.PAC5200)
                return "pmDevPAC5200";
            if (projectItemHandle.TypeId == TypeId.Sentron3VL)
                return "pmDev3VL";
            if (projectItemHandle.TypeId == TypeId.Sentron3WL)
                return "pmDev3WL";
            if (projectItemHandle.TypeId == TypeId.Sentron3WT)
                return "pmDev3WT";
            if (projectItemHandle.TypeId == TypeId.Sentron3VA)
            {
                // A 3VA device whose EtuType is not above 6 matches no branch here or below, so it
                // ends with an empty name.
                if (projectItemHandle.Communication.EtuType > 6 && projectItemHandle.Communication.EtuType > 8)
                    return "pmDev3VAETU8";
                if (projectItemHandle.Communication.EtuType > 6)
                    return "pmDev3VAETU5";
            }

            if (projectItemHandle.TypeId == TypeId.ATC6300)
                return "pmDevATC6300";
            if (projectItemHandle.TypeId == TypeId.ATC6500)
                return "pmDevATC6500";
            if (projectItemHandle.TypeId == TypeId.Sentron3WL10)
                return "pmDev3WL10";
            if (projectItemHandle.TypeId == TypeId.Sentron3VA27)
                return "pmDev3VA27";

            return "";
        }
    }
}
