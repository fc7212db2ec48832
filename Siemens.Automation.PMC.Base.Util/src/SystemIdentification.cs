using System;
using System.Linq;
using System.Text;
using System.Management;

namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// Provide static class with static method for generating a system ID string,
    /// which is unique for the computer used. 
    /// </summary>
    public static class SystemIdentification
    {
        /// <summary>
        /// Get the system ID string
        /// </summary>
        public static string GetSystemIDString
        {
            // The value is computed once and cached in a static, with no locking. A result built
            // on a machine where every query returns nothing is still at least 25 characters long,
            // because of the fixed suffix.
            get
            {
                // Check if it is already generated, if so do nothing
                if (String.IsNullOrEmpty(systemIDString))
                {
                    // Get hard coded information and convert them to an simple string
                    systemIDString = RunManagmentQuery("OperatingSystem", "SerialNumber");
                    systemIDString += RunManagmentQuery("DiskDrive", "Signature");
                    systemIDString += RunManagmentQuery("PhysicalMedia", "SerialNumber");
                    systemIDString += RunManagmentQuery("BIOS", "Version");
                    systemIDString += RunManagmentQuery("BaseBoard", "Manufacturer");
                    // Cut away non supported characters
                    systemIDString = RemoveUseless(systemIDString);
                    // Generate a not readable part
                    systemIDString += "X456FE321" + "KOPQD" + "JVBSX" + "TJK6G" + "JK";
                    // Take only the length which is now supported by the customization method
                    systemIDString = systemIDString.Substring(0, 25).ToUpper();
                }
                // Return the value from now
                return systemIDString;
            }
        }

        // With simple a "which not" test, because for security not every character is allowed copy it
        private static string RemoveUseless(string idString)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < idString.Length; i++)
            {
                char c = char.ToUpper(idString[i]);
                // Only ASCII letters and digits survive. Letters are uppercased first, so
                // lowercase input is kept.
                if ((c >= 'A') && (c <= 'Z') || (c >= '0') && (c <= '9'))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        // The string for hard coded IF and there TableName (say "this IF are of this IF")
        // and the IF for method to call in this IF are given to this method
        // It returns the first readable buffer corresponding to the arguments given
        private static string RunManagmentQuery(string TableName, string MethodName)
        {
            // Run a query commit to the machine
            ManagementObjectSearcher mamagers = new ManagementObjectSearcher("Select * from Win32_" + TableName);
            // The searcher is never null after a constructor call. A failing WMI class surfaces as
            // an exception from Get or during enumeration, and the try below does not cover that.
            if (mamagers != null)
            {
                // Direct to the collection with the information searched
                ManagementObjectCollection manCollection = mamagers.Get();
                if (manCollection != null)
                {
                    foreach (ManagementObject manObject in manCollection)
                    {
                        try
                        {
                            // This could throw an exception if the test is not working : it is not a real problem so a try/catch should handle it
                            return manObject[MethodName].ToString();
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        // Variable for storing the generated ID SYTEM string without calculating many times and only when needed
        private static string systemIDString = string.Empty;
    }

}
