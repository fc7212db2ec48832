using System;
using System.Collections.Generic;
using CommunicationSettings.CPUtils.S7Interfaces;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Class that represents the industrial ethernet logical device.
    /// </summary>
    public class LogDeviceIE : LogDevice
    {
        #region Constructor

        /// <summary>
        /// Overridden constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cp"></param>
        public LogDeviceIE(string name, CP cp, int index)
            : base(name, cp, index)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used to test the communication using the SR diagnostic / SSL subsystem. For endless test the value of true should be passed as well as monitor (by calling GetSRDllVersion) while test is continouos (press cancel to stop the test)
        /// </summary>
        public void Test(bool value, out int error)
        {
            // Passing true starts an endless test. It keeps running until it is stopped with
            // false, and its progress is monitored through GetSRDllVersion.
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAG1613, "OPC_CP1613_Test", GetOPCInterfaceParameter("Diagnosis.Test"), value, out error);
        }

        /// <summary>
        /// Use this method to get the SR diagnostic test.
        /// </summary>
        /// <param name="error"></param>
        /// <returns>
        /// 0 : No test 
        /// 1 : Test 
        /// 2: Continues test 
        /// 3: OK but no communication 
        /// 4: Local interface error 
        /// 5: Interface not available 
        /// 8: Timeout 
        /// 11: Boot-ROM activ 
        /// 12: Remote interface error 
        /// 13: Telegram data error 
        /// 17: Telegram error 18: Parameter error 
        /// 19: Resource error 
        /// 20: Partner not available 
        /// 21: Incompatible service 
        /// 22: Error initializing the protocol 
        /// 23: Services reserved 
        /// 98: Other error 
        /// 99: Undefined or unknown SR diagnostic test ID
        /// </returns>
        public int GetSRInitTest(out int error)
        {
            // Convert.ToInt32 turns a null read result into 0, which the code table above lists as
            // "No test". The error value must be checked to tell a real 0 from a failed read.
            return Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.S7_SR, "SR_CfgDiag", GetOPCInterfaceParameter("Diagnosis.SRInitTest"), out error, true));
        }

        /// <summary>
        /// Use this method to set the SR diagnostic test.
        /// </summary>
        /// <param name="error"></param>
        public void SetSRInitTest(int value, out int error)
        {
             // The same Diagnosis.SRInitTest path as GetSRInitTest is used, so a write followed by
             // a read goes through one entry.
             OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.S7_SR, "SR_CfgDiag", GetOPCInterfaceParameter("Diagnosis.SRInitTest"), value, out error);
        }

        /// <summary>
        /// Use this method to get the SR diagnostic subsystem version.
        /// </summary>
        /// <returns></returns>
        public string GetSRDllVersion(out int error)
        {
            // Convert.ToString turns a null read result into an empty string.
            return Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.S7_SR, "SR_CfgDiag", GetOPCInterfaceParameter("Diagnosis.SRDllVers"), out error, true));
        }



        /// <summary>
        /// Reboot the CP1613
        /// </summary>
        /// <param name="value"></param>
        public void Reboot(bool value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_Reboot", GetOPCInterfaceParameter("Reboot"), value, out error);
        }

        /// <summary>
        /// Use this method to get if the SNNET application connection is open.
        /// </summary>
        /// <returns></returns>
        public bool GetIsConnectionOpen(out int error)
        {
            // Convert.ToBoolean turns a null read result into false, so a failed read looks like a
            // closed connection unless error is checked.
            return Convert.ToBoolean(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP1613, "OPC_CP1613_IsConnOpen", GetOPCInterfaceParameter("Diagnosis.ConnectionOpen"), out error, true));
        }

        /// <summary>
        /// The method initiates a blink sequence on the device.
        /// </summary>
        public void StartBlink(out int error)
        {
            // Blinking is triggered by a read request. The returned value is discarded and only
            // error tells whether it worked.
            OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_StartBlinkCp", GetOPCInterfaceParameter("Diagnosis.StartBlink"),out error, true);
        }

        /// <summary>
        /// The method stops a possibly active blink sequence on the device.
        /// </summary>
        public void StopBlink(out int error)
        {
            OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAG1613, "OPC_StopBlinkCp", GetOPCInterfaceParameter("Diagnosis.StopBlink"),out error, true);
        }

        /// <summary>
        /// Use this method to get the cn request timeout
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public int GetCnRqTimeout(out int error)
        {
            // All TCP timing values go through SNIETcpCfg. Only the parameter path tells them
            // apart, so getters and setters must use the same name.
            return Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("CnRqTimeout"), out error, true));
        }

        /// <summary>
        /// Use this method to set the cn request timeout
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public void SetCnRqTimeout(int value, out int error)
        {
            // value is passed through as given; no range check is applied here.
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("CnRqTimeout"), value, out error);
        }

        /// <summary>
        /// Use this method to get the ie auto pg zug value
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool GetIeAutoPgZug(out int error)
        {
            string ieAutoPgZug = EpaApiManager.GetLogDeviceValue(this.m_name, "IeAutoPgZug", out error);
            // "no", "false" (any case) and "0" mean off. Every other value, including an empty
            // one, counts as on.
            if (ieAutoPgZug.ToLower() == "no"  || ieAutoPgZug.ToLower() == "false" || ieAutoPgZug == "0")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Use this method to set the ieautopgzug.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetIeAutoPgZug(bool value, out int error)
        {
            string val = String.Empty;
            // The stored format follows the architecture: "true"/"false" on AMD64, "YES"/"NO"
            // otherwise. GetIeAutoPgZug accepts both.
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                 val= value ? "true" : "false";
            }
            else
            {
                val = value ? "YES" : "NO";
            }
            EpaApiManager.SetLogDeviceValue(this.m_name, "IeAutoPgZug", val, out error);
            // The return value is always true. Success must be read from error.
            return true;
        }

        /// <summary>
        /// Use this method to get the keep alive time
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public int GetKeepAliveTime(out int error)
        {
            return Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("KeepAliveTime"), out error, true));
        }

        /// <summary>
        /// Use this method to set the keep alive time
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public void SetKeepAliveTime(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("KeepAliveTime"), value,out error);
        }

        /// <summary>
        /// Use this method to get the keep alive default
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public int GetKeepAliveDefault(out int error)
        {
            // KeepAliveDefault is read-only here; there is no matching setter.
            return Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("KeepAliveDefault"), out error, true));
        }

        /// <summary>
        /// Use this method to get the fast ack setting
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public int GetFastACK(out int error)
        {
            return Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("FastACK"), out error, true));
        }

        /// <summary>
        /// Use this method to set the fast ack setting
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetFastACK(int value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfg", GetOPCInterfaceParameter("FastACK"), value, out error);
        }

        /// <summary>
        /// Use this method to test the communication.
        /// </summary>
        /// <param name="value"></param>
        public void SetSNTIE_Test(bool value, out int error)
        {
            // This test goes through the DIAGDISP library but uses the same Diagnosis.Test path as
            // Test.
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAGDISP, "OPC_SNTIE_Test", GetOPCInterfaceParameter("Diagnosis.Test"), value, out error);
        }

        /// <summary>
        /// Use this method to get the s7-on-tcp version.
        /// </summary>
        /// <returns></returns>
        public string GetS7OnTcpVersion(out int error)
        {
            // Convert.ToString turns a null read result into an empty string.
            return Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.SNNETCFG, "SNIETcpCfgDiag", GetOPCInterfaceParameter("Diagnosis.S7OnTcpVersion"), out error, true));
        }

        /// <summary>
        /// Use this method to get the version of the firmware on the industrial ethernet (CP).
        /// </summary>
        public string GetFW_Version(out int error)
        {
            return Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_SNTIE_FW_Version", GetOPCInterfaceParameter("Diagnosis.FW_Version"), out error, true));
        }

        /// <summary>
        /// Use this method to get the Media Access Control (MAC) address of the PG to which operating personnel can store in the project.
        /// </summary>
        public string GetMACAddr(out int error)
        {
            return Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_SNTIE_MACAddr", GetOPCInterfaceParameter("Diagnosis.MACAddr"), out error, true));
        }


        /// <summary>
        /// Get list of PG IP addresses (Additional IP Addresses for PGs)
        /// </summary>
        /// <returns> List of PG IP address(struct ip_addr_ie_pg_struct)</returns>
        public List<IePgAddress> GetPgAddressList(out int error)
        {
            List<IePgAddress> pgAddresses;
            // The list is whatever the wrapper produced through its out argument. The wrapper's
            // return code becomes error.
            error = S7EpaApiWrapper.Instance.GetIePgAddressTable(this.Name, out pgAddresses);
            return pgAddresses;

        }

        /// <summary>
        /// Deletes the IpAddress with the give Index
        /// </summary>
        /// <param name="pgIndex"></param>
        /// <returns></returns>
        public void DeletePGIPAddress(int pgIndex,out int error)
        {
            error = S7EpaApiWrapper.Instance.DeletePGIPAddress(this.Name, pgIndex);
        }

        /// <summary>
        /// Returns Modem Settings
        /// </summary>
        /// <returns></returns>
        public ModemInfo GetModemInfo()
        {
            // No error code is available here; the result is returned exactly as the wrapper gives
            // it.
            return S7EpaApiWrapper.Instance.GetModemInfo(this.Name);
        }

        /// <summary>
        /// Sets Modem Settings
        /// </summary>
        /// <param name="lastModem"></param>
        /// <param name="lastLocation"></param>
        /// <param name="locations"></param>
        /// <param name="useCallback"></param>
        /// <returns></returns>
        public int SetModemInfo(string lastModem, string lastLocation, List<LocationInfo> locations, bool useCallback)
        {
            // The whole location list is passed in one call, together with the last-used modem and
            // location names.
            return S7EpaApiWrapper.Instance.SetModemInfo(this.Name, lastModem, lastLocation, locations, useCallback);
        }
        #region Modem settings UI

        /// <summary>
        /// hwnd is the owner window for the dialog. This device's name is not passed to the
        /// wrapper.
        /// </summary>
        public void EditModemLocations(IntPtr hwnd)
        {
            S7EpaApiWrapper.Instance.EditModemLocations(hwnd);
        }

        /// <summary>
        /// modemId is passed unchanged and this device's name is not used.
        /// </summary>
        public void EditModem(IntPtr hwnd, int modemId)
        {
            S7EpaApiWrapper.Instance.EditModem(hwnd, modemId);
        }

        #endregion
        #endregion


    }
}
