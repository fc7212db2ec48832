/*
 * Reads and writes the settings of one board through two layers: most values go through
 * OpcInterfaceManager.ReadFromDll or WriteToDll, with EP1613 for network and configuration items
 * and DIAG1613 for diagnosis and trace items. LLDP and PNIO state go through EpaApiManager
 * instead, either as metadata or as a registry value depending on PROCESSOR_ARCHITECTURE. Every
 * accessor reports its status through an out error code rather than by throwing, and most also
 * write a log line. GetDeviceDetails finds the matching EthernetDeviceDetails; on AMD64 it first
 * calls UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard, whose result it stores in the public
 * s7DosNdisInfo field. GetCompleteName builds on GetDeviceDetails and returns the device name, or
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationSettings.CPUtils.S7Interfaces;
using System.Management;
using Siemens.Common;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Adds to CP the accessors for a board's network parameters, diagnosis values and adapter
    /// identity. Every OPC item path comes from the inherited GetOpcInterfaceParameter, and the
    /// registry and metadata calls use the inherited Unit.
    /// </summary>
    public class CPIE : CP
    {
        /// <summary>
        /// Holds the result of the last board enumeration. Only GetDeviceDetails assigns it, on its
        /// AMD64 branch, and each such call overwrites it. Until then it is the default struct,
        /// with all strings null and state 0.
        /// </summary>
        public S7DosNdisInfo s7DosNdisInfo;
        /// <summary>
        /// Backing fields for TcpLogDevice and IsoLogDevice. The getters are public, but the
        /// internal setters let only code in this assembly assign them.
        /// </summary>
        private LogDeviceIE m_TcpLogDevice;
        private LogDeviceIE m_IsoLogDevice;


        public LogDeviceIE TcpLogDevice
        {
            get { return m_TcpLogDevice; }
            internal set { m_TcpLogDevice = value; }
        }
        
        public LogDeviceIE IsoLogDevice
        {
            get { return m_IsoLogDevice; }
            internal set { m_IsoLogDevice = value; }
        }
        
        /// <summary>
        /// Passes everything on to CP and adds no state of its own, so the log devices and
        /// s7DosNdisInfo start at their defaults.
        /// </summary>
        public CPIE(string name, int board, string deviceId, string device, string adapter) 
            : base(name, board, deviceId, device, adapter)
        {

        }

        #region OPC-Interface access

        #region Get/Set-Methods to EP1613
        /// <summary>
        /// Reads the MAC address item from EP1613. Convert.ToString turns a null return into an
        /// empty string, so callers should check error rather than test the string for null.
        /// </summary>
        public string GetMACAddr(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_MACAddr", GetOpcInterfaceParameter("MACAddr"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetMACAddr via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Writes the given string to the same item that GetMACAddr reads. The log line is written
        /// whatever error comes back.
        /// </summary>
        public void SetMACAddr(string value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_MACAddr", GetOpcInterfaceParameter("MACAddr"), value,out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetMACAddr via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Unlike GetMACAddr, this calls ToString directly on the returned object, so a null return
        /// would raise NullReferenceException instead of giving an empty string.
        /// </summary>
        public string GetNetParams(out int error)
        {
            string result = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_NetParams", GetOpcInterfaceParameter("NetParams"), out error, true).ToString();
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetNetParams via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Writes the network parameter string to the item that GetNetParams reads.
        /// </summary>
        public void SetNetParams(string value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_NetParams", GetOpcInterfaceParameter("NetParams"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetNetParams via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Convert.ToBoolean gives false for a null return and parses strings such as "True". A
        /// string it cannot parse raises FormatException instead of setting error.
        /// </summary>
        public Boolean GetAdjustClock(out int error)
        {
            Boolean result = Convert.ToBoolean(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_AdjustClock", GetOpcInterfaceParameter("AdjustClock"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetAdjustClock via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }


        /// <summary>
        /// Writes the flag as a Boolean value, not as text.
        /// </summary>
        public void SetAdjustClock(Boolean value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_AdjustClock", GetOpcInterfaceParameter("AdjustClock"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetAdjustClock via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Returns the converted value without writing a log line.
        /// </summary>
        public Boolean GetKeepAliveOn(out int error)
        {
            return Convert.ToBoolean(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_KeepAliveOn", GetOpcInterfaceParameter("KeepAliveOn"), out error, true));
        }

        public void SetKeepAliveOn(Boolean value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_KeepAliveOn", GetOpcInterfaceParameter("KeepAliveOn"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetKeepAliveOn via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Gives the IP address as one Int32; Convert.ToInt32 turns a null return into 0. SetIPAddr
        /// writes the same item, so a value read here can be written back unchanged.
        /// </summary>
        public Int32 GetIPAddr(out int error)
        {
            Int32 result = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_IPAddr", GetOpcInterfaceParameter("IPAddr"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetIPAddr via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// On AMD64 this reads the "LLDP" metadata of Unit; on other architectures it reads the
        /// "Active" registry value for Unit. The result is true only when the text matches the
        /// expected "on" value.
        /// </summary>
        public Boolean GetLLDPstate(out int error)
        {
            Boolean result;
            
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                // Lowercasing first means "True", "TRUE" and "true" all give true; any other text,
                // such as "1", gives false.
                result = ("true" == EpaApiManager.PgspGetMetaData(this.Unit, "data", null, "LLDP", out error).ToLower());
            }
            else
            {
                // This comparison is exact and case-sensitive, so "yes" or "Yes" gives false; only
                // "YES" gives true.
                result = ("YES" == EpaApiManager.PgspGetRegKey("SOFTWARE\\Siemens\\SINEC\\LLDP", this.Unit, "Active", out error));
            }

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetLLDPstate via EpaApiManager: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Writes the same store that GetLLDPstate reads, so a value set here reads back unchanged.
        /// On AMD64 it writes "true" or "false" typed as "bool"; elsewhere it writes "YES" or "NO".
        /// </summary>
        public void SetLLDPstate(Boolean value, out int error)
        {
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                string resultAsString = value ? "true" : "false";
                EpaApiManager.PgspSetMetaData(this.Unit, null, "LLDP", resultAsString, "bool", out error);
            }
            else
            {
                string resultAsString = value ? "YES" : "NO";
                EpaApiManager.PgspSetRegKey("SOFTWARE\\Siemens\\SINEC\\LLDP", this.Unit, "Active", resultAsString ,out error);
            }
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetLLDPstate via EpaApiManager: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// The stored flag means the opposite of the result, so the comparison is negated. For
        /// example, "TCP_Adapter" = "true" gives false, and a registry "Disabled" of "NO", or any
        /// text other than "YES", gives true.
        /// </summary>
        public Boolean GetPNIOstate(out int error)
        {
            Boolean result;
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                // ToLower runs on the returned text before the comparison, just as in
                // GetLLDPstate.
                result = !("true" == EpaApiManager.PgspGetMetaData(this.Unit, "data", null, "TCP_Adapter", out error).ToLower());
            }
            else
            {
                // This reads the "Disabled" value under the same registry key as the LLDP flag,
                // and the comparison is case-sensitive.
                result = !("YES" == EpaApiManager.PgspGetRegKey("SOFTWARE\\Siemens\\SINEC\\LLDP", this.Unit, "Disabled", out error));
            }
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetPNIOstate via EpaApiManager: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Mirrors GetPNIOstate by inverting before the write. For example, value true writes
        /// "false" to TCP_Adapter on AMD64, or "NO" to Disabled elsewhere, so GetPNIOstate reads
        /// true again.
        /// </summary>
        public void SetPNIOstate(Boolean value, out int error)
        {

            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                string resultAsString = value ? "false" : "true";
                EpaApiManager.PgspSetMetaData(this.Unit, null, "TCP_Adapter", resultAsString, "bool", out error);
            }
            else
            {
                string resultAsString = value ? "NO" : "YES";
                EpaApiManager.PgspSetRegKey("SOFTWARE\\Siemens\\SINEC\\LLDP", this.Unit, "Disabled", resultAsString, out error);
            }

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetPNIOstate via EpaApiManager: {0}, error = {1}", Convert.ToString(value), error);

        }

        /// <summary>
        /// Writes the Int32 address to the item that GetIPAddr reads, in the same numeric form.
        /// </summary>
        public void SetIPAddr(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_IPAddr", GetOpcInterfaceParameter("IPAddr"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetIPAddr via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Read as an Int32, like the IP address; SetSubnetMask writes the same item back.
        /// </summary>
        public Int32 GetSubnetMask(out int error)
        {
            Int32 result = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_SubnetMask", GetOpcInterfaceParameter("SubnetMask"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetSubnetMask via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Writes the mask to the item that GetSubnetMask reads.
        /// </summary>
        public void SetSubnetMask(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_SubnetMask", GetOpcInterfaceParameter("SubnetMask"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetSubnetMask via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Read as an Int32, like the address and the mask.
        /// </summary>
        public Int32 GetDefaultGateway(out int error)
        {
            Int32 result = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_DefaultGateway", GetOpcInterfaceParameter("DefaultGateway"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDefaultGateway via EPxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Writes the gateway to the item that GetDefaultGateway reads.
        /// </summary>
        public void SetDefaultGateway(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_DefaultGateway", GetOpcInterfaceParameter("DefaultGateway"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetDefaultGateway via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Write-only: this class has no matching getter for the FW_Load item.
        /// </summary>
        public void SetFWLoad(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_FW_Load", GetOpcInterfaceParameter("FW_Load"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetFWLoad via EPxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }
        #endregion

        #region Get Methods to DIAG1613

        /// <summary>
        /// The diagnosis accessors use the DIAG1613 identifier, and each parameter path starts with
        /// "Diagnosis.". Their log text names the diagnosis DLL instead of EPxxxx.dll.
        /// </summary>
        public string GetFW_MACAddr(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_FW_MACAddr", GetOpcInterfaceParameter("Diagnosis.FW_MACAddr"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFW_MACAddr via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public string GetFW_NetParams(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_FW_NetParams", GetOpcInterfaceParameter("Diagnosis.FW_NetParams"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFW_NetParams via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public string GetFW_TimeDate(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_FW_TimeDate", GetOpcInterfaceParameter("Diagnosis.FW_TimeDate"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFW_TimeDate via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public string GetHW_Version(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_HW_Version", GetOpcInterfaceParameter("Diagnosis.HW_Version"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetHW_Version via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public string GetFW_Version(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_FW_Version", GetOpcInterfaceParameter("Diagnosis.FW_Version"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFW_Version via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public string GetFile_Version(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_File_Version", GetOpcInterfaceParameter("Diagnosis.File_Version"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFile_Version via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// Write-only Boolean item with no matching getter here.
        /// </summary>
        public void SetFW_ReadTrace(Boolean value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_FW_ReadTrace", GetOpcInterfaceParameter("Diagnosis.FW_ReadTrace"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetFW_ReadTrace via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// GetTraceFile and SetTraceFile share one item, read and written as a string.
        /// </summary>
        public string GetTraceFile(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceFile", GetOpcInterfaceParameter("Diagnosis.TraceFile"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetTraceFile via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public void SetTraceFile(string value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceFile", GetOpcInterfaceParameter("Diagnosis.TraceFile"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetTraceFile via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Trace flags are read and written as an int.
        /// </summary>
        public int GetTraceFlags(out int error)
        {
            int result = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceFlags", GetOpcInterfaceParameter("Diagnosis.TraceFlags"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetTraceFlags via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public void SetTraceFlags(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceFlags", GetOpcInterfaceParameter("Diagnosis.TraceFlags"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetTraceFlags via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        /// <summary>
        /// Trace length is read and written as an int; like the other accessors, SetTraceLen does
        /// no range check of its own.
        /// </summary>
        public int GetTraceLen(out int error)
        {
            int result = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceLen", GetOpcInterfaceParameter("Diagnosis.TraceLen"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetTraceLen via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        public void SetTraceLen(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_TraceLen", GetOpcInterfaceParameter("Diagnosis.TraceLen"), value, out error);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: SetTraceLen via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(value), error);
        }

        public string GetDrv_Version(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_Drv_Version", GetOpcInterfaceParameter("Diagnosis.Drv_Version"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDrv_Version via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// The temperature comes back as text, not as a number.
        /// </summary>
        public string GetTemperature(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_Temperature", GetOpcInterfaceParameter("Diagnosis.Temperature"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetTemperature via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        /// <summary>
        /// The power-on time is also returned as text.
        /// </summary>
        public string GetPowerOnTime(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_PowerOnTime", GetOpcInterfaceParameter("Diagnosis.PowerOnTime"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetPowerOnTime via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }
        #endregion

        #region Get Methods to DIAG1628

        /// <summary>
        /// Reads the CP1628 item through the DIAG1613 identifier and logs under the CP_UTILS_1613
        /// category, like the methods above.
        /// </summary>
        public string GetFW_CP1628_Flash_MACAddr(out int error)
        {
            string result = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1628_Flashed_MACAddresses", GetOpcInterfaceParameter("Diagnosis.FW_CP1628_Flash_MACAddr"), out error, true));
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetFW_CP1628_Flash_MACAddr via OpcIf.Diagxxxx.dll: {0}, error = {1}", Convert.ToString(result), error);
            return result;
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the details whose InstanceId equals this adapter's PnP instance id, or null. The
        /// search key hwId[0] and the expected id come from CPUtilities on non-AMD64 systems, or
        /// from board enumeration on AMD64. It throws only when the non-AMD64 lookup finds no
        /// hardware ids.
        /// </summary>
        public EthernetDeviceDetails GetDeviceDetails()
        {
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDeviceDetails");
            List<string> hwId = new List<string>();
            string pnpDeviceId = "";
            // isWin7 is true only when PROCESSOR_ARCHITECTURE is exactly "AMD64".
            bool isWin7 = (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64");
            if (!isWin7)
            {
                // The throw below means hwId has at least one entry by the time the loop reads
                // hwId[0].
                hwId = CPUtilities.GetDeviceHardwareIDs(Adapter);
                if ((hwId == null) || (hwId.Count == 0))
                {
                    LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "*CPIE: GetDeviceDetails: throw excp DEVICE_DETAILS_ERROR");
                    throw new Exception("DEVICE_DETAILS_ERROR");
                }
                // This id is what each candidate's InstanceId must equal for the search to
                // succeed.
                pnpDeviceId = CPUtilities.GetPnpDeviceId(Adapter);
            }
            else
            {
                // On AMD64 the hardware ids come from the board enumeration instead of from the
                // adapter. When no board matches, strHardwareInstanceId stays null and no details
                // are found.
                s7DosNdisInfo = UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard();
                // The braces after this early return form a plain block that always runs when an
                // instance id was found; they are not part of the if.
                if (s7DosNdisInfo.strHardwareInstanceId == null)
                    return null;
                {
                    string strHI = s7DosNdisInfo.strHardwareInstanceId;
                    // Worked case: "ROOT\\NDIS\\0003" splits into three parts: ROOT, NDIS and
                    // 0003.
                    string[] lstHI = strHI.Split('\\');
                    string sHI = string.Empty;

                    // With one part (no backslash), sHI stays empty, and the empty string becomes
                    // hwId[0].
                    if (lstHI.Length > 1)
                    {
                        //workaround: drop first and last item of strHardwareInstanceId, e.g. "ROOT\\NDIS\\0003"
                        if (lstHI[0] == "ROOT")
                        {
                            // Starting at index 1 with count Length - 2 keeps "NDIS" from the
                            // three-part example. A two-part "ROOT\\X" gives count 0, which yields
                            // an empty string.
                            sHI = string.Join("\\", lstHI, 1, (lstHI.Length - 2));
                        }
                        else
                        {
                            // Keeps all but the last part. For example, "A\\B\\C" becomes "A\\B".
                            sHI = string.Join("\\", lstHI, 0, (lstHI.Length - 1));
                        }
                    }

                    // hwId now has exactly one entry on this branch, so hwId[0] in the loop is
                    // defined.
                    hwId.Add(sHI);
                    // The full, unsplit instance id is the match key, even though only the
                    // shortened form is the search key.
                    pnpDeviceId = s7DosNdisInfo.strHardwareInstanceId;
                }
            }

            // Tries indexes 0 through 9 with the same hardware id and adapter, and returns the
            // first result whose InstanceId matches. Null results are skipped, so ten nulls or
            // mismatches end in null.
            for (int index = 0; index < 10; index++)
            {
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDeviceDetails: hwId: {0}, Adapter: {1}, index: {2}", Convert.ToString(hwId[0]), Convert.ToString(Adapter), Convert.ToString(index));
                EthernetDeviceDetails result = S7EpaApiWrapper.Instance.GetDeviceDetails(hwId[0], Adapter, index);
                if (result != null)
                {
                    LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDeviceDetails:compare (ign. case) found Instance id ({0}) with pnpDeviceId ({1})", Convert.ToString(result.InstanceId), Convert.ToString(pnpDeviceId));
                    // Case is ignored, so "PCI\\X" and "pci\\x" count as the same device.
                    if (result.InstanceId.Equals(pnpDeviceId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDeviceDetails: return found details");
                        return result;  //found => break here
                    }
                }
            }

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetDeviceDetails: return null (no details found)");
            // Callers such as GetCompleteName treat null as "no name" rather than as an error.
            return null;  //no details found
        }

        /// <summary>
        /// rueckliesferung des Namens der NIC, mit welcher mit dem cp1613
        /// verbunden ist, inklusive des Praefix.
        /// </summary>
        internal string GetCompleteName()
        {
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetCompleteName");
            // Stays empty when GetDeviceDetails returns null, so callers get "" rather than null
            // when no device matched.
            string completeName = string.Empty;
            EthernetDeviceDetails result;
            try
            {
                // Exceptions from GetDeviceDetails are logged and rethrown with their original
                // stack trace.
                result = GetDeviceDetails();
            }
            catch (Exception excp)
            {
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "*CPIE: GetCompleteName, excp = {0}", excp);
                throw;
            }
            // A null result leaves completeName empty.
            if (result != null)
            {
                completeName = result.Name;
            }
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE: GetCompleteName: {0}", Convert.ToString(completeName));
            return completeName;
        }

        /// <summary>
        /// A plain value holder for one board entry from PGSP_EnumInstBoard. As a struct it is
        /// copied on return and on assignment to s7DosNdisInfo.
        /// </summary>
        public struct S7DosNdisInfo
        {
            public string strBoardName;
            public string strDeviceId;
            public string strNetType;
            public string strHardwareId;
            public string strHardwareInstanceId;
            public string strBoardMap;
            public uint state;
        }
        

        /// <summary>
        /// Finds the board whose hardware instance id equals the active log device's "DevInstId".
        /// It walks PGSP_EnumInstBoard from index 0 until it finds a match or a non-zero return. It
        /// returns a default struct when no board matches.
        /// </summary>
        public S7DosNdisInfo UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard()
        {
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 2, "CPIE, UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard");
            int error;
            string ownHwInstanceId = string.Empty;
            // If GetLogDeviceValue throws, the failure is only logged and ownHwInstanceId stays
            // empty, so the walk can then match only a board whose instance id is also empty.
            try
            {
                ownHwInstanceId = EpaApiManager.GetLogDeviceValue(this.ActiveLogDevice.Name, "DevInstId", out error);
            }
            catch (Exception e)
            {
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 1, "*CPIE, GetLogDeviceValue(DevInst) failed: {0}", e.Message);
            }

            S7DosNdisInfo ndisInfo = new S7DosNdisInfo();

            // The enumeration index starts at 0 and rises by one for each board that does not
            // match.
            uint index = 0;
            string strBoardName;
            string strDeviceId;
            string strNetType;
            string strHardwareId;
            string strHardwareInstanceId;
            string strBoardMap;
            uint uState = 0;
            bool bFound = false;

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard: show CP values:");
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, CurrentCP.Adapter = {0}", this.Adapter);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, CurrentCPDeviceName = {0}", this.DeviceName);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, CurrentCPDeviceId = {0}", this.DeviceId);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, CurrentCPDevice = {0}", this.Device);
            LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, ownHwInstanceId = {0}", ownHwInstanceId);

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 2, "CPIE, call iteration of UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard...");
            // The loop has no fixed bound: it ends at the first non-zero return, which covers both
            // the end of the list and an error, or at the first match. Example: two boards that do
            // not match at indexes 0 and 1, then a non-zero return at index 2, leave bFound false.
            while (true)
            {
                uint result = EpaApiManager.PGSP_EnumInstBoard(index, out strBoardName, out strDeviceId, out strNetType, out strHardwareId, out strHardwareInstanceId, out strBoardMap, out uState);
                // A non-zero return ends the walk before the out values are logged or compared.
                if (result != 0)
                {
                    LOGGING.LOG(LOGGING.CP_UTILS_1613, 2, "*CPIE, call UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard failed with {0}", result);
                    break;
                }

                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, PGSP_EnumInstBoard: error = {0}, index = {1}, state = {2}", result, index, uState);
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, PGSP_EnumInstBoard: BoardName = {0}, DeviceId = {1}", strBoardName, strDeviceId);
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, PGSP_EnumInstBoard: NetType = {0}, HardwareId = {1}", strNetType, strHardwareId);
                LOGGING.LOG(LOGGING.CP_UTILS_1613, 4, "CPIE, PGSP_EnumInstBoard: HardwareInstanceId = {0}, BoardMap = {1}", strHardwareInstanceId, strBoardMap);

                // Case-insensitive comparison, so the instance ids need not agree in letter case.
                if (ownHwInstanceId.Equals(strHardwareInstanceId, StringComparison.InvariantCultureIgnoreCase))
                {
                    bFound = true;

                    LOGGING.LOG(LOGGING.CP_UTILS_1613, 2, "CPIE, UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard: matching CP has found");
                    break;
                }

                // Advancing only after a miss means a matching entry keeps its own index, and the
                // out values still hold that board's data.
                index++;
            }

            // The fields are copied only when a match was found. After a failed walk they stay
            // null, so callers can tell a hit from a miss by these values. State and strDeviceId
            // are not copied.
            if (bFound)
            {
                ndisInfo.strBoardName = strBoardName;
                ndisInfo.strBoardMap = strBoardMap;
                ndisInfo.strHardwareInstanceId = strHardwareInstanceId;
                ndisInfo.strHardwareId = strHardwareId;
                ndisInfo.strNetType = strNetType;
            }

            LOGGING.LOG(LOGGING.CP_UTILS_1613, 2, "CPIE, call UpdOsSpecNdisVaViaS7Dos_PgSpEnumInstBoard...Done, CP found = {0}", bFound);

            // Returns a copy; when nothing matched, every string is null and state is 0.
            return ndisInfo;
        }
    }
}
