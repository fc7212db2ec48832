using System;
using Microsoft.Win32;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{
#pragma warning disable 0169,0414

    /// <summary>
    /// Static helpers for the install path and for flattening exception chains into one string.
    /// </summary>
    public class Utilities
    {

        public static string GetAppPath()
        {

            // The key is opened read-only; returns "" when the key is absent.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Siemens\\AEM\\Path", false);
            if (rk == null)
            {
                return "";
            }

            // Throws if the key exists but has no SysXPath value, since GetValue then returns
            // null.
            using (rk)
            {
                return rk.GetValue("SysXPath").ToString();
            }
        }

        /// <summary>
        /// Method to be used to extract error from recursive exception .
        /// For Eg:
        /// Network error occurred while communicating with the remote server.
        /// The remote host name could not be resolved
        /// at Siemens.Automation.PMC.LogicalLayer.CommunicationManager.SendRequest(Byte[] request, Int32 timeout) at
        /// Siemens.Automation.PMC.LogicalLayer.LogicalLayer.CommunicationManager.SendRequest(Byte[] request, Int32 timeout) at
        /// Siemens.Automation.PMC.UI.Controller.CommunicationManager.SendLogicalLayerRequest(Byte[] request, Int32 timeout
        /// 
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static String GetErrorDetails(Exception ex)
        {
            String strError = "";

            // Recursion stops at the innermost exception, whose InnerException is null; a null
            // argument yields "".
            if (ex != null)
            {
                //Get message for current exception
                strError = ex.Message + " { " + ex.StackTrace + " } ";

                //Get nested inner exceptions
                strError += GetErrorDetails(ex.InnerException);
            }

            return strError;
        }//end method GetErrorDetails

        /// <summary>
        /// Does nothing; callers may call it freely with no side effects.
        /// </summary>
        public static void Timing(String i_strMessage)
        {

        }

    }
#pragma warning restore 0169,0414
}
