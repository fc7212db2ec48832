/*
 * Turns a SIMARIS .sx export into a tree of SimarisDevice objects plus project header data. Parse
 * opens the file through SimarisXmlFile, reads the root attributes with ParseHeader, then
 * ParseDeviceNode walks every element depth-first. For each element, GetDeviceType picks a list of
 * ValueDefinitions, TryParseOneParameter evaluates each XPath and runs its value parser, and
 * TryParseDeviceParameters decides whether the element becomes a device. Devices are built by one
 * shared factory and hung under the nearest ancestor element that was itself a device. Failures
 * end in an empty SimarisParseResult, with user-facing messages added to the caller's feedback
 * collection.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices;
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class Parser
    {
        #region Private Methods
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the parsed devices only when the file exists, no error is present in
        /// userFeedback after the file is created and after the tree walk, and no exception was
        /// thrown. Every other path returns an empty result. A missing file yields that empty
        /// result without adding any feedback entry.
        /// </summary>
        public static SimarisParseResult Parse(string zipFileName, ParseFeedbackCollection userFeedback)
        {
            try
            {
                ParseFeedbackCollection messages = new ParseFeedbackCollection();

                if (File.Exists(zipFileName))
                {
                    XmlFile xmlFile = SimarisXmlFile.Create(zipFileName, userFeedback);
                    // SimarisXmlFile.Create reports its problems into userFeedback, so an error
                    // there stops parsing before anything is read. An error already in the
                    // collection before this call stops parsing here too, because HasError checks
                    // the whole list.
                    if (userFeedback.HasError) return new SimarisParseResult();
                    string errors = xmlFile.ValidateXml();
                    errors = "";
					if (!string.IsNullOrEmpty(errors))
                    {
                        s_Logger.ErrorFormat("Parse: Simaris file does not conform to the schema. \nProblems:\n{0}", errors);
                        return new SimarisParseResult();
                    }

                    // Binds the prefix "file" to the transfer-file namespace. The child-element
                    // XPaths in the value definitions use this prefix and could not be evaluated
                    // without the binding.
                    XmlNamespaceManager xmlNameSpaceManager = new XmlNamespaceManager(xmlFile.NameTable);
                    xmlNameSpaceManager.AddNamespace(acNamespace, nsTransferFile);
                    SimarisFileHeaderInformationCollection headerInformation = ParseHeader(xmlFile.Document.Root);
                    // Only the product version is logged; the complete header collection is passed
                    // on in the result.
                    s_Logger.InfoFormat("Parser.Parse: Parsing Simaris export. ProductVersion = {0}", headerInformation.Get(SimarisFileHeaderInformationCollection.InfoName.SimarisProductVersion));
                    // The root device is built from an empty parameter set and serves only as a
                    // container. Its Children, not the root itself, become the result's device
                    // list.
                    SimarisDevice rootDevice = s_SimarisDeviceFactory.Create(new SimarisParameters(), new ParseFeedbackCollection());
                    // Starting with an empty parent name means devices found directly under the
                    // root get no ParentName parameter.
                    ParseDeviceNode(xmlFile.Document.Root, xmlNameSpaceManager, "", rootDevice);
                    // Device parsing reports into per-element collections rather than
                    // userFeedback, so this check sees only errors that were present before the
                    // tree walk.
                    if (!userFeedback.HasError)  return new SimarisParseResult(rootDevice.Children, headerInformation);
				}
            }
            catch (Exception e)
            {
                // Any exception, including XPath or cast failures deep in the tree walk, is logged
                // with its inner exception and turned into one generic error message. The partly
                // built tree is discarded.
                s_Logger.ErrorFormat("Parser.Parse: unhandled exception during parsing: {0}, InnerException = {1}", e, e.InnerException);
                userFeedback.Add(() => { return String.Format(Resource.SimarisParseError_UnknownError_CAT_MESSAGE); }, ParseFeedbackCollection.Severity.Error);
            }
            return new SimarisParseResult();
        }

        /// <summary>
        /// Reads eleven fixed attributes from the root element, one for each InfoName, so every
        /// name has an entry afterwards. Attribute names are matched exactly, including their mixed
        /// casing. Absent attributes are stored as empty strings.
        /// </summary>
        protected static SimarisFileHeaderInformationCollection
            ParseHeader(XElement rootNode)
        {
            SimarisFileHeaderInformationCollection parameters = new SimarisFileHeaderInformationCollection();
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.SimarisProductVersion, ReadAttribute(rootNode, "SystemVersion", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.Country, ReadAttribute(rootNode, "country", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.CreationSystem, ReadAttribute(rootNode, "CreationSystem", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.Customer, ReadAttribute(rootNode, "customer", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.CustomerCity, ReadAttribute(rootNode, "customercity", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.LastModified, ReadAttribute(rootNode, "LastModified", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.PlanningOffice, ReadAttribute(rootNode, "planningoffice", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.ProjectComment, ReadAttribute(rootNode, "projectcomment", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.ProjectName, ReadAttribute(rootNode, "ProjectName", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.ProjectShortDescription, ReadAttribute(rootNode, "projectshortdesc", ""));
            parameters.Add(SimarisFileHeaderInformationCollection.InfoName.User, ReadAttribute(rootNode, "User", ""));
            return parameters;
        }

        /// <summary>
        /// Looks the attribute up by name in no namespace. Returns defaultValue when the attribute
        /// is absent, otherwise its raw value, which may be empty.
        /// </summary>
        protected static string ReadAttribute(XElement node, string name, string defaultValue)
        {
            return node.Attribute(name) == null
                ? defaultValue
                : node.Attribute(name).Value;
        }

        /// <summary>
        /// Recursively visits node and all its descendants depth-first. When node parses as a
        /// device, the new device is appended to parentDevice.Children and becomes the parent for
        /// everything below, with its Name as parentBreakerName. Otherwise the descendants attach
        /// to the same parent node would have used. Example: root &gt; A (DeviceName "D1") &gt;
        /// wrapper with neither DeviceName nor DistributionName &gt; B (DeviceName "Q1") gives D1
        /// under the root device and Q1 under D1 with ParentName "D1".
        /// </summary>
        protected static void ParseDeviceNode(XElement node, XmlNamespaceManager xmlNameSpaceManager, string parentBreakerName, SimarisDevice parentDevice)
        {
            SimarisParameters parameters;
            // Each element gets its own feedback collection, which the factory receives for the
            // created device. When the element does not become a device, its warnings go nowhere.
            ParseFeedbackCollection messages = new ParseFeedbackCollection();
            if (TryParseDeviceParameters(node, xmlNameSpaceManager, messages, out parameters))
            {
                if (!string.IsNullOrEmpty(parentBreakerName))
                {
                    // Added only after parsing; neither value-definition list reads ParentName, so
                    // this Add cannot collide with a parsed entry.
                    parameters.Add(SimarisParameterNames.ParentName, parentBreakerName);
                }
                SimarisDevice device = s_SimarisDeviceFactory.Create(parameters, messages);
                parentDevice.Children.Add(device);
                parentBreakerName = device.Name;
                parentDevice = device;

            }
            if (node.HasElements)
            {
                // Recursion continues below every element whether or not it became a device, so a
                // device nested inside a rejected element is still found.
                node.Elements().ForEach(x => ParseDeviceNode(x, xmlNameSpaceManager, parentBreakerName, parentDevice));
            }
        }

        internal enum DeviceType { Breaker, BreakerAccessory, Generic }

        /// <summary>
        /// Classifies an element by its local name, ignoring namespace, and by the start of its
        /// mrpdfull attribute. Example: AbstractDevice with "3WL1..." is Breaker, and addondevice
        /// with "3VA9..." is BreakerAccessory. An AbstractDevice with "3VA9..." is also Breaker,
        /// because it starts with 3VA. Any other element name, a missing attribute or another
        /// prefix gives Generic.
        /// </summary>
        protected static DeviceType GetDeviceType(XElement node)
        {
            if (node.Name.LocalName == "AbstractDevice")
            {
                XAttribute attribute = node.Attribute("mrpdfull");
                if (attribute == null)
                {
                    return DeviceType.Generic;
                }
                if (attribute.Value.StartsWith("3VL") || attribute.Value.StartsWith("3WL") || attribute.Value.StartsWith("3VA"))
                {
                    return DeviceType.Breaker;
                }
            }

            if (node.Name.LocalName == "addondevice")
            {
                XAttribute attribute = node.Attribute("mrpdfull");
                if (attribute == null)
                {
                    return DeviceType.Generic;
                }
                if (attribute.Value.StartsWith("3VA9"))
                {
                    return DeviceType.BreakerAccessory;
                }
            }
            return DeviceType.Generic;
        }

        /// <summary>
        /// Evaluates every definition for the element's device type, in list order. Values that are
        /// not found are skipped. An invalid OrderNumber is still stored and only warned about for
        /// breakers. Any other invalid value adds a warning and rejects the element. The element
        /// counts as a device only if nothing rejected it and a DeviceName was found. Example:
        /// DeviceName "Q1" with a ratedcurrent that DoubleParser rejects gives one warning and
        /// returns false.
        /// </summary>
        protected static bool TryParseDeviceParameters(XElement abstractDevice, XmlNamespaceManager xmlNameSpaceManager, ParseFeedbackCollection userFeedback, out SimarisParameters simarisParameters)
        {
            simarisParameters = new SimarisParameters();
            bool validDevice = true;
            foreach (ValueDefinition valueDefinition in GetCurrentValueDefinitions(abstractDevice))
            {
                object value;
                ParseParameterResult result = TryParseOneParameter(abstractDevice, xmlNameSpaceManager, valueDefinition, out value);
                switch (result)
                {
                    case ParseParameterResult.InvalidData:
                        // The parser's out value is kept even though parsing failed. The warning's
                        // lambda captures it and casts it to OrderNumber only when the message is
                        // generated.
                        if (valueDefinition.Parameter == SimarisParameterNames.OrderNumber)
                        {
                            simarisParameters.Add(valueDefinition.Parameter, value);
                            if (GetDeviceType(abstractDevice) == DeviceType.Breaker)
                            {
                                userFeedback.Add(() => { return String.Format(Resource.SimarisParseError_UnsupportedOrderNumber_CAT_MESSAGE, ((OrderNumber)value).Mlfb); },
                                    ParseFeedbackCollection.Severity.Warning);
                            }
                        }
                        else
                        {
                            // The lambda captures this iteration's valueDefinition, so each
                            // message names its own parameter.
                            userFeedback.Add(() => { return String.Format(Resource.SimarisParseError_UnsupportedData_CAT_MESSAGE, valueDefinition.Parameter); }, 
                                ParseFeedbackCollection.Severity.Warning);
                            validDevice = false;
                        }
                        break;

                    case ParseParameterResult.Ok:
                        // The check also keeps Dictionary.Add from throwing when a parameter has a
                        // second definition in the list.
                        if (!simarisParameters.Contains(valueDefinition.Parameter))
                        {
                            simarisParameters.Add(valueDefinition.Parameter, value);
                        }
                        break;
                }
            }
            // Example: a generic element carrying only DistributionName "D1" still becomes a
            // device named D1, because the second DeviceName definition supplies it.
            return validDevice && simarisParameters.Contains(SimarisParameterNames.DeviceName);
        }

        /// <summary>
        /// Definitions for breakers. First come the element's own identifying attributes. Then four
        /// groups follow, TripUnitL, TripUnitS, TripUnitI and TripUnitG, each reading current,
        /// time, characteristic and state from child elements in the file namespace.
        /// Characteristics go through a RestrictedStringParser over STANDARD, I2T and I4T, and
        /// states through a BooleanParser over ON and OFF. A breaker lacking a trip-unit element
        /// simply lacks those parameters.
        /// </summary>
        private static readonly List<ValueDefinition> s_SentronValueDefinitions = new List<ValueDefinition>
        {
            new ValueDefinition(SimarisParameterNames.DeviceName, "@DeviceName", new StringValueParser()),
            new ValueDefinition(SimarisParameterNames.DeviceUserName, "@DeviceUserName", new StringValueParser()),
            new ValueDefinition(SimarisParameterNames.OrderNumber, "@mrpdfull", new OrderNumberParser()),
            new ValueDefinition(SimarisParameterNames.I_Rated, "@ratedcurrent", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.I_Nominal, "@nominalcurrent", new DoubleParser()),

            new ValueDefinition(SimarisParameterNames.I_OverloadProtection, "file:circuitbreaker/file:TripUnitL/file:I/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.T_OverloadProtection, "file:circuitbreaker/file:TripUnitL/file:T/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.CurveTypeOverloadProtection, "file:circuitbreaker/file:TripUnitL/file:Characteristic/@characteristic", new RestrictedStringParser(new[] { "STANDARD", "I2T", "I4T" })),
            new ValueDefinition(SimarisParameterNames.OverloadProtectionEnabled, "file:circuitbreaker/file:TripUnitL/file:state/@state", new BooleanParser("ON", "OFF")),

            new ValueDefinition(SimarisParameterNames.I_ShortCircuitProtection, "file:circuitbreaker/file:TripUnitS/file:I/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.T_ShortCircuitProtection, "file:circuitbreaker/file:TripUnitS/file:T/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.CurveTypeShortCircuitProtection, "file:circuitbreaker/file:TripUnitS/file:Characteristic/@characteristic", new RestrictedStringParser(new[] { "STANDARD", "I2T", "I4T" })),
            new ValueDefinition(SimarisParameterNames.ShortCircuitProtectionEnabled, "file:circuitbreaker/file:TripUnitS/file:state/@state", new BooleanParser("ON", "OFF")),

            new ValueDefinition(SimarisParameterNames.I_ShortCircuitProtectionInst, "file:circuitbreaker/file:TripUnitI/file:I/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.T_ShortCircuitProtectionInst, "file:circuitbreaker/file:TripUnitI/file:T/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.CurveTypeShortCircuitProtectionInst, "file:circuitbreaker/file:TripUnitI/file:Characteristic/@characteristic", new RestrictedStringParser(new[] { "STANDARD", "I2T", "I4T" })),
            new ValueDefinition(SimarisParameterNames.ShortCircuitProtectionInstEnabled, "file:circuitbreaker/file:TripUnitI/file:state/@state", new BooleanParser("ON", "OFF")),

            new ValueDefinition(SimarisParameterNames.I_GroundFaultProtection, "file:circuitbreaker/file:TripUnitG/file:I/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.T_GroudFaultProtection, "file:circuitbreaker/file:TripUnitG/file:T/@value", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.CurveTypeGroundFaultProtection, "file:circuitbreaker/file:TripUnitG/file:Characteristic/@characteristic", new RestrictedStringParser(new[] { "STANDARD", "I2T", "I4T" })),
            new ValueDefinition(SimarisParameterNames.GroundFaultProtectionEnabled, "file:circuitbreaker/file:TripUnitG/file:state/@state", new BooleanParser("ON", "OFF"))
        };

        /// <summary>
        /// DeviceName appears twice. When both attributes exist, the first (DeviceName) is kept.
        /// The leading space in the second path is kept as written.
        /// </summary>
        private static readonly List<ValueDefinition> s_GenericValueDefinitions = new List<ValueDefinition>
        {
            new ValueDefinition(SimarisParameterNames.DeviceName, "@DeviceName", new StringValueParser()),
            new ValueDefinition(SimarisParameterNames.DeviceUserName, "@DeviceUserName", new StringValueParser()),
            new ValueDefinition(SimarisParameterNames.DeviceName, " @DistributionName", new StringValueParser()),
            new ValueDefinition(SimarisParameterNames.OrderNumber, "@mrpdfull", new OrderNumberParser()),
            new ValueDefinition(SimarisParameterNames.I_Rated, "@ratedcurrent", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.I_Nominal, "@nominalcurrent", new DoubleParser()),
            new ValueDefinition(SimarisParameterNames.SwitchTyp, "@switchtyp", new StringValueParser()),
        };

        /// <summary>
        /// One factory instance serves every parse, including creation of the container root
        /// device.
        /// </summary>
        private static readonly SimarisDeviceFactory s_SimarisDeviceFactory = new SimarisDeviceFactory();


        /// <summary>
        /// BreakerAccessory elements fall through to the default branch and use the generic
        /// definitions, exactly as Generic elements do.
        /// </summary>
        private static List<ValueDefinition> GetCurrentValueDefinitions(XElement abstractDevice)
        {
            switch (GetDeviceType(abstractDevice))
            {
                case DeviceType.Breaker: return s_SentronValueDefinitions;
                case DeviceType.Generic:
                default: return s_GenericValueDefinitions;
            }
        }

        /// <summary>
        /// NotFound means the path selected no attribute. InvalidData means an attribute was found
        /// but its parser rejected the text.
        /// </summary>
        public enum ParseParameterResult { NotFound, InvalidData, Ok }

        /// <summary>
        /// Evaluates the definition's XPath relative to the element and parses only the first
        /// selected node in document order; further matches are ignored. That first node is cast to
        /// XAttribute, so paths must select attributes. value stays null for NotFound and holds
        /// whatever the parser produced otherwise.
        /// </summary>
        protected static ParseParameterResult TryParseOneParameter(XElement abstractDevice, XmlNamespaceManager xmlNameSpaceManager, ValueDefinition valueDefinition, out object value)
        {
            value = null;
            XAttribute attribute = ((System.Collections.IEnumerable)abstractDevice.XPathEvaluate(valueDefinition.Path, xmlNameSpaceManager)).Cast<XAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                return valueDefinition.ValueParser.TryParseValue(attribute.Value, out value) ? ParseParameterResult.Ok : ParseParameterResult.InvalidData;
            }
            return ParseParameterResult.NotFound;
        }
        #endregion

        #region Private Constants
        /// <summary>
        /// Prefix that the value-definition paths use for elements of the transfer-file namespace.
        /// </summary>
        private const string acNamespace = "file";

        // namespace from transfer file sx
        private const string nsTransferFile = "http://www.vendor.example/simaris/TransferFile";
        #endregion

    }
}
