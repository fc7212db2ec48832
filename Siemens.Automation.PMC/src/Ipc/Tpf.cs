/*
 * Reads and writes an XML device-configuration file whose elements live in DefaultNamespace. Parse
 * copies the General element's attributes into the project settings. It then turns every
 * DeviceItem under a SubsystemItem into a TpfDeviceProfibus or a TpfDeviceProfinet, chosen by the
 * item's BusCategory. Save rebuilds the same element layout from the held devices. Each device
 * subclass reads its own ParameterList after the TpfDevice constructor has read the shared
 * attributes and the ModuleList, then derives DeviceId and per-module Modbus addresses from ident
 * numbers. Tpf also acts as an INewProject, copying its file name and PLC name into a Project.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;
using log4net.Core;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Logging;

namespace Siemens.Automation.PMC.Ipc
{
    /// <summary>
    /// Holds the General settings and the device list of one configuration file; the device list is
    /// a data member, so data-contract serialization carries parsed devices along with the
    /// settings.
    /// </summary>
    [DataContract]
    public class Tpf : INewProject
    {
        /// <summary>
        /// IdentNumberProfibusCom800, IdentNumberProfibusCom100, IdentNumberProfibus3VL3WL and the
        /// two PAC values are compared against a Profibus device's own IdentNumber parameter, while
        /// IdentNumberProfinetComx00 is compared against a Profinet device's IdentNumber.
        /// </summary>
        public const string IdentNumberProfibusCom800 = "0x81A6";
        public const string IdentNumberProfibusCom100 = "0x81B6";
        public const string IdentNumberProfinetComx00 = "0x0E05";
        public const string IdentNumberProfibus3VL3WL = "0x80C0";
        public const string IdentNumberProfibusPac3200 = "0x8163";
        public const string IdentNumberProfibusPac4200 = "0x8173";
        /// <summary>
        /// Module ident numbers are matched only against the module in slot 0 of a Profinet device,
        /// where they select DeviceId.
        /// </summary>
        public const string ModuleIdentNumberPac3200 = "0x00000001";
        public const string ModuleIdentNumberPac4200 = "0x00000002";
        public const string ModuleIdentNumberCOM800 = "0x00000003";
        public const string ModuleIdentNumberCOM100 = "0x00000004";
        /// <summary>
        /// The three basic-type ident numbers map to BasicTypeForDevice values 1, 2 and 3 in the
        /// same order.
        /// </summary>
        public const string BasicType1IdentNumberSentron3VL3WL = "0x000A";
        public const string BasicType2IdentNumberSentron3VL3WL = "0x0014";
        public const string BasicType3IdentNumberSentron3VL3WL = "0x001E";
        /// <summary>
        /// Compared as text with a ModuleItem's Name attribute in the XPath query for 3VL3WL
        /// devices.
        /// </summary>
        public const string BasicTypeModuleName = "192";
        /// <summary>
        /// The known device ids are distinct powers of two (1, 2, 4, 8, 16, 32), but
        /// DeviceIdToTypeId accepts only single values, so a combination such as 3 throws like
        /// DeviceIdUnknown does.
        /// </summary>
        public const int DeviceIdUnknown = 0;
        public const int DeviceIdPac3200 = 1;
        public const int DeviceIdPac4200 = 2;
        public const int DeviceId3VL = 4;
        public const int DeviceId3WL = 8;
        public const int DeviceIdCom100 = 16;
        public const int DeviceIdCom800 = 32;
        /// <summary>
        /// Parse takes a SubsystemItem whose BusCategory equals CategoryProfibus, or that has none,
        /// as Profibus; one equal to CategoryProfinet is taken as Profinet. Save writes each
        /// subsystem with its category string.
        /// </summary>
        public static readonly string CategoryProfibus = "036D1499-387B-11D4-86E1-00E0987270B9";
        public static readonly XNamespace DefaultNamespace = XNamespace.Get("http://www.profibus.com/TCI/2006/03/TPF");
        public static readonly string CategoryProfinet = "DFC98364-DAB8-493B-BB92-23B3F92FEBCD";

        [DataMember] private readonly List<TpfDevice> m_TpfDevices = new List<TpfDevice>();

        private string m_PlcId;

        /// <summary>
        /// Assigning "" to PlcId goes through its setter, so a fresh instance has PlcId "Device
        /// Config", not an empty string.
        /// </summary>
        public Tpf()
        {
            CurrentLanguage = "en-GB";
            CommServerProgId = "";
            PlcId = "";
            PlcName = "";
            ProjectPath = "";
        }

        [DataMember]
        public string CommServerProgId { get; set; }

        [DataMember]
        public string CurrentLanguage { get; set; }

        [DataMember]
        public string FileName { get; private set; }

        /// <summary>
        /// A null or empty value is replaced by "Device Config", so GetProjectPath and
        /// GetProjectFileName always have a folder and file name to combine.
        /// </summary>
        [DataMember]
        public string PlcId
        {
            get { return m_PlcId; }
            set { m_PlcId = string.IsNullOrEmpty(value) ? "Device Config" : value; }
        }

        [DataMember]
        public string PlcName { get; set; }

        [DataMember]
        public string ProjectPath { get; set; }

        public IEnumerable<TpfDevice> Devices
        {
            get { return m_TpfDevices; }
        }

        /// <summary>
        /// Converts one single-bit device id into the matching TypeId. Any other value, including
        /// DeviceIdUnknown, throws a plain Exception naming the id.
        /// </summary>
        public static TypeId DeviceIdToTypeId(int deviceId)
        {
            switch (deviceId)
            {
                case DeviceIdCom100:
                    return TypeId.COM100;
                case DeviceIdCom800:
                    return TypeId.COM800;
                case DeviceIdPac3200:
                    return TypeId.PAC3200;
                case DeviceIdPac4200:
                    return TypeId.PAC4200;
                case DeviceId3VL:
                    return TypeId.Sentron3VL;
                case DeviceId3WL:
                    return TypeId.Sentron3WL;
                default:
                    throw new Exception("Unknown DeviceId: " + deviceId);
            }
        }

        /// <summary>
        /// Appends without checking for duplicates; Save writes a device only if it is a
        /// TpfDeviceProfibus or a TpfDeviceProfinet.
        /// </summary>
        public void AddDevice(TpfDevice tpfDevice)
        {
            m_TpfDevices.Add(tpfDevice);
        }

        /// <summary>
        /// Example: with ProjectPath "proj" and PlcId "P1", GetProjectPath gives "proj\P1" and the
        /// result is "proj\P1\P1.splx".
        /// </summary>
        public string GetProjectFileName()
        {
            return Path.Combine(GetProjectPath(), PlcId + ".splx");
        }

        /// <summary>
        /// Returns the directory part of ProjectPath, e.g. "a\b" gives "a". An empty path returns
        /// "" rather than the null that Path.GetDirectoryName would give.
        /// </summary>
        public string GetProjectRoot()
        {
            if (string.IsNullOrEmpty(ProjectPath))
            {
                return "";
            }
            return Path.GetDirectoryName(ProjectPath);
        }

        /// <summary>
        /// Path.Combine throws if ProjectPath is null, and ProjectPath has no null guard.
        /// </summary>
        public string GetProjectPath()
        {
            return Path.Combine(ProjectPath, PlcId);
        }

        /// <summary>
        /// FileName is recorded before the file is opened, so it is set even when opening or
        /// parsing throws.
        /// </summary>
        public Tpf Parse(string fileName)
        {
            FileName = fileName;
            using (var reader = new StreamReader(fileName))
            {
                return Parse(reader);
            }
        }

        /// <summary>
        /// Devices are appended to the existing list, so parsing twice into one instance keeps the
        /// earlier devices. Returns this, so a call can be chained after construction.
        /// </summary>
        public Tpf Parse(TextReader reader)
        {
            XDocument doc = XDocument.Load(reader);

            // First() throws InvalidOperationException when the document has no General element in
            // DefaultNamespace.
            XElement element = doc.Descendants(DefaultNamespace + "General").First();
            ProjectPath = element.GetAttributeValue("ProjectRelatedPath", "");
            CommServerProgId = element.GetAttributeValue("CommServer-ProgID", "");
            PlcId = element.GetAttributeValue("PlcID", "");
            PlcName = element.GetAttributeValue("PlcName", "");

            var language = element.GetAttributeValue("CurrentLanguage", "");
            // The file's language value is normalised through Languages to a full culture name
            // such as "en-GB"; Save later writes back only its first two characters.
            CurrentLanguage = Languages.Instance.GetLanguage(language).CultureInfoUi.Name;

            // Profibus devices are collected first, then Profinet devices, so the list keeps that
            // order rather than the file order. Descendants also finds DeviceItem elements nested
            // deeper than the DeviceList.
            m_TpfDevices.AddRange(doc.Descendants(DefaultNamespace + "SubsystemItem")
                .Select(item => new {item,busCategory = item.GetAttributeValue("BusCategory", "")})
                .Where(a => a.busCategory == CategoryProfibus || string.IsNullOrEmpty(a.busCategory))
                .SelectMany(a => a.item.Descendants(DefaultNamespace + "DeviceItem"),
                    (a, tpfDevice) => new TpfDeviceProfibus(tpfDevice)));

            // The cast to TpfDevice gives the projection the list's element type; without it the
            // anonymous-free lambda would produce TpfDeviceProfinet, which AddRange also accepts.
            m_TpfDevices.AddRange(
                doc.Descendants(DefaultNamespace + "SubsystemItem")
                    .Where(item => item.GetAttributeValue("BusCategory", "") == CategoryProfinet)
                    .SelectMany(item => item.Descendants(DefaultNamespace + "DeviceItem"),
                        (item, tpfDevice) => (TpfDevice) new TpfDeviceProfinet(tpfDevice)));

            return this;
        }

        /// <summary>
        /// Serialises the whole configuration into memory and logs it as one message at the given
        /// log4net level. The writer is disposed before the text is read, so the XML is complete.
        /// </summary>
        public void Save(ILog logger, Level level)
        {
            var builder = new StringBuilder();
            using (var writer = new StringWriter(builder))
            {
                Save(writer);
            }
            logger.Logger.Log(null, level, builder.ToString(), null);
        }

        /// <summary>
        /// Sets FileName before writing, as the file-based Parse does; StreamWriter replaces an
        /// existing file.
        /// </summary>
        public void Save(string fileName)
        {
            FileName = fileName;
            using (var writer = new StreamWriter(fileName))
            {
                Save(writer);
            }
        }

        /// <summary>
        /// Builds one SubsystemItem for each bus and always writes both, even when a DeviceList is
        /// empty. Every attribute value must be non-null, because XAttribute throws
        /// ArgumentNullException on null.
        /// </summary>
        public void Save(TextWriter writer)
        {
            // Profibus items carry only BusAddress and IdentNumber; IsSelected is written in
            // lowercase ("true"/"false"), the form Parse reads back.
            IEnumerable<XElement> profibusXElements = Devices.Where(x => x is TpfDeviceProfibus).Cast<TpfDeviceProfibus>()
                .Select(tpfDevice =>
                    new XElement(DefaultNamespace + "DeviceItem",
                        new XAttribute("DeviceReference", tpfDevice.DeviceReference),
                        new XAttribute("DeviceCommReference", tpfDevice.DeviceCommReference),
                        new XAttribute("Name", tpfDevice.Name),
                        new XAttribute("IsSelected", tpfDevice.IsSelected.ToString().ToLower()),
                        new XElement(DefaultNamespace + "ParameterList",
                            CreateParameterItem("BusAddress", tpfDevice.BusAddress.ToString()),
                            CreateParameterItem("IdentNumber", tpfDevice.IdentNumber)
                            )));

            XElement profibusSubsystemItem = new XElement(DefaultNamespace + "SubsystemItem",
                new XAttribute("BusCategory", CategoryProfibus),
                new XElement(DefaultNamespace + "DeviceList",
                    profibusXElements
                    ));

            // Profinet items also get a ModuleList with one ModuleItem at slot "0" holding
            // ModuleIdentNumber. On the next Parse, that slot-0 module is the one that sets
            // ModuleIdentNumber and DeviceId.
            IEnumerable<XElement> profinetXElements = Devices.Where(x => x is TpfDeviceProfinet).Cast<TpfDeviceProfinet>()
                .Select(tpfDevice =>
                    new XElement(DefaultNamespace + "DeviceItem",
                        new XAttribute("DeviceReference", tpfDevice.DeviceReference),
                        new XAttribute("DeviceCommReference", tpfDevice.DeviceCommReference),
                        new XAttribute("Name", tpfDevice.Name),
                        new XAttribute("IsSelected", tpfDevice.IsSelected.ToString().ToLower()),
                        new XElement(DefaultNamespace + "ParameterList",
                            CreateParameterItem("NameOfStation", tpfDevice.NameOfStation),
                            CreateParameterItem("IPAddress", tpfDevice.IPAddress),
                            CreateParameterItem("SubnetMask", tpfDevice.SubnetMask),
                            CreateParameterItem("DefaultGateway", tpfDevice.DefaultGateway),
                            CreateParameterItem("IdentNumber", tpfDevice.IdentNumber),
                            CreateParameterItem("VendorID", tpfDevice.VendorID),
                            CreateParameterItem("ObjectUUID_LocalIndex", tpfDevice.ObjectUUID_LocalIndex)
                            ),
                        new XElement(DefaultNamespace + "ModuleList",
                            new XElement(DefaultNamespace + "ModuleItem",
                                new XElement(DefaultNamespace + "ParameterList",
                                    CreateParameterItem("Slot", "0"),
                                    CreateParameterItem("IdentNumber", tpfDevice.ModuleIdentNumber)
                                    )
                                ))
                        )
                    );

            XElement profinetSubsystemItem = new XElement(DefaultNamespace + "SubsystemItem",
                new XAttribute("BusCategory", CategoryProfinet),
                new XElement(DefaultNamespace + "DeviceList",
                    profinetXElements
                    ));

            // CurrentLanguage.Substring(0, 2) needs at least two characters; with the default
            // "en-GB" it writes "en". A shorter value throws ArgumentOutOfRangeException.
            XDocument doc = new XDocument(
                new XElement(DefaultNamespace + "InvocationInterface",
                    new XElement(DefaultNamespace + "General",
                        new XAttribute("CurrentLanguage", CurrentLanguage.Substring(0, 2)),
                        new XAttribute("ProjectRelatedPath", ProjectPath),
                        new XAttribute("CommServer-ProgID", CommServerProgId),
                        new XAttribute("PlcID", PlcId),
                        new XAttribute("PlcName", PlcName)),
                    new XElement(DefaultNamespace + "SubsystemList",
                        profibusSubsystemItem,
                        profinetSubsystemItem
                        )));

            doc.Save(writer);
        }

        /// <summary>
        /// Used when this configuration starts a new project. The project file goes under
        /// ProjectPath\PlcId, the Description and Version master-data properties are set to empty,
        /// and the project name comes from PlcName.
        /// </summary>
        void INewProject.WriteToProject(Project project)
        {
            project.FileName = GetProjectFileName();
            project.MasterData.ParameterSetProperties.Get<IProperty>("Description").SetValueRaw("");
            project.MasterData.ParameterSetProperties.Get<IProperty>("Version").SetValueRaw("");
            project.ProjectName = PlcName;
            project.IsStep7Project = true;
        }

        /// <summary>
        /// Every parameter is written as a ParameterItem with Name and Value attributes, the shape
        /// both device constructors read back.
        /// </summary>
        private XElement CreateParameterItem(string name, string value)
        {
            return new XElement(DefaultNamespace + "ParameterItem", new XAttribute("Name", name), new XAttribute("Value", value));
        }
    }

    /// <summary>
    /// Base for both bus kinds. The KnownType attributes let a data-contract serializer rebuild the
    /// concrete subclass behind a TpfDevice reference, such as the entries of Tpf's device list.
    /// </summary>
    [DataContract]
    [KnownType(typeof (TpfDeviceProfibus))]
    [KnownType(typeof (TpfDeviceProfinet))]
    public abstract class TpfDevice
    {
        [DataMember]
        public string DeviceReference { get; set; }

        [DataMember]
        public string DeviceCommReference { get; set; }

        /// <summary>
        /// Stays 0 (DeviceIdUnknown) unless a subclass constructor recognises an ident number.
        /// </summary>
        [DataMember]
        public int DeviceId { get; set; }

        [DataMember]
        public string IdentNumber { get; set; }

        [DataMember]
        public bool IsSelected { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<TpfModule> Modules { get; set; }

        /// <summary>
        /// Gives every property a non-null value, so later string comparisons and Save's XAttribute
        /// calls do not meet null after construction.
        /// </summary>
        protected TpfDevice()
        {
            DeviceReference = "";
            DeviceCommReference = "";
            DeviceId = 0;
            IdentNumber = "";
            IsSelected = false;
            Name = "";
            Modules = new List<TpfModule>();
        }

        /// <summary>
        /// Reads the attributes shared by both bus kinds and the ModuleList before the subclass
        /// constructor body runs. This is why subclasses can walk Modules to assign Modbus
        /// addresses.
        /// </summary>
        protected TpfDevice(XElement xElement) : this()
        {
            DeviceReference = xElement.GetAttributeValue("DeviceReference", "");
            // A missing or empty DeviceCommReference falls back to DeviceReference, so both are
            // populated whenever DeviceReference is.
            string commReference = xElement.GetAttributeValue("DeviceCommReference", "");
            if (string.IsNullOrEmpty(commReference))
            {
                commReference = DeviceReference;
            }

            DeviceCommReference = commReference;
            IsSelected = xElement.GetAttributeValue("IsSelected", false);
            Name = xElement.GetAttributeValue("Name", "");

            // Matches by local name only, so a ModuleList in any namespace is accepted. Only the
            // first direct child with that name is used.
            XElement moduleListElement = xElement.Elements().ToList().FirstOrDefault(x => x.Name.LocalName == "ModuleList");

            if (moduleListElement != null)
            {
                foreach (XElement childElement in moduleListElement.Elements().ToList().Where(x => x.Name.LocalName == "ModuleItem").ToList())
                {
                    // TpfModule.CreateInstance may return null; those items are skipped, so
                    // Modules can hold fewer entries than the file has ModuleItem elements.
                    TpfModule tpfModule = TpfModule.CreateInstance(childElement);
                    if (tpfModule != null)
                    {
                        Modules.Add(tpfModule);
                    }
                }
            }
        }

        public abstract bool IsBds { get; }
        public abstract string Label { get; }
    }

    /// <summary>
    /// Profibus device. Its constructor fills BusAddress, IdentNumber and UsedConfigFile from the
    /// ParameterList, then derives DeviceId and module data from the ident number.
    /// </summary>
    [DataContract]
    public class TpfDeviceProfibus : TpfDevice
    {
        [DataMember]
        private int m_BusAddress;

        [DataMember]
        private string m_BasicTypeIdentNumber;

        [DataMember]
        private string m_UsedConfigFile;

        /// <summary>
        /// Set only when a UsedConfigFile parameter is present. It is not a data member, so Version
        /// depends on it being set in this constructor.
        /// </summary>
        private readonly GsdFile m_GsdFile;

        /// <summary>
        /// GetElement is called on the ParameterList without a null check here, so a DeviceItem
        /// without one depends on that helper's behaviour.
        /// </summary>
        public TpfDeviceProfibus(XElement item)
            : base(item)
        {
            // Runs after the base constructor, so the defaults (BusAddress 0, basic type 1) apply
            // before parameters are read.
            InitParameters();

            XNamespace ns = Tpf.DefaultNamespace;
            foreach (XElement parameter in item.GetElement(ns + "ParameterList").GetElements(ns + "ParameterItem"))
            {
                string name = parameter.GetAttributeValue("Name", "");
                switch (name)
                {
                    case "BusAddress":
                        int busAddress;
                        // A non-integer BusAddress skips the item with continue and leaves the
                        // default 0.
                        if (!int.TryParse(parameter.GetAttributeValue("Value", ""), out busAddress))
                        {
                            continue;
                        }
                        BusAddress = busAddress;
                        break;
                    case "IdentNumber":
                        IdentNumber = parameter.GetAttributeValue("Value", "");
                        // Only the PAC ident numbers set DeviceId here; COM800 and COM100 are
                        // handled after the loop, once the whole ParameterList has been read.
                        switch (IdentNumber)
                        {
                            case Tpf.IdentNumberProfibusPac3200:
                                DeviceId = Tpf.DeviceIdPac3200;
                                break;
                            case Tpf.IdentNumberProfibusPac4200:
                                DeviceId = Tpf.DeviceIdPac4200;
                                break;
                        }
                        break;
                    case "UsedConfigFile":
                        UsedConfigFile = parameter.GetAttributeValue("Value", "");
                        m_GsdFile = new GsdFile(UsedConfigFile);
                        break;
                }
            }

            if (IdentNumber == Tpf.IdentNumberProfibusCom800)
            {
                foreach (TpfModule tpfModule in Modules)
                {
                    // Each module's Modbus address is its hex IdentNumber, without the
                    // two-character prefix, minus 9. Example: "0x000A" gives 10 - 9 = 1. A value
                    // that is not hex after the prefix makes int.Parse throw FormatException.
                    tpfModule.ModbusAddress = int.Parse(tpfModule.IdentNumber.Substring("0x".Length), NumberStyles.HexNumber) - 9;
                    tpfModule.DisplayName = string.Format(Properties.Resource.TciBreakerName, tpfModule.ModbusAddress);
                }
                DeviceId = Tpf.DeviceIdCom800;
            }

            if (IdentNumber == Tpf.IdentNumberProfibusCom100)
            {
                foreach (TpfModule tpfModule in Modules)
                {
                    // Same scheme with an offset of 1. Example: "0x0002" gives 2 - 1 = 1.
                    tpfModule.ModbusAddress = int.Parse(tpfModule.IdentNumber.Substring("0x".Length), NumberStyles.HexNumber) - 1;
                    tpfModule.DisplayName = string.Format(Properties.Resource.TciBreakerName, tpfModule.ModbusAddress);
                }
                DeviceId = Tpf.DeviceIdCom100;
            }

            if (IdentNumber == Tpf.IdentNumberProfibus3VL3WL)
            {
                // Converts the element to an XmlDocument so an XPath query with a namespace prefix
                // can find the IdentNumber value of the ModuleItem named by BasicTypeModuleName.
                XmlDocument xmlDoc = new XmlDocument();
                XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlnsManager.AddNamespace("ns", ns.NamespaceName);
                xmlDoc.LoadXml(item.ToString());
                string xPathToModule = string.Format("//ns:ModuleList/ns:ModuleItem[@Name='{0}']//ns:ParameterItem[@Name='IdentNumber']/@Value", Tpf.BasicTypeModuleName);
                XmlNode node = xmlDoc.SelectSingleNode(xPathToModule, xmlnsManager);
                // With no matching module, BasicTypeIdentNumber keeps the BasicType1 default set
                // by InitParameters.
                if (node != null)
                {
                    BasicTypeIdentNumber = node.Value;
                }
            }
        }

        /// <summary>
        /// Parameterless constructor for building a device in code; it starts from the same
        /// defaults as the parsing constructor.
        /// </summary>
        public TpfDeviceProfibus()
        {
            InitParameters();
        }

        public int BusAddress
        {
            get { return m_BusAddress; }
            set { m_BusAddress = value; }
        }

        public string BasicTypeIdentNumber
        {
            get { return m_BasicTypeIdentNumber; }
            set { m_BasicTypeIdentNumber = value; }
        }

        /// <summary>
        /// Maps BasicTypeIdentNumber to 1, 2 or 3; any other value throws
        /// ArgumentOutOfRangeException naming the property.
        /// </summary>
        public int BasicTypeForDevice
        {
            get
            {
                switch (BasicTypeIdentNumber)
                {
                    case Tpf.BasicType1IdentNumberSentron3VL3WL:
                        return 1;
                    case Tpf.BasicType2IdentNumberSentron3VL3WL:
                        return 2;
                    case Tpf.BasicType3IdentNumberSentron3VL3WL:
                        return 3;
                    default:
                        throw new ArgumentOutOfRangeException("BasicTypeIdentNumber");
                }
            }
        }

        public string UsedConfigFile
        {
            get { return m_UsedConfigFile; }
            set { m_UsedConfigFile = value; }
        }

        /// <summary>
        /// Returns the config file's version, or "" when no UsedConfigFile parameter was parsed.
        /// </summary>
        public string Version
        {
            get
            {
                if (m_GsdFile != null)
                {
                    return m_GsdFile.Version;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// True only for the COM800 and COM100 ident numbers, the same two that trigger the module
        /// address loops in the constructor.
        /// </summary>
        public override bool IsBds
        {
            get { return this.IdentNumber == Tpf.IdentNumberProfibusCom800 || this.IdentNumber == Tpf.IdentNumberProfibusCom100; }
        }

        /// <summary>
        /// Example: bus address 5 and name "Dev" give "(5) Dev".
        /// </summary>
        public override string Label
        {
            get { return string.Format("({0}) {1}", this.BusAddress, this.Name); }
        }

        /// <summary>
        /// Shared by both constructors so a device starts at basic type 1 and bus address 0
        /// whichever way it is built.
        /// </summary>
        private void InitParameters()
        {
            m_BasicTypeIdentNumber = Tpf.BasicType1IdentNumberSentron3VL3WL;
            m_BusAddress = 0;
        }
    }

    /// <summary>
    /// Profinet device. Its constructor reads network settings from the ParameterList and uses the
    /// slot-0 module to choose DeviceId; modules in other slots become breakers addressed by slot
    /// number.
    /// </summary>
    [DataContract]
    public class TpfDeviceProfinet : TpfDevice
    {
        [DataMember]
        private string m_IpAddress;

        [DataMember]
        private string m_SubnetMask;

        [DataMember]
        private string m_DefaultGateway;

        [DataMember]
        private string m_VendorId;

        [DataMember]
        private string m_ObjectUuidLocalIndex;

        [DataMember]
        private string m_NameOfStation;

        [DataMember]
        private string m_ModuleIdentNumber;

        /// <summary>
        /// IdentNumber is read from the ParameterList, but DeviceId comes only from the slot-0
        /// module's ident number, not from the device's own IdentNumber.
        /// </summary>
        public TpfDeviceProfinet(XElement item) : base(item)
        {
            InitProperties();

            XNamespace ns = Tpf.DefaultNamespace;
            foreach (XElement parameter in item.GetElement(ns + "ParameterList").GetElements(ns + "ParameterItem"))
            {
                switch (parameter.GetAttributeValue("Name", ""))
                {
                    case "NameOfStation":
                        NameOfStation = parameter.GetAttributeValue("Value", "");
                        break;
                    case "IPAddress":
                        IPAddress = parameter.GetAttributeValue("Value", "");
                        break;
                    case "SubnetMask":
                        SubnetMask = parameter.GetAttributeValue("Value", "");
                        break;
                    case "DefaultGateway":
                        DefaultGateway = parameter.GetAttributeValue("Value", "");
                        break;
                    case "IdentNumber":
                        IdentNumber = parameter.GetAttributeValue("Value", "");
                        break;
                    case "VendorID":
                        VendorID = parameter.GetAttributeValue("Value", "");
                        break;
                    case "ObjectUUID_LocalIndex":
                        ObjectUUID_LocalIndex = parameter.GetAttributeValue("Value", "");
                        break;
                }
            }

            foreach (TpfModule tpfModule in Modules)
            {
                // If several modules report slot 0, the last one decides ModuleIdentNumber and
                // DeviceId. A slot-0 ident number outside the four known values leaves DeviceId at
                // 0.
                if (tpfModule.SlotNumber == 0)
                {
                    ModuleIdentNumber = tpfModule.IdentNumber;
                    switch (ModuleIdentNumber)
                    {
                        case Tpf.ModuleIdentNumberPac3200:
                            DeviceId = Tpf.DeviceIdPac3200;
                            break;
                        case Tpf.ModuleIdentNumberPac4200:
                            DeviceId = Tpf.DeviceIdPac4200;
                            break;
                        case Tpf.ModuleIdentNumberCOM800:
                            DeviceId = Tpf.DeviceIdCom800;
                            break;
                        case Tpf.ModuleIdentNumberCOM100:
                            DeviceId = Tpf.DeviceIdCom100;
                            break;
                    }
                }
                else
                {
                    // Non-zero slots use the slot number directly as Modbus address, e.g. slot 3
                    // gives address 3 and the matching display name.
                    tpfModule.ModbusAddress = tpfModule.SlotNumber;
                    tpfModule.DisplayName = string.Format(Properties.Resource.TciBreakerName, tpfModule.ModbusAddress);
                }
            }
        }

        /// <summary>
        /// Parameterless constructor for building a device in code; all string fields start as "".
        /// </summary>
        public TpfDeviceProfinet()
        {

            InitProperties();
        }

        public string IPAddress
        {
            get { return m_IpAddress.IsNullOrEmpty() ? System.Net.IPAddress.None.ToString() : m_IpAddress; }
            set { m_IpAddress = value; }
        }

        public string SubnetMask
        {
            get { return m_SubnetMask.IsNullOrEmpty() ? System.Net.IPAddress.None.ToString() : m_SubnetMask; }
            set { m_SubnetMask = value; }
        }

        public string DefaultGateway
        {
            get { return m_DefaultGateway.IsNullOrEmpty() ? System.Net.IPAddress.None.ToString() : m_DefaultGateway; }
            set { m_DefaultGateway = value; }
        }

        public string VendorID
        {
            get { return m_VendorId; }
            set { m_VendorId = value; }
        }

        public string ObjectUUID_LocalIndex
        {
            get { return m_ObjectUuidLocalIndex; }
            set { m_ObjectUuidLocalIndex = value; }
        }

        public string NameOfStation
        {
            get { return m_NameOfStation; }
            set { m_NameOfStation = value; }
        }

        public string ModuleIdentNumber
        {
            get { return m_ModuleIdentNumber; }
            set { m_ModuleIdentNumber = value; }
        }

        /// <summary>
        /// True only when the device's own IdentNumber equals IdentNumberProfinetComx00.
        /// </summary>
        public override bool IsBds
        {
            get { return this.IdentNumber == Tpf.IdentNumberProfinetComx00; }
        }

        public override string Label
        {
            // Shows the station name instead of the address when IPAddress equals the DefaultIP
            // app setting. If that setting is missing, the comparison with null is false and the
            // address is shown.
            get { return string.Format("{0} {1}", this.Name, this.IPAddress == ConfigurationManager.AppSettings["DefaultIP"] ? this.NameOfStation : this.IPAddress); }
        }

        /// <summary>
        /// Sets every stored string to "". The network getters therefore return IPAddress.None
        /// until a value is parsed or assigned.
        /// </summary>
        private void InitProperties()
        {
            m_IpAddress = "";
            m_SubnetMask = "";
            m_DefaultGateway = "";
            m_VendorId = "";
            m_ObjectUuidLocalIndex = "";
            m_NameOfStation = "";
            m_ModuleIdentNumber = "";
        }
    }
}
