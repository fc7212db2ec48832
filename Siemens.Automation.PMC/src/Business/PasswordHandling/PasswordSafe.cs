/*
 * Holds the two password stores: a per-device table keyed by order number and serial number, and a
 * shared general list. Both are persisted to one XML file in the local user application data
 * folder. Load starts from an empty safe and returns the importer's result when PasswordSafeImport
 * supplies an importer for the file; otherwise the empty safe is kept. UpdatePassword,
 * SavePassword and Save write the whole safe through PasswordSafeExport, while ResetAll, Merge and
 * SetOrder change memory only until a later save.
 */
using Siemens.Automation.PMC.Business.PasswordHandling.ExportImport;
using Siemens.Automation.PMC.Utils;
using System.IO;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    public class PasswordSafe
    {
        internal const string DefaultPasswordSafeFileName = "PasswordSafe.xml";

        /// <summary>
        /// Save all passwords "here" for a device/order id/serial number combination.
        /// </summary>
        internal PasswordSafeDeviceSpecific PasswordSafeDeviceSpecific
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds all passwords which can potentially be used for all devices.
        /// </summary>
        internal PasswordSafeGeneral PasswordSafeGeneral
        {
            get;
            private set;
        }

        /// <summary>
        /// Default file
        /// </summary>
        public static readonly string DefaultPSafeFile = System.IO.Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "PasswordSafe.xml");

        internal int Count
        {
            get
            {
                return PasswordSafeDeviceSpecific.Count + PasswordSafeGeneral.Count;
            }
        }

        public PasswordSafe()
        {
            PasswordSafeDeviceSpecific = new PasswordSafeDeviceSpecific();
            PasswordSafeGeneral = new PasswordSafeGeneral();
        }

        internal static PasswordSafe Load()
        {
            return new PasswordSafe().LoadFromFile(DefaultPSafeFile);
        }

        /// <summary>
        /// Refreshes only entries that already exist in either store, then saves the file even when
        /// nothing matched.
        /// </summary>
        internal void UpdatePassword(string mlfb, string sn, string password)
        {
            PasswordSafeDeviceSpecific.Update(mlfb, sn, password);
            PasswordSafeGeneral.Update(password);
            Save();
        }

        internal void SavePassword(string password)
        {
            PasswordSafeGeneral.AddOrUpdate(password);
            Save();
        }

        internal void Save()
        {
            Save(DefaultPSafeFile);
        }

        internal void Save(string fileName)
        {
            PasswordSafeExport.Export(this, fileName);
        }

        internal void ResetAll()
        {
            PasswordSafeDeviceSpecific.ResetAll();
            PasswordSafeGeneral.ResetAll();
        }

        /// <summary>
        /// Entries from other follow the AddEntry rules: a device entry wins if it changed later,
        /// and a general entry wins if it was used later.
        /// </summary>
        internal void Merge(PasswordSafe other)
        {
            other.PasswordSafeDeviceSpecific.GetAll().ForEach(PasswordSafeDeviceSpecific.AddEntry);
            other.PasswordSafeGeneral.GetAll().ForEach(PasswordSafeGeneral.AddEntry);
        }

        internal void SetOrder(bool orderByLastSuccessfulUse)
        {
            PasswordSafeGeneral.OrderBySuccessfulUseDesc = orderByLastSuccessfulUse;
        }

        /// <summary>
        /// Returns a new instance; the instance it is called on is not filled.
        /// </summary>
        protected PasswordSafe LoadFromFile(string fileName)
        {
            var passwordSafeImport = PasswordSafeImport.GetImporter(fileName);
            if (passwordSafeImport == null)
            {
                return new PasswordSafe();
            }
            return passwordSafeImport.LoadFromFile(fileName);

        }
    }
}
