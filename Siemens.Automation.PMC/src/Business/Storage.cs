/*
 * Stores a project as a System.IO.Packaging package of XML parts: a version part, /Index.xml
 * listing item handles, /Project.xml with project settings, and under /ProjectItems/{id}/ each
 * item's Properties.xml, CommunicationParameter.xml, optional CloudData.xml and device test data.
 * Links between items are stored as package relationships between their Properties.xml parts. Open
 * reads only Project.xml; handles, item bodies and communication parameters are read later, on
 * demand, from the package that stays open in m_Package. Saving rewrites every part, rebuilds
 * relationships and deletes parts of items that are gone from the index. File saves run through
 * SaveStorageSession, which swaps the packages and afterwards reopens the file read-only. All
 * access to m_Package is serialized on m_PackageLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Utils;
using TdTestDataVisitors = Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataVisitors;
using Sentron3WATestDataVisitors = Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors;

namespace Siemens.Automation.PMC.Business
{
   /// <summary>
   /// Every interface member is implemented explicitly, so callers reach them only through
   /// IStorage, IProjectItemStorage or IDisposable, never through a Storage reference.
   /// </summary>
   internal class Storage : IStorage, IDisposable, IProjectItemStorage
   {
      bool IStorage.IsLocked
      {
         get { return IsLocked; }
      }

      bool IStorage.IsOpen
      {
         get { return IsOpen; }
      }

      /// <summary>
      /// Set to true only by Open, for imports or when the file cannot be opened for writing;
      /// nothing in this class sets it back to false, not even Dispose.
      /// </summary>
      private bool IsLocked { get; set; }

      private bool IsOpen
      {
         // Monitor locks are reentrant, so this can be read from methods that already hold
         // m_PackageLock.
         get { lock (m_PackageLock) return m_Package != null; }
      }

      IEnumerable<IProjectItemHandle> IStorage.LoadProjectItemHandles(Index index)
      {
         // As an iterator, this takes the lock on the first MoveNext and releases it only when
         // enumeration ends or the enumerator is disposed, so the whole enumeration must run on
         // one thread. A closed storage yields an empty sequence.
         lock (m_PackageLock)
         {

            if (!IsOpen) yield break;
            using (Stream stream = m_Package.GetPart(GetIndexUri()).GetStream())
            {
               XDocument indexDocument = XML.LoadValidXmlFromStream(stream);
               foreach (XElement xHandle in indexDocument.GetElement("Index").GetElements("H"))
               {
                  // Handles whose stored type id maps to no known type are skipped entirely, so
                  // they are missing from the returned sequence.
                  TypeId typeId = TypeId.FromStorageId(xHandle.Attribute("typeId").Value);
                  if (typeId.IsUnknown) continue;

                  var handle = new ProjectItemHandle(index, this, ObjectId.FromString(xHandle.Attribute("id").Value),
                                                     xHandle.Attribute("name").Value, typeId);
                  // IsLoading stays true while the stored links are added; the finally clears it
                  // even if reading the relationships throws.
                  handle.IsLoading = true;
                  try
                  {
                     foreach (var relationship in GetPart(m_Package, GetProjectItemUri(handle.ObjectId)).GetRelationships())
                     {
                        // Each relationship targets another item's Properties.xml;
                        // GetProjectItemObjectId turns that URI back into the target's id, and
                        // AddUni records the link in one direction only.
                        handle.Links.AddUni(GetProjectItemObjectId(relationship.TargetUri),
                                            RelationId.FromRelationshipType(relationship.RelationshipType));
                     }
                  }
                  finally
                  {
                     handle.IsLoading = false;
                  }

                  yield return handle;
               }
            }
         }
      }

      ProjectErrorCode IStorage.Open(string fileName, Project project, Project.OpenType openType)
      {
         lock (m_PackageLock)
         {
            // A second Open on the same storage throws instead of replacing the current package.
            if (IsOpen) throw new InvalidOperationException("Project already open");

            if (openType == Project.OpenType.Import)
            {
               // Imports are marked locked without probing the file, so the project is treated as
               // read-only.
               IsLocked = true;
            }
            else
            {
               try
               {
                  // Probe: opening for ReadWrite and disposing at once fails with IOException when
                  // another process holds the file. The project is then still opened, but IsLocked
                  // is set after the warning is shown.
                  using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite)) { }
               }
               catch (IOException ioException)
               {
                  s_Logger.Warn("IStorage.Open: " + ioException);
                  ProjectErrorCode error = new ProjectErrorCode(ProjectErrorCode.ErrorCode.FilenameIsLocked_CAT_MESSAGE, fileName, "");
                  FeedbackHandler.Show(error.ErrorText,
                                       error.ErrorDetails,
                                       PmcFeedbackBoxButton.OKDetails,
                                       PmcFeedbackBoxIcon.Warning,
                                       PmcFeedbackBoxAcceptButton.OK);
                  IsLocked = true;
               }
            }
            m_FileName = fileName;
            // The package is opened read-only and kept open for the storage's lifetime, because
            // handles and item bodies are read from it later; FileShare.Read lets others read the
            // file but not write it.
            m_Package = Package.Open(m_FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            using (Disposer<Package> package = Disposer.Create(m_Package))
            {
               // Detach is reached only when OpenFromPackage returns normally.
               OpenFromPackage(project);
               package.Detach();
            }
            return ProjectErrorCode.Empty;
         }
      }

      ProjectErrorCode IStorage.Open(MemoryStream stream, Project project)
      {
         lock (m_PackageLock)
         {
            // The stream overload sets no m_FileName, so a later file save counts as Save As and
            // SaveStorageSession.Dispose has no file to reopen.
            m_Package = Package.Open(stream, FileMode.Open, FileAccess.Read);
            using (Disposer<Package> package = Disposer.Create(m_Package))
            {
               OpenFromPackage(project);
               package.Detach();
            }
            return ProjectErrorCode.Empty;
         }
      }

      void IStorage.Close()
      {
         ((IDisposable)this).Dispose();
      }

      ProjectErrorCode IStorage.Save(Project project, string fileName)
      {
         lock (m_PackageLock)
         {
            using (SaveStorageSession session = new SaveStorageSession(this))
            {
               try
               {
                  // PathTooLongException derives from IOException, so its catch must come first;
                  // any other I/O failure while creating the folder or opening the package is
                  // reported as missing access rights.
                  session.Open(fileName);
               }
               catch (PathTooLongException)
               {
                  // Truncates the reported name to at most 260 characters, the classic Windows path limit.
                  return new ProjectErrorCode(ProjectErrorCode.ErrorCode.PathTooLong, fileName.Substring(0, Math.Min(fileName.Length, 260)), "");
               }
               catch (IOException)
               {
                  return new ProjectErrorCode(ProjectErrorCode.ErrorCode.NotAccessRight, fileName, "");
               }
               // The filter accepts every item, and passing this makes each saved handle get
               // OnSaved with this storage.
               SaveToPackage(project, x => true, session.Package, this, FeedbackProgressToken.Empty);
               // Confirm must run before the session is disposed; without it, Dispose closes a
               // Save As package and keeps the old one.
               session.Confirm();
            }
            return ProjectErrorCode.Empty;
         }
      }

      void IStorage.Save(Project project, Stream stream, IFeedbackProgressToken progressToken, bool useTempPackage)
      {
         // The temporary package is written and disposed at once; the storage's own state is
         // untouched, and the null storage means no handle gets OnSaved.
         if (useTempPackage)
         {
            using (Package tempPackage = Package.Open(stream, FileMode.CreateNew, FileAccess.ReadWrite))
            {
               SaveToPackage(project, x => true,
                             tempPackage,
                             null, progressToken);
            }
            return;
         }
         else
         {
            lock (m_PackageLock)
            {
               if (m_Package != null) throw new Exception("Package is already open");
               // The stream package is created read-write and kept as m_Package, so later loads
               // read from it; this requires that no package is open yet.
               m_Package = Package.Open(stream, FileMode.CreateNew, FileAccess.ReadWrite);
               SaveToPackage(project, x => true, m_Package, null, progressToken);
            }
         }
      }

      CommunicationParameters IProjectItemStorage.LoadCommunicationParameter(TypeId typeId, ObjectId objectId)
      {
         string fwlvalue;
         CommunicationParameters communicationParameter;
         lock (m_PackageLock)
         {
            // A closed storage returns null and skips the firmware check.
            if (!IsOpen) return null;
            // Create supplies the defaults kept by every optional element or section missing
            // below.
            communicationParameter = CommunicationParameters.Create(typeId);
            using (var xDocumentStream = m_Package.GetPart(GetCommunicationParameterUri(objectId)).GetStream())
            {
               var communicationParameterElement = XML.LoadValidXmlFromStream(xDocumentStream).Element("CommunicationParameters");
               communicationParameter.TpfDeviceReference = communicationParameterElement.GetElement("TpfDeviceReference").GetValue().ToNotNull();
               communicationParameter.Firmware = communicationParameterElement.GetElement("Firmware").GetValue().ToNotNull();
               communicationParameter.FirmwareCom = communicationParameterElement.GetElement("FirmwareCom").GetValue().ToNotNull();
               communicationParameter.FirmwareRevision = communicationParameterElement.GetElement("FirmwareRevision").GetValue().ToNotNull();
               communicationParameter.FirmwareComRevision = communicationParameterElement.GetElement("FirmwareComRevision").GetValue().ToNotNull();
               communicationParameter.OrderNumber = communicationParameterElement.GetElement("OrderNumber").GetValue().ToNotNull();
               communicationParameter.SerialNumber = communicationParameterElement.GetElement("SerialNumber").GetValue().ToNotNull();
               communicationParameter.PlantIdentifier = communicationParameterElement.GetElement("PlantIdentifier").GetValue().ToNotNull();
               communicationParameter.LocationIdentifier = communicationParameterElement.GetElement("LocationIdentifier").GetValue().ToNotNull();
               communicationParameter.Slot1 = communicationParameterElement.GetElement("Slot1").GetValue<int>();
               communicationParameter.Slot2 = communicationParameterElement.GetElement("Slot2").GetValue<int>();
               // A missing FirmwareSlot1 or FirmwareSlot2 element becomes version 0.0.0 rather
               // than failing.
               communicationParameter.FirmwareSlot1 = communicationParameterElement.GetElement("FirmwareSlot1").GetValue() == null ? new Business.Properties.DeviceVersion("0.0.0") : new Business.Properties.DeviceVersion(communicationParameterElement.GetElement("FirmwareSlot1").GetValue());
               communicationParameter.FirmwareSlot2 = communicationParameterElement.GetElement("FirmwareSlot2").GetValue() == null ? new Business.Properties.DeviceVersion("0.0.0") : new Business.Properties.DeviceVersion(communicationParameterElement.GetElement("FirmwareSlot2").GetValue());
               communicationParameter.DeviceInterface = communicationParameterElement.GetElement("DeviceInterface").GetValue<int>();
               string pcInterface = communicationParameterElement.GetElement("PCInterface").GetValue().ToNotNull();
               // An empty or missing PCInterface becomes "Ethernet", and the stored value
               // "Bluetooth" is read as "RFCOMM Protocol TDI".
               communicationParameter.PCInterface = string.IsNullOrEmpty(pcInterface) ? "Ethernet" : pcInterface;
               communicationParameter.PCInterface = communicationParameter.PCInterface == "Bluetooth" ? "RFCOMM Protocol TDI" : communicationParameter.PCInterface; // map old PCInterfaces to known strings    
               communicationParameter.ModbusAddress = communicationParameterElement.GetElement("ModbusAddress").GetValue<int>();
               communicationParameter.ExternalIdentifier = communicationParameterElement.GetElement("ExternalIdentifier").GetValue<int>();
               communicationParameter.EtuType = communicationParameterElement.GetElement("EtuType").GetValue<int>();

               // GWCOMSlot is taken from the raw stored value, not the mapped one: "A B" splits
               // into two parts and gives "B", while a single word leaves GWCOMSlot unset.
               if (pcInterface != null)
               {
                  var interfaceParts = pcInterface.Split((' '));
                  if (interfaceParts.Length > 1)
                  {
                     communicationParameter.GWCOMSlot = interfaceParts[1];
                  }
               }

               // Profibus, Rs485 and Tcp are each optional; a missing section keeps the values set
               // by Create.
               XElement profibus = communicationParameterElement.GetElement("Profibus");
               if (profibus != null)
               {
                  communicationParameter.Profibus.Address = profibus.GetElement("Address").GetValue<int>();
               }
               XElement rs485 = communicationParameterElement.GetElement("Rs485");
               if (rs485 != null)
               {
                  communicationParameter.Rs485.BaudRate = BaudRate.FromStorageString(rs485.GetElement("BaudRate").GetValue());
                  communicationParameter.Rs485.Format = Format.FromStorageString(rs485.GetElement("Bits").GetValue());
                  communicationParameter.Rs485.Protocol = rs485.GetElement("Protocol").GetValue<SerialProtocolType>();
               }
               XElement tcp = communicationParameterElement.GetElement("Tcp");
               if (tcp != null)
               {
                  communicationParameter.Tcp.Protocol = tcp.GetElement("Protocol").GetValue<EthernetProtocol>();
                  communicationParameter.Tcp.HostAddress = HostAddress.FromStorageString(tcp.GetElement("HostAddress").GetValue());
                  communicationParameter.Tcp.Port = tcp.GetElement("Port").GetValue<ushort>();
                  // When HttpPort is absent, the port already set by Create is kept, so files
                  // written without the element still load.
                  communicationParameter.Tcp.HttpPort = tcp.GetElement("HttpPort") == null ? communicationParameter.Tcp.HttpPort : tcp.GetElement("HttpPort").GetValue<ushort>();
                  communicationParameter.Tcp.Gateway = tcp.GetElement("Gateway").GetValue<IPAddress>();
                  communicationParameter.Tcp.GatewayPort = tcp.GetElement("GatewayPort").GetValue<int>();
                  communicationParameter.Tcp.SubnetMask = tcp.GetElement("SubnetMask").GetValue<IPAddress>();
                  communicationParameter.Tcp.MacAddress = tcp.GetElement("MacAddress").GetValue().ToNotNull();
               }
               using (Stream documentStream = m_Package.GetPart(GetProjectItemUri(objectId)).GetStream())
               {
                  // fwlvalue is the value of the first Property element in the item's
                  // Properties.xml; it is only used as the device label and key in the
                  // unsupported-firmware report.
                  fwlvalue = XML.LoadValidXmlFromStream(documentStream)
                     .GetElement("ProjectItem")
                     .GetElement("Properties")
                     .GetElement("Property").Value;
               }

               // For Bluetooth LE devices, Properties.xml is read a second time to find the
               // Property whose n attribute is "DeviceAddress".
               if (communicationParameter.DeviceInterface == (int)DeviceInterface.BluetoothLdn)
               {
                  using (Stream documentStream = m_Package.GetPart(GetProjectItemUri(objectId)).GetStream())
                  {
                     var deviceAddressElement = XML.LoadValidXmlFromStream(documentStream)
                        .GetElement("ProjectItem")
                        .GetElement("Properties")
                        .GetElements("Property")
                        .FirstOrDefault(x => x.Attribute("n").Value == "DeviceAddress");

                     if (deviceAddressElement != null)
                     {
                        SetBluetoothDeviceIDFromDeviceAddress(deviceAddressElement.Value, communicationParameter);
                     }
                  }
               }
            }
         }

         // Each firmware value is reported only once per process because the dictionary is
         // static. Outside the package lock: the trace waits for the UI thread, which may be
         // reading the package.
         if (!unsupportedFwlst.Keys.Contains(fwlvalue))
         {
            CheckSupportedFirware(communicationParameter.Firmware, fwlvalue, typeId);
         }
         return communicationParameter;
      }

      /// <summary>
      /// Maps a stored device address to the id of a paired BLE device found by a short live scan,
      /// and writes it to BluetoothLeDeviceId.
      /// </summary>
      private void SetBluetoothDeviceIDFromDeviceAddress(string deviceAddress, CommunicationParameters communicationParameters)
      {
         BluetoothLeDevicesFounder td = new BluetoothLeDevicesFounder();
         // The scan runs for a fixed 2 seconds while the calling thread sleeps; when called from
         // LoadCommunicationParameter, that thread holds m_PackageLock for the whole wait.
         td.StartFindingBleDevices();
         Thread.Sleep(2000);
         List<string> bluetoothIDs = new List<string>();
         var lstPair = td.lstBleDevices.Where(x => x.IsPaired.Equals("True"));
         // With no paired device the id is "---" and the scan is stopped before returning.
         if (lstPair != null && !lstPair.Any())
         {
            communicationParameters.BluetoothLeDeviceId = "---";
            td.StopFindingBleDevices();
            return;
         }
         else
         {
            // The placeholder "---" is listed first, followed by the ids of all paired devices.
            bluetoothIDs.Add("---");
            bluetoothIDs.AddRange(lstPair.Select(x => x.DeviceID).ToList());
         }

         // The scan is stopped before matching, so only devices found during the 2-second wait are
         // considered.
         td.StopFindingBleDevices();

         if (deviceAddress != null && !string.IsNullOrEmpty(deviceAddress))
         {
            // Both byte orders are tried: "11-22-33" is split and reversed to "33:22:11", and also
            // read as "11:22:33"; the first id containing either string wins.
            var splitted = deviceAddress.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            var reversed = splitted.Reverse();
            var reversedString = string.Join(":", reversed).ToLower();
            var bluetoothLeDeviceId = bluetoothIDs.FirstOrDefault(x => x.Contains(reversedString) || x.Contains(deviceAddress.Replace('-', ':').ToLower()));
            // If no paired id matches, FirstOrDefault yields null and the id is cleared. An empty
            // address leaves the id unchanged.
            communicationParameters.BluetoothLeDeviceId = bluetoothLeDeviceId;
         }
      }

      /// <summary>
      /// Reports a firmware version that is missing from the type's supported list, at most once
      /// per device label.
      /// </summary>
      private void CheckSupportedFirware(string currentFw,string device,TypeId typeId)
      {
         if (currentFw != string.Empty)
         {
            var supportedFwVersions = typeId.GetParameterSet().SupportedFirmwareRevisions;
            if (supportedFwVersions.Contains(currentFw))
            {
               return;
            }
            // listed once, before the trace waits for the UI thread: the loader and the UI thread may both read an
            // item's communication
            lock (unsupportedFwlst)
            {
               // The check before the call runs without this lock, so two threads can both get
               // here; this second check inside the lock stops a duplicate Add and a second
               // report.
               if (unsupportedFwlst.ContainsKey(device)) return;
               unsupportedFwlst.Add(device, currentFw);
            }
            FeedbackHandler.Trace(() => string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUnsupportedFwVersion, device, currentFw), () => TraceMessageType.Error);
            s_Logger.ErrorFormat(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUnsupportedFwVersion, device, currentFw);
         }
      }

      /// <summary>
      /// Static and shared by all Storage instances; it maps a device label (fwlvalue) to the
      /// unsupported firmware reported for it, and this class never clears it.
      /// </summary>
      internal static Dictionary<string, string> unsupportedFwlst = new Dictionary<string, string>();

      /// <summary>
      /// The two checks are independent. Each test data part is optional, and its root element name
      /// must match the name written by GetTdTestDataXml or GetSentron3WATestDataXml.
      /// </summary>
      private void LoadTestDeviceTestData(ObjectId objectId, ProjectItem projectItem)
      {
         var tdTestData = projectItem as TDDevice;
         if (tdTestData != null)
         {
            Uri tdTestDataUri = GetTdTestDataUri(GetProjectItemUri(objectId));
            if (m_Package.PartExists(tdTestDataUri))
            {
               using (Stream documentStream = m_Package.GetPart(tdTestDataUri).GetStream())
               {
                  XDocument tdTestDataDocument = XML.LoadValidXmlFromStream(documentStream);
                  // The versioned visitor fills the device's existing TestData object in place
                  // from the TestData element.
                  tdTestData.TestData.AcceptVisitor(new TdTestDataVisitors.VersionedXmlDeserializationVisitor(), tdTestDataDocument.Element("TestData"));
               }
            }
         }
         var sentron3WATestData = projectItem as Sentron3WADevice;
         if (sentron3WATestData != null)
         {
            Uri sentron3WATestDataUri = GetSentron3WATestDataUri(GetProjectItemUri(objectId));
            if (m_Package.PartExists(sentron3WATestDataUri))
            {
               using (Stream documentStream = m_Package.GetPart(sentron3WATestDataUri).GetStream())
               {
                  XDocument sentron3WATestDataDocument = XML.LoadValidXmlFromStream(documentStream);
                  sentron3WATestData.TestData.AcceptVisitor(new Sentron3WATestDataVisitors.VersionedXmlDeserializationVisitor(), sentron3WATestDataDocument.Element("TestDataSentron3WA"));
               }
            }
         }
      }

      private void LoadTestCloudData(ObjectId objectId, ProjectItem projectItem)
      {
         // Only bodies that provide cloud data are filled, and only when a CloudData.xml part
         // exists for the item.
         var cloudData = projectItem as ICloudDataProvider;
         if (cloudData != null)
         {
            Uri testCloudDataUri = GetProjectItemCloudUri(objectId);
            if (m_Package.PartExists(testCloudDataUri))
            {
               using (Stream documentStream = m_Package.GetPart(testCloudDataUri).GetStream())
               {
                  XDocument testCloudDataDocument = XML.LoadValidXmlFromStream(documentStream);
                  cloudData.CloudData.Init(testCloudDataDocument);
               }
            }
         }
      }

      /// <summary>
      /// Properties.xml is required, because Package.GetPart throws when the part is missing; test
      /// data and cloud data are added afterwards only if their parts exist.
      /// </summary>
      ProjectItem IProjectItemStorage.LoadProjectItem(ObjectId objectId)
      {
         lock (m_PackageLock)
         {
            if (!IsOpen) return null;
            Uri projectItemUri = GetProjectItemUri(objectId);
            using (Stream documentStream = m_Package.GetPart(projectItemUri).GetStream())
            {
               ProjectItem projectItem = StorageFormat.CreateProjectItemFromXml(XML.LoadValidXmlFromStream(documentStream));
               LoadTestDeviceTestData(objectId, projectItem);
               LoadTestCloudData(objectId, projectItem);
               return projectItem;
            }
         }
      }

      protected static SeverityFeedbackHandler s_SeverityFeedbackHandler;
      /// <summary>
      /// Lazily creates a default handler on first get; setting null makes the next get create a
      /// fresh default. Creation is not synchronized.
      /// </summary>
      public static SeverityFeedbackHandler SeverityFeedbackHandler
      {
         get
         {
            if (s_SeverityFeedbackHandler == null)
            {
               s_SeverityFeedbackHandler = new SeverityFeedbackHandler(Severity.Result, false, true);
            }
            return s_SeverityFeedbackHandler;
         }
         set
         {
            s_SeverityFeedbackHandler = value;
         }
      }

      /// <summary>
      /// Guards m_Package and m_FileName across the storage's members; SaveStorageSession swaps
      /// m_Package only while Save holds it.
      /// </summary>
      private readonly object m_PackageLock = new object();

      /// <summary>
      /// Closing drops both the package and the file name, so IsOpen turns false and a later save
      /// of the same storage counts as Save As.
      /// </summary>
      void IDisposable.Dispose()
      {
         lock (m_PackageLock)
         {
            if (m_Package != null)
            {
               m_Package.Close();
               m_Package = null;
            }
            m_FileName = null;
         }
      }

      private static string GetContentType()
      {
         return "application/xml";
      }
      /// <summary>
      /// Returns the existing part or creates it as application/xml, so save code can overwrite
      /// parts without checking for them first.
      /// </summary>
      private static PackagePart GetPart(Package package, Uri uri)
      {
         if (package.PartExists(uri)) return package.GetPart(uri);
         return package.CreatePart(uri, GetContentType());
      }

      private static Uri GetIndexUri()
      {
         return new Uri("/Index.xml", UriKind.Relative);
      }

      /// <summary>
      /// Writes one H element per handle with id, name and typeId, the same attributes that
      /// LoadProjectItemHandles reads back.
      /// </summary>
      private static XDocument GetIndexXml(Index index)
      {
         var document = new XDocument();
         var xIndex = new XElement("Index", new XAttribute("version", "1.0"));

         foreach (IProjectItemHandle handle in index.Items)
         {
            xIndex.Add(
               new XElement("H",
                  new XAttribute("id", handle.ObjectId.ToString()),
                  new XAttribute("name", handle.Name),
                  new XAttribute("typeId", handle.TypeId.ToStorageId())));
         }
         document.Add(xIndex);

         return document;
      }

      private static Uri GetProjectUri()
      {
         return new Uri("/Project.xml", UriKind.Relative);
      }

      /// <summary>
      /// Holds the same three values that OpenFromPackage reads back.
      /// </summary>
      private static XDocument GetProjectXml(Project project)
      {
         var document = new XDocument();
         document.Add(
            new XElement("Project", new XAttribute("version", "1.0"),
               new XElement("CommServerProgId", project.CommServerProgId),
               new XElement("IsStep7Project", project.IsStep7Project),
               new XElement("ReportProperties", GetReportPropertiesXml(project.ReportProperties))));
         return document;
      }

      /// <summary>
      /// Recovers an item id from a relationship or part URI by picking the path segment that holds
      /// the id.
      /// </summary>
      private static ObjectId GetProjectItemObjectId(Uri uri)
      {
         Uri absoluteUri = uri;
         if (!absoluteUri.IsAbsoluteUri)
         {
            // Relative part URIs get a pack base so that Segments can be used.
            absoluteUri = new Uri("pack://application:,,," + uri, UriKind.Absolute);
         }
         int segmentNo;
         // VS Report designer uri starts with:
         // /ProjectItems/449cb959-ecc4-4d2c-abbf-6ad8439fafc7/664e5b1e-bfdd-4e81-bb98-e459e591de12/Device/Properties.xml
         if (absoluteUri.Segments.Length > 3)
         {
            // "/ProjectItems/abc/Properties.xml" has the segments "/", "ProjectItems/", "abc/" and
            // "Properties.xml"; four is more than three, so segment 2 gives "abc" once the slash
            // is trimmed. A three-segment path "/abc/Properties.xml" uses segment 1 instead.
            segmentNo = 2;
         }
         else
         {
            segmentNo = 1;
         }
         return ObjectId.FromString(absoluteUri.Segments[segmentNo].TrimEnd('/'));
      }

      private static Uri GetCommunicationParameterUri(ObjectId objectId)
      {
         return new Uri("/ProjectItems/" + objectId + "/CommunicationParameter.xml", UriKind.Relative);
      }

      /// <summary>
      /// The communication parameter, properties and cloud parts of an item share the folder named
      /// by its id.
      /// </summary>
      private static Uri GetProjectItemUri(ObjectId objectId)
      {
         return new Uri("/ProjectItems/" + objectId + "/Properties.xml", UriKind.Relative);
      }

      private static Uri GetProjectItemCloudUri(ObjectId objectId)
      {
         return new Uri("/ProjectItems/" + objectId + "/CloudData.xml", UriKind.Relative);
      }

      /// <summary>
      /// Lazy: the elements are built only when the XElement that receives them enumerates this
      /// sequence.
      /// </summary>
      private static IEnumerable<XElement> GetReportPropertiesXml(IEnumerable<ReportProperty> reportProperties)
      {
         foreach (ReportProperty reportProperty in reportProperties)
         {
            // Only the short class name is stored; LoadReportProperties adds the reports namespace
            // back before resolving it by reflection.
            var xReportProperty = new XElement("ReportProperty",
                  new XAttribute("type", reportProperty.GetType().Name),
                  new XAttribute("id", reportProperty.ID),
                  new XAttribute("placement", reportProperty.Placement),
                  new XAttribute("visible", reportProperty.Visible));

            // The checks are not exclusive, so a type that matches several of them gets every
            // matching element and attribute.
            if (reportProperty is ReportPropertyImage)
            {
               var reportPropertyImage = (ReportPropertyImage)reportProperty;
               xReportProperty.Add(new XElement("Image", reportPropertyImage.Image.SerializeImage()));
               xReportProperty.Add(new XElement("Size", new XAttribute("width", reportPropertyImage.Size.Width), new XAttribute("height", reportPropertyImage.Size.Height)));
            }

            if (reportProperty is ReportPropertyTextBase)
            {
               var reportPropertyTextBase = (ReportPropertyTextBase)reportProperty;
               xReportProperty.Add(new XElement("Font",
                     new XAttribute("name", reportPropertyTextBase.Font.Name),
                     new XAttribute("size", reportPropertyTextBase.Font.Size),
                     new XAttribute("style", reportPropertyTextBase.Font.Style),
                     new XAttribute("color", reportPropertyTextBase.FontColor.SerializeColor())));
            }

            if (reportProperty is ReportPropertyDateInfo)
            {
               xReportProperty.Add(new XAttribute("format", ((ReportPropertyDateInfo)reportProperty).Format));
            }

            if (reportProperty is ReportPropertyPageInfo)
            {
               xReportProperty.Add(new XAttribute("format", ((ReportPropertyPageInfo)reportProperty).Format));
            }
            yield return xReportProperty;
         }
      }

      private static XDocument GetTdTestDataXml(TDDevice tdDevice)
      {
         // Test data elements are version 1.0 for one device type and 1.1 for the other; the
         // loading visitors get the whole root element, attributes included.
         XElement xTestData = new XElement("TestData", new XAttribute("version", "1.0"));
         tdDevice.TestData.AcceptVisitor(new TdTestDataVisitors.VersionedXmlSerializationVisitor(), xTestData);
         XDocument document = new XDocument();
         document.Add(xTestData);
         return document;
      }

      private static XDocument GetSentron3WATestDataXml(Sentron3WADevice sentron3WADevice)
      {
         XElement xTestDataSentron3WA = new XElement("TestDataSentron3WA", new XAttribute("version", "1.1"));
         sentron3WADevice.TestData.AcceptVisitor(new Sentron3WATestDataVisitors.VersionedXmlSerializationVisitor(), xTestDataSentron3WA);
         XDocument document = new XDocument();
         document.Add(xTestDataSentron3WA);
         return document;
      }

      private static XDocument GetCloudDataXml(ICloudDataProvider cloudDataProvider)
      {
         XElement xCloudData = new XElement("CloudData", new XAttribute("version", "1.0"));
         cloudDataProvider.CloudData.ToXml(xCloudData);
         XDocument document = new XDocument();
         document.Add(xCloudData);
         return document;
      }

      /// <summary>
      /// The version part stores project.ProjectFormatVersion; OpenFromPackage does not read it.
      /// </summary>
      private static XDocument GetVersionXml(Project project)
      {
         var document = new XDocument();
         document.Add(
            new XElement("Version", new XAttribute("version", "1.0"),
               new XElement("Format", project.ProjectFormatVersion)));
         return document;
      }

      private void LoadReportProperties(XElement element, ReportProperties reportProperties)
      {
         foreach (XElement xReportProperty in element.GetElement("ReportProperties").GetElements("ReportProperty"))
         {
            string type = "Siemens.Automation.PMC.Controls.Reports." + xReportProperty.GetAttributeValue("type", "");
            // The type is resolved in the executing assembly and built with its parameterless
            // constructor; a name that does not resolve makes GetType return null, and
            // CreateInstance then throws.
            ReportProperty reportProperty = (ReportProperty)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(type));
            reportProperty.ID = xReportProperty.GetAttributeValue("id", "");
            reportProperty.Placement = xReportProperty.GetAttributeValue("placement", "").Parse<ReportPropertyPlacement>();
            reportProperty.Visible = xReportProperty.GetAttributeValue("visible", false);
            if (reportProperty is ReportPropertyTextBase)
            {
               var reportPropertyTextBase = (ReportPropertyTextBase)reportProperty;
               var element2 = xReportProperty.GetElement("Font");
               // Missing font attributes fall back to an empty name, size 0 and the Regular style.
               reportPropertyTextBase.Font = new ReportFont(new Font(
                  element2.GetAttributeValue("name", ""),
                  element2.GetAttributeValue("size", 0f),
                  element2.GetAttributeValue("style", FontStyle.Regular)));
               reportPropertyTextBase.FontColor = element2.GetAttributeValue("color", "").DeserializeColor();
            }
            if (reportProperty is ReportPropertyPageInfo)
            {
               ((ReportPropertyPageInfo)reportProperty).Format = xReportProperty.GetAttributeValue("format", ReportPageInfoFormat.Default);
            }
            if (reportProperty is ReportPropertyDateInfo)
            {
               ((ReportPropertyDateInfo)reportProperty).Format = xReportProperty.GetAttributeValue("format", ReportDateFormat.TT_MM_JJ);
            }
            // Images need both an Image and a Size element; if either is missing, Element returns
            // null and reading it throws.
            if (reportProperty is ReportPropertyImage)
            {
               ((ReportPropertyImage)reportProperty).Image = xReportProperty.Element("Image").Value.DeserializeImage();
               ((ReportPropertyImage)reportProperty).Size = new Size(
                  xReportProperty.Element("Size").GetAttributeValue("width", 0),
                  xReportProperty.Element("Size").GetAttributeValue("height", 0));
            }
            reportProperties.Add(reportProperty);
         }
      }

      /// <summary>
      /// Only the project header is read here; item handles and bodies are loaded later through the
      /// index and LoadProjectItem.
      /// </summary>
      private void OpenFromPackage(Project project)
      {
         using (Stream documentStream = m_Package.GetPart(GetProjectUri()).GetStream())
         {
            XElement rProject = XML.LoadValidXmlFromStream(documentStream).Element("Project");
            project.CommServerProgId = rProject.GetElement("CommServerProgId").GetValue();
            project.IsStep7Project = rProject.GetElement("IsStep7Project").GetValue<bool>();
            LoadReportProperties(rProject, project.ReportProperties);
         }
      }

      /// <summary>
      /// Links to an empty id are not stored. Relationships target the Properties.xml part of the
      /// linked item, which GetProjectItemObjectId maps back to its id on load.
      /// </summary>
      private static void SaveLink(PackagePart projectItemPartSource, ObjectId targetObjectId, RelationId relationId)
      {
         if (!targetObjectId.IsEmpty)
         {
            Uri uriTarget = GetProjectItemUri(targetObjectId);
            projectItemPartSource.CreateRelationship(uriTarget, TargetMode.Internal, relationId.ToRelationshipType());
         }
      }

      /// <summary>
      /// Writes every part of the project into package. newStorage, when not null, is passed to
      /// each saved handle's OnSaved; stream saves pass null.
      /// </summary>
      private static void SaveToPackage(Project project, Func<IProjectItemHandle, bool> projectItemFilter, Package package,
                                        Storage newStorage, IFeedbackProgressToken progressToken)
      {
         // Version, index and project parts are written before the items, so they are present even
         // when progressToken stops the item loop early.
         PackagePart versionPart = GetPart(package, StorageHelper.VersionUri);
         WriteToPart(GetVersionXml(project), versionPart);

         Uri indexUri = GetIndexUri();
         PackagePart indexPart = GetPart(package, indexUri);
         WriteToPart(GetIndexXml(project.Index), indexPart);

         Uri projectUri = GetProjectUri();
         PackagePart projectPart = GetPart(package, projectUri);
         WriteToPart(GetProjectXml(project), projectPart);

         foreach (var projectItemHandle in project.Index.Items.Where(projectItemFilter))
         {
            // A stop leaves the remaining items unwritten, but the project-properties
            // relationship, the stale-part cleanup and the flush still run.
            if (progressToken.IsStopped) break;
            Uri projectItemUri = GetProjectItemUri(projectItemHandle.ObjectId);
            PackagePart projectItemPart = GetPart(package, projectItemUri);
            WriteToPart(StorageFormat.GetProjectItemXml(projectItemHandle), projectItemPart);

            // Device test data is written only for bodies of the two device types that have test
            // data, under names derived from the item's Properties.xml URI.
            var tdDeviceFromPackage = projectItemHandle.LoadBody(null) as TDDevice;
            if (tdDeviceFromPackage != null)
            {
               Uri tdTestDataUri = GetTdTestDataUri(projectItemUri);
               PackagePart tdTestDataPart = GetPart(package, tdTestDataUri);
               WriteToPart(GetTdTestDataXml(tdDeviceFromPackage), tdTestDataPart);
            }
            var sentron3WADeviceFromPackage = projectItemHandle.LoadBody(null) as Sentron3WADevice;
            if (sentron3WADeviceFromPackage != null)
            {
               Uri sentron3WATestDataUri = GetSentron3WATestDataUri(projectItemUri);
               PackagePart sentron3WATestDataPart = GetPart(package, sentron3WATestDataUri);
               WriteToPart(GetSentron3WATestDataXml(sentron3WADeviceFromPackage), sentron3WATestDataPart);
            }
            var cloudDataFromPackage = projectItemHandle.GetBody() as ICloudDataProvider;
            if (cloudDataFromPackage != null)
            {
               Uri testDataCloudUri = GetProjectItemCloudUri(projectItemHandle.ObjectId);
               PackagePart testDataCloudPart = GetPart(package, testDataCloudUri);
               WriteToPart(GetCloudDataXml(cloudDataFromPackage), testDataCloudPart);
            }
            // Every written item gets a CommunicationParameter.xml part, because
            // LoadCommunicationParameter requires that part.
            Uri communicationParameterUri = GetCommunicationParameterUri(projectItemHandle.ObjectId);
            PackagePart communicationParameterPart = GetPart(package, communicationParameterUri);
            WriteToPart(StorageFormat.GetCommunicationParameterXml(projectItemHandle), communicationParameterPart);

            // Relationships are copied to an array before deleting, because the collection cannot
            // change while it is enumerated; the links are then rebuilt from the handle.
            foreach (var relationship in projectItemPart.GetRelationships().ToArray())
            {
               projectItemPart.DeleteRelationship(relationship.Id);
            }
            foreach (var link in projectItemHandle.Links.GetLinks())
            {
               SaveLink(projectItemPart, link.TargetId, link.RelationId);
            }
            // OnSaved runs after all of the item's parts and links have been written.
            if (newStorage != null)
            {
               projectItemHandle.OnSaved(newStorage);
            }
            // Progress is reported once for each item that is written.
            progressToken.Progress(1.0);
         }
         UpdateProjectPropertiesRelationship(project, package);

         // Parts for items no longer in the index are removed after all current items are written,
         // so a link from a kept item is rebuilt first. Relationships on the parts they point at
         // that lead back to the stale part are removed before the stale part itself is deleted.
         foreach (var part in package.GetParts().Where(x => x.Uri.ToString().EndsWith("Properties.xml")).ToArray())
         {
            // Any part whose URI ends in Properties.xml is treated as an item's part and
            // identified from its URI; items still in the index are kept.
            ObjectId objectId = GetProjectItemObjectId(part.Uri);
            if (project.Index.Items.Contains(objectId)) continue;
            foreach (var relationship in part.GetRelationships())
            {
               PackagePart otherPart = GetPart(package, relationship.TargetUri);
               foreach (var relationship2 in otherPart.GetRelationships().Where(r => r.TargetUri == part.Uri).ToArray())
               {
                  otherPart.DeleteRelationship(relationship2.Id);
               }
            }
            package.DeletePart(part.Uri);
         }

         package.Flush();
      }

      /// <summary>
      /// Resolves relative to the item's Properties.xml, so the id "abc" gives
      /// /ProjectItems/abc/TestData.xml; the other device type uses TestDataV2.xml in the same
      /// folder.
      /// </summary>
      private static Uri GetTdTestDataUri(Uri projectItemUri)
      {
         return PackUriHelper.ResolvePartUri(projectItemUri, new Uri("TestData.xml", UriKind.Relative));
      }

      private static Uri GetSentron3WATestDataUri(Uri projectItemUri)
      {
         return PackUriHelper.ResolvePartUri(projectItemUri, new Uri("TestDataV2.xml", UriKind.Relative));
      }

      private static void UpdateProjectPropertiesRelationship(Project project, Package package)
      {
         // The package-level project-properties relationship must point at the item whose id
         // equals project.MasterData.ID.
         Uri projectPropertiesUri = GetProjectItemUri(ObjectId.FromGuid(project.MasterData.ID));
         // SingleOrDefault throws if the package holds more than one relationship of this type. A
         // relationship with a different target is deleted and then recreated below.
         var relationship = package.GetRelationshipsByType(RelationId.ProjectProperties.ToRelationshipType()).SingleOrDefault();
         if (relationship != null && relationship.TargetUri != projectPropertiesUri)
         {
            package.DeleteRelationship(relationship.Id);
            relationship = null;
         }
         if (relationship == null)
         {
            package.CreateRelationship(projectPropertiesUri, TargetMode.Internal,
                                      RelationId.ProjectProperties.ToRelationshipType());
         }
      }

      /// <summary>
      /// Serializes the document as indented UTF-8 XML, two spaces per level, replacing whatever
      /// the part held before.
      /// </summary>
      private static void WriteToPart(XDocument document, PackagePart part)
      {
         using (var xmlWriter = new XmlTextWriter(part.GetStream(), System.Text.Encoding.UTF8))
         {
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 2;
            document.WriteTo(xmlWriter);
            xmlWriter.Flush();
            // Cuts the stream at the write position, so a shorter new document leaves no trailing
            // bytes from the part's earlier content.
            xmlWriter.BaseStream.SetLength(xmlWriter.BaseStream.Position);
         }
      }

      /// <summary>
      /// Manages the package swap for one file save: Open picks or creates the target package,
      /// Confirm adopts it into the storage, and Dispose always ends with the storage's file
      /// reopened read-only.
      /// </summary>
      private class SaveStorageSession : IDisposable
      {
         private readonly Storage m_Storage;
         private readonly string m_FileNameOld;
         private string m_FileNameNew;
         private bool m_IsConfirmed;

         internal bool IsSaveAs
         {
            // Compares full paths as plain strings; with no previous file the old name is "", so
            // the first save to a file is always Save As.
            get { return m_FileNameOld != m_FileNameNew; }
         }

         internal Package Package { get; private set; }

         internal SaveStorageSession(Storage storage)
         {
            m_Storage = storage;
            m_FileNameOld = storage.m_FileName.IsNotNullOrEmpty() ? Path.GetFullPath(storage.m_FileName) : "";
         }

         internal void Open(string fileName)
         {
            m_FileNameNew = Path.GetFullPath(fileName);
            // The target folder is created first; GetDirectoryName returns null for a root path,
            // and "" stands in for it.
            Directory.CreateDirectory(Path.GetDirectoryName(m_FileNameNew) ?? "");
            FileMode mode = FileMode.OpenOrCreate;
            if (IsSaveAs)
            {
               // An existing target of a Save As is overwritten with Create; the same-file save
               // opens with OpenOrCreate and overwrites the parts in place.
               if (File.Exists(m_FileNameNew))
               {
                  mode = FileMode.Create;
               }
               Package = Package.Open(m_FileNameNew, mode, FileAccess.ReadWrite);
            }
            else
            {
               // For the same file, the read-only package must be closed first, because it was
               // opened with FileShare.Read and a read-write open of that file would conflict with
               // it.
               ClosePackageOld();
               Package = Package.Open(m_FileNameNew, mode, FileAccess.ReadWrite);
               m_Storage.m_Package = Package;
            }
         }

         internal void Confirm()
         {
            if (IsSaveAs)
            {
               // The old package is closed only after the new one is fully written, so a failed
               // Save As leaves the original file untouched.
               ClosePackageOld();
               m_Storage.m_Package = Package;
               m_Storage.m_FileName = m_FileNameNew;
            }
            // Clearing Package keeps Dispose from closing the package that the storage now owns.
            Package = null;
            m_IsConfirmed = true;
         }

         public void Dispose()
         {
            // An unconfirmed Save As package is flushed and closed here, and the storage keeps its
            // old file.
            if (!m_IsConfirmed && IsSaveAs && Package != null)
            {
               Package.Flush();
               Package.Close();
            }
            Package = null;
            // After a save, this closes the storage's read-write package, flushing it, and then
            // reopens the current file read-only, as Open does.
            ClosePackageOld();
            if (m_Storage.m_FileName.IsNotNullOrEmpty())
            {
               m_Storage.m_Package = Package.Open(m_Storage.m_FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
         }

         private void ClosePackageOld()
         {
            if (m_Storage.m_Package != null)
            {
               // Only a package opened for writing is flushed before it is closed.
               if (m_Storage.m_Package.FileOpenAccess != FileAccess.Read)
               {
                  m_Storage.m_Package.Flush();
               }
               m_Storage.m_Package.Close();
               m_Storage.m_Package = null;
            }
         }
      }

      /// <summary>
      /// Null for storages opened from a stream or after Dispose; SaveStorageSession updates it
      /// after a confirmed Save As.
      /// </summary>
      private string m_FileName;
      /// <summary>
      /// The open package, null while closed; read-only after a file Open or file save, read-write
      /// after a non-temporary stream save.
      /// </summary>
      private Package m_Package;

      /// <summary>
      /// One logger shared by all instances, named after the declaring type.
      /// </summary>
      private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
   }
}
