/*
 * Builds flat, parent-linked lists of license features and license packages from a
 * Sentron3WADevice's parameter set, and links them to a COM licensing object and to device
 * actions. RefreshParameterSet fills both lists through FilterCollection.
 * RefreshLicenseAvailability then marks the entries whose license appears in LicenseList, which
 * Search fills from the licensor for this host. Apply looks up an entry by name, builds a secure
 * file through the licensor and runs the device's apply action; on success it transfers the
 * license, searches again and reloads through RefreshLicense. RefreshLicenseAvailability needs
 * RefreshParameterSet and Search to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using log4net;
using Interop.LicensingServices;
using License = Interop.LicensingServices.License;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.License;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public class FeaturesHandler : IFeaturesHandler
    {
        private const string ReadLicense_ActionName = "ReadLicenses";
        private const string ApplyLicense_ActionName = "ApplyLicense";
        /// <summary>
        /// Feature entries built from the license categories. This list and m_PackageList are
        /// cleared and rebuilt on each RefreshParameterSet, so FeatureValue objects held elsewhere
        /// stop being the ones in the list.
        /// </summary>
        private BindingList<FeatureValue> _mFeaturesList;
        private BindingList<FeatureValue> m_PackageList;
        private Licensor m_Licensor;
        /// <summary>
        /// Running source for FeatureValue.Id. It is never reset, so ids keep growing across
        /// RefreshParameterSet calls.
        /// </summary>
        private int m_Id;
        private readonly Device m_Device;
        private readonly Sentron3WADevice m_3WaDevice;
        private List<License> m_LicenseList;
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FeaturesHandler(Device device)
        {
            m_Device = device;
            try
            {
                // Creates the COM object from its class id. If creation fails, the error is logged
                // and m_Licensor stays null. Search checks for null; TransferLicense and
                // GetLicenseSecureFile catch the resulting exception.
                m_Licensor = (Licensor)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("30B37F90-D4F4-4828-8BDC-4DC503347255")));
            }

            catch (Exception ex)
            {

                Console.WriteLine("Failed to instantiate Licensor");
                Console.WriteLine(Environment.CurrentDirectory);
                s_Logger.Error("Features cons failed: "+ex.Message);
            }


            // Only a Sentron3WADevice gets the lists and the first load. For any other device, the
            // lists, LicenseList and m_3WaDevice stay null.
            if (device is Sentron3WADevice)
            {
                m_LicenseList = new List<License>();
                m_3WaDevice = (Sentron3WADevice) device;
                _mFeaturesList = new BindingList<FeatureValue>();
                m_PackageList  = new BindingList<FeatureValue>();
                RefreshParameterSet();
            }
        }

       
        public FeatureValue this[int index]
        {
            get { return _mFeaturesList[index]; }
        }

        public FeatureValue this[string name]
        {
            // Returns the first entry with a matching name, or null.
            get { return _mFeaturesList.FirstOrDefault(x => x.Name == name); }
        }

      
        public string HostName
        {
            // The host name is what the licensor receives in both search and transfer.
            get { return Dns.GetHostName();  }
        }

        public List<License> LicenseList
        {
            get
            {
                return m_LicenseList;
            }
            set
            {
                m_LicenseList = value;
            }
        }

        public BindingList<FeatureValue> PackageList
        {
            get
            {
                return m_PackageList;
            }
            set
            {
                m_PackageList = value;
            }
        }

        public void RefreshParameterSet()
        {
            // Both lists are cleared first so old entries do not mix with rebuilt ones; both draw
            // ids from the shared m_Id.
            _mFeaturesList.Clear();
            m_PackageList.Clear();
            var originalList = new List<IParameterSetItem>();
            // Keeps only the categories the parameter set can resolve; null lookups are dropped.
            m_3WaDevice.LicenseData.LicenseCategoryList.ForEach(x =>
            {
                var category = m_3WaDevice.ParameterSetProperties.Get(x);
                if (category != null)
                    originalList.Add(category);
            });

            FilterCollection(originalList, 0, _mFeaturesList);

            // Packages come from the single "Package" item and are flattened the same way, with
            // parent 0 marking a root entry.
            var originalPackageList = new List<IParameterSetItem>() { m_3WaDevice.ParameterSetProperties.Get("Package") };

            FilterCollection(originalPackageList, 0, m_PackageList);
        }

        public void RefreshLicenseAvailability()
        {
            // Nothing is marked unless both lists have entries. For each license found by Search,
            // an individual package with that key marks the feature named by the package's first
            // property. A full package with that key marks the package entry of that name. One
            // license may do both.
            if (_mFeaturesList.Count > 0 && m_PackageList.Count > 0)
            {
                foreach (var license in m_LicenseList)
                {
                    var licenseName = license.Name;
                    var individualPackage = m_3WaDevice.LicenseData.LicensePackages.FirstOrDefault(x => x.LicenseKey == licenseName && x.IsIndividualLicense == true);
                    if (individualPackage != null)
                    {
                        // If the package lists no features, the name compared is null, which
                        // matches only an entry whose Name is null.
                        var feature = _mFeaturesList.FirstOrDefault(x => x.Name == individualPackage.FeaturesList.FirstOrDefault()?.PropertyName);
                        if (feature != null)
                        {
                            feature.IsLicenseAvailable = true;
                            feature.LicenseKey = licenseName;
                            feature.LicenseBitInt = individualPackage.LicenseBits;
                            feature.LicenseBytes = individualPackage.LicenseBytes;
                        }
                    }


                    var fullPackage = m_3WaDevice.LicenseData.LicensePackages.FirstOrDefault(x => x.LicenseKey == licenseName && x.IsIndividualLicense == false);
                    if (fullPackage != null)
                    {
                        var package = m_PackageList.FirstOrDefault(x => x.Name == fullPackage.PackageName);
                        if (package != null)
                        {
                            package.IsLicenseAvailable = true;
                            package.LicenseKey = licenseName;
                            package.LicenseBitInt = fullPackage.LicenseBits;
                            package.LicenseBytes = fullPackage.LicenseBytes;
                        }
                    }
                }
            }

        }

        public BindingList<FeatureValue> GetDataSource()
        {
            return _mFeaturesList;
        }

        /// <summary>
        /// A new list with packages first and features after, so a name lookup in Apply finds a
        /// package before a feature of the same name.
        /// </summary>
        public BindingList<FeatureValue> GetCompleteFeatureList()
        {
            BindingList<FeatureValue> fullFeatureList = new BindingList<FeatureValue>();
            fullFeatureList.AddRange(m_PackageList);
            fullFeatureList.AddRange(_mFeaturesList);
            return fullFeatureList;
        }

        /// <summary>
        /// Recursive. A property or PropertyGroup is visible unless filtered. Any other item must
        /// have children, must not be filtered, and needs at least one visible Category,
        /// ChannelGroup or CompoundStatus child. Property children alone do not make it visible.
        /// </summary>
        public static bool IsVisible(IParameterSetItem item)
        {
            // Property is never empty
            if (item is IProperty || item.IsOfType<PropertyGroup>())
                return !item.Filtered();

            // Group with Properties must not be empty
            if (!item.GetChildren().Any())
                return false;

            if (item.Filtered())
                return false;

            if (item.GetChildren().Where(
                x => x.IsOfType<Category>() ||
                     x.IsOfType<ChannelGroup>() ||
                     x.IsOfType<CompoundStatus>()).
                Any(IsVisible))
                return true;


            return false;
        }

      

        /// <summary>
        /// Depth-first flattening: each visible item becomes a FeatureValue with a new id and the
        /// given parent id, and is followed directly by its descendants. When the method recurses,
        /// m_Id equals the id of the entry just added, so the children get that id as Parent.
        /// Example: a root item gets Id 7 and Parent 0, and its first child gets Id 8 and Parent 7.
        /// </summary>
        protected void FilterCollection(IEnumerable<IParameterSetItem> originalList, int parent, BindingList<FeatureValue> list)
        {
            foreach (var item in originalList.Where(IsVisible))
            {
                int imageId = 0;
                // Group-like items get image 1 and other items 0; properties are switched to 5
                // below.
                if (item.IsOfType<Category>() || item.IsOfType<ChannelGroup>() || item.IsOfType<CompoundStatus>() || item.IsOfType<PropertyGroup>())
                    imageId = 1;

                var val = new FeatureValue { Name = item.Name, Text = item.Text, Id = ++m_Id, Parent = parent, ImageIndex = imageId, Description = item.Description, Item = item, Unit = item.GetUnit() };
                
                // Content starts as the offline runtime value or as empty; a property then
                // overrides it with its display string.
                if (item is IRuntimeInfo runtimeInfo)
                    SetOfflineValue(val, runtimeInfo);
                else
                    val.Content = string.Empty;
                if (item is IProperty)
                {
                    var property = item as IProperty;

                    val.Content = property.Value.ToDisplayString();
                    val.IsProperty = true;
                    val.ImageIndex = 5;


                }


                // Each license classification is looked up in the device's license data by entry
                // name.
                val.IsPmf1Support = m_3WaDevice.LicenseData.IsPMF1_Type(val.Name);
                val.IsPmf2Support = m_3WaDevice.LicenseData.IsPMF2_Type(val.Name);
                val.IsPmf3Support = m_3WaDevice.LicenseData.IsPMF3_Type(val.Name);
                val.IsProtectionType = m_3WaDevice.LicenseData.IsProtection_Type(val.Name);
                val.FeatureType = m_3WaDevice.LicenseData.IsComparable(val.Name) ? 1 : 0;
                val.IsIndividualLicense = m_3WaDevice.LicenseData.IsIndividualLicenseType(val.Name);

                // Only the names PMF2 and PMF3 get license type 1.
                val.LicenseType = val.Name == "PMF2" || val.Name == "PMF3" ? 1 : 0;

                list.Add(val);
                // Descends only when the item is not filtered and has a child with Visible set;
                // the recursive call filters those children again with IsVisible.
                if (!item.Filtered() && (item.GetChildren().Any( x => x.Visible)))
                    FilterCollection(item.GetChildren(), m_Id, list);

            }
        }
        /// <summary>
        /// Virtual, so a derived handler can supply Content differently for runtime items.
        /// </summary>
        protected virtual void SetOfflineValue(FeatureValue val, IRuntimeInfo runtimeInfo)
        {
            val.Content = runtimeInfo.ToOfflineValue();
        }

        /// <summary>
        /// Returns null when no entry has that name or when the device has no usable apply command.
        /// </summary>
        public ApplyLicense Apply(string licenseName)
        {
            var feature = GetCompleteFeatureList().FirstOrDefault(x => x.Name == licenseName);
            if (feature == null)
            {
                return null;
            }

            // Any licensor or payload error makes this an empty array, which is still passed to
            // the device action.
            var fileBytes = GetLicenseSecureFile(feature.LicenseBytes);
            // With the internal feature toggle on, the file is also written to the working
            // directory.
            if (Siemens.Automation.PMC.Utils.FeatureToggle.Internal.IsActive)
                SaveToFile(fileBytes, licenseName);

            return Execute_ApplyLicense_Action(feature, fileBytes);
        }

        public void RefreshLicense()
        {
            // Looks up the ReadLicenses command. If it is missing or filtered by firmware, the
            // method returns without rebuilding the lists.
            var action = m_Device.ParameterSetCommands.GetByCompareId<ICommand>(ReadLicense_ActionName);
            if (action != null && !action.FilteredBySupportedFirmware())
                m_Device.CmdDeviceAction(action.Command);
            else
                return;
            // The lists are rebuilt after the read so the entries reflect the device; availability
            // is then re-marked from the current LicenseList.
            RefreshParameterSet();
            RefreshLicenseAvailability();
            
        }

        public void Search()
        {
            try
            {
                // Clearing comes first, so a failed or null search leaves LicenseList empty. Any
                // exception, including one from a null LicenseList, is logged and swallowed.
                LicenseList.Clear();


                var licenseListTemp = m_Licensor?.SearchLicenses(HostName);
                if (licenseListTemp == null)
                {
                    return;
                }

                foreach (var license in licenseListTemp)
                {
                    LicenseList.Add(license);
                }
            }
            catch
            {
                s_Logger.Error("Error in SearchLicenses");
            }

        }

        private ApplyLicense Execute_ApplyLicense_Action(FeatureValue feature, Byte[] fileBytes)
        {
            

            ApplyLicense applyLicense = null;
            // Searches every command item for the ApplyLicense name that the device firmware does
            // not filter out.
            var command = m_Device.ParameterSet.CommandTree.Items.GetAllItems().Cast<ParameterSetItem>().FirstOrDefault(x => x.Name == ApplyLicense_ActionName && !x.FilteredBySupportedFirmware(m_Device)) as Command;

            if (command == null)
            {
                return null;
            }

            // The callback casts the created action and attaches the file and the feature. The
            // status check below reads applyLicense, so the callback must have run by the time
            // CmdDeviceAction returns.
            m_Device.CmdDeviceAction(command, (action) =>
            {
                applyLicense = (ApplyLicense) action;
                applyLicense.LicenseSecureFileContainer = fileBytes;
                applyLicense.Feature = feature;
            });


            // The order matters. The license is transferred on the licensor side first, then
            // Search refreshes LicenseList, then RefreshLicense rebuilds the entries and marks
            // them from that new list.
            if (!applyLicense.Status.IsProblematic && !applyLicense.IsLicenseAlreadyApplied)
            {
                TransferLicense(feature.LicenseKey);
                Search();
                RefreshLicense();
            }
            return applyLicense;
        }
        

        /// <summary>
        /// Failures are logged and not rethrown, so Execute_ApplyLicense_Action still returns its
        /// result.
        /// </summary>
        private void TransferLicense(string licKey)
        {
            try
            {
                s_Logger.Info("Transferring License after applying it to the device.");
                m_Licensor.TransferLicense(HostName, licKey);

            }
            catch (Exception ex)
            {
                s_Logger.Error("TransferLicense: Failed to transfer license " + licKey);
                Console.WriteLine(ex.Message);
            }
           

        }


        /// <summary>
        /// Any exception, including one from GeneratePayload, yields an empty array instead of a
        /// throw.
        /// </summary>
        private byte[] GetLicenseSecureFile(Byte[] licenseBitInt)
        {
            Byte[] Result_Bin = new Byte[0];
            try
            {
                Byte[] bPayload = GeneratePayload(licenseBitInt);
                string sFirmwareVersion = "V01.00.00.00_00.00.00.00";
                

                s_Logger.Debug("Get license from ALM");
                Result_Bin = m_Licensor.GetLicenseFile(12, sFirmwareVersion, bPayload);


            }
            catch (Exception ex)
            {
                s_Logger.Error("GetLicenseSecureFile: " + ex.Message);
            }
           
            return Result_Bin;
        }

        /// <summary>
        /// Fills a 32-byte buffer in four parts. Bytes 0 to 3 hold a fixed prefix. The next bytes
        /// hold the first two firmware version fields as two-digit ASCII. Serial number characters
        /// follow from byte 8, and the license bytes start at byte 24. Example: firmware "3.1.0"
        /// writes '0','3','0','1' into bytes 4 to 7.
        /// </summary>
        private byte[] GeneratePayload(byte[] licenseBytes)
        {
            Byte[] payload = new byte[32];
            Byte[] customer_id = { 0x20, 0x41, 0x43, 0x42 };

            //copy customer_id to payload
            Array.Copy(customer_id, payload, 4);

            //copy device version to payload
            int position = 4;
            // Needs at least two dot-separated numeric fields; otherwise Parse or the index
            // throws, and GetLicenseSecureFile catches it.
            string[] majorVersion = m_Device.FirmwareRevision.Split(new string[] { "." }, StringSplitOptions.None);
            Int16 number = Int16.Parse(majorVersion[0]);

            // The "00" format pads to two digits. A field of 100 or more writes three characters
            // and shifts everything after it.
            foreach (char c in number.ToString("00").ToCharArray())
            {
                payload[position] = (Byte)c;
                position++;
            }
            number = Int16.Parse(majorVersion[1]);

            foreach (char c in number.ToString("00").ToCharArray())
            {
                payload[position] = (Byte)c;
                position++;
            }
            //copy serial_num

            char[] EtuSerialNumber = m_Device.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_SERIAL_NUMBER").Value.ToString().ToCharArray();
           s_Logger.Info("Serial : " + m_Device.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_SERIAL_NUMBER").Value.ToString());

            // Each char is cast to a byte, keeping its low eight bits. The serial is expected to
            // fit in bytes 8 to 23: anything longer is overwritten from byte 24, and anything past
            // byte 31 throws.
            foreach (char c in EtuSerialNumber)
            {
                payload[position] = (Byte)c;
                position++;
            }

            // This offset is fixed whatever the serial's length; more than 8 license bytes make
            // Array.Copy throw.
            position = 24;
            Array.Copy(licenseBytes, 0, payload, position, licenseBytes.Length);

            return payload;
        }

        private static void SaveToFile(byte[] projectBytes, string name)
        {
            var sSafeFileNameLocal = name+".secureFileContainer";
            if (string.IsNullOrWhiteSpace(sSafeFileNameLocal))
                return;

            // FileMode.Create replaces any existing file with the same name.
            using (var fs = new FileStream(sSafeFileNameLocal, FileMode.Create))
            {
                fs.Write(projectBytes, 0, projectBytes.Length);
            }
        }
    }
}
