/*
 * Forwards calculations to a plugin object created by reflection from an assembly-qualified type
 * name. Deriving from MarshalByRefObject lets callers in other application domains use the
 * manager. LoadPlugIn must succeed before CalcByID is called, since CalcByID hands the call
 * straight to the stored plugin.
 */
using System;
using System.Runtime.Remoting;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;



namespace Siemens.Automation.PMC.Base.Math.Plugins
{
    public interface ICalculatorPlugIn
    {
        double CalcByID(int index, double[] vals);
    }


    public class CalculatorPluginManager : MarshalByRefObject, ICalculatorPlugIn
    {
        ICalculatorPlugIn _plugIn;

        #region documentation hint (
        /// <summary>
        /// Disable the lease mechanism
        /// </summary>
        #endregion
        public override object InitializeLifetimeService()
        {
            // A null lease is unlimited, so the remoting runtime never expires this object.
            return null;
        }



        #region documentation hint (
        /// <summary>
        /// Load a plugin from an assembly-qualified type name
        /// </summary>
        /// <param name="typename">Type name, followed by the comma-separated parts of the assembly name</param>
        #endregion
        [SecurityCritical]
        [PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public void LoadPlugIn(string typename)
        {
            PermissionSet ps = new PermissionSet(PermissionState.None);
            ps.AddPermission(new SecurityPermission(SecurityPermissionFlag.ControlPolicy | SecurityPermissionFlag.ControlEvidence));

            string[] parts;

            parts = typename.Split(new char[] { ',' });
            try
            {
                ps.Assert();
                string full_name = String.Format("{0},{1},{2},{3}", parts[1], parts[2], parts[3], parts[4]);
                Assembly pluginAssembly = Assembly.Load(full_name);
                // An unknown type name makes CreateInstance return null, leaving _plugIn null.
                _plugIn = (ICalculatorPlugIn)pluginAssembly.CreateInstance(parts[0]);
            }
            finally
            {
                try
                {
                    // Removes the assert made above. Any failure here is printed rather than
                    // rethrown.
                    CodeAccessPermission.RevertAll();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

        }

        public double CalcByID(int index, double[] vals)
        {
            return _plugIn.CalcByID(index, vals);
        }



    }
}
