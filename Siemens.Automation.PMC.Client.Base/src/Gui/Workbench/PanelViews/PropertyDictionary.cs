/*
 * Builds, once per process, a static catalogue of property descriptions for the settings pages:
 * one table of PropertySpec rows per element type name, plus a few enum text tables. The static
 * constructor chooses the resource set and the UI culture, then initialize calls loadProperty for
 * every row. loadProperty reads the display name, category and description texts for the row,
 * falls back to the shared Global keys, and adds the spec to the table it is given. initialize
 * then registers the tables in dataDictionary under type names and the enum text tables in
 * textDictionary. The public lookups find a spec by element and property name, allowing one step
 * to the base type, and fill in its DefaultValue; the value helpers turn enum and bool values into
 * display texts and back using the same culture.
 */
#region Using Directives

using log4net;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums.SwitchingDevice;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using System.ComponentModel;
using DateTimeEditor = System.ComponentModel.Design.DateTimeEditor;

#endregion

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Das PropertyDictionary wird fuer die Einstellungsgruppierung und die Lokalisierung auf den Einstellungsseite benutzt. 
    /// Das einzige Interface zu persistenter Speicher ist zur Zeit das ResourceManager, als Objekt zu PropertyGrid kommt PropertySpec heraus.
    /// </summary>
    public class PropertyDictionary
    {
        //Um alle gleichen Werte fuer verschieden DomObjekte, wie Name, TypeName, ... nur einmal in resx zu speichern
        private static String GLOBAL_KEY = "Global" ;

        //um zur Zeit eine aktuelle culture zu definieren
        private static CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;

        // um auf PropertyDictionaryResource zu zugreifen
        private static ResourceManager resourceManager;

        // hier wird PropertySpec mit Key als domObject gespeichert
        private static IDictionary<string, IDictionary<string, PropertySpec>> dataDictionary = new Dictionary<string, IDictionary<string, PropertySpec>>();

        // hier wird Dictionary mit Key als domObject gespeichert
        private static IDictionary<string, IDictionary<string, string>> textDictionary = new Dictionary<string, IDictionary<string, string>>();

        /// <summary>
        /// Each table below is filled by initialize and then registered in dataDictionary under a
        /// type name. configurableElementProperty, systemMessageProperty and limitMessageProperty
        /// get no rows at all, so a lookup that reaches them behaves like a lookup of an unknown
        /// type and yields null.
        /// </summary>
        private static IDictionary<string, PropertySpec> configurableElementProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> folderProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> rootDataProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> mediumProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> projectProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> deviceProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Holds rows from two resource prefixes: SwitchingDevice.* rows with indexes 8–10 and
        /// 12–29, and Device.* slot rows with indexes 1–16. The table key is only the property
        /// name, so the prefix affects only which resource texts are read, not how the row is found
        /// later.
        /// </summary>
        private static IDictionary<string, PropertySpec> switchingDeviceProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Gets its own copy of the Device.* slot rows, built from the same resource keys as those
        /// in switchingDeviceProperty, plus MeasuringDevice.WiringType and
        /// Device.MeasuringPointsInSlots.
        /// </summary>
        private static IDictionary<string, PropertySpec> measuringDeviceProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> limitSetProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Besides the visible rows, this table holds eight dotted LimitSet.* paths with index -1.
        /// Those rows are built without resource texts.
        /// </summary>
        private static IDictionary<string, PropertySpec> measuringPointWithMeasurementProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> measuringPointProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> manualMeasuringPointProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> virtualMeasuringPointProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> unitProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> workUnitProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> capacityUnitProperty = new Dictionary<string, PropertySpec>();
        
        /// <summary>
        /// A text table: it maps an enum member name to its display text and is filled by
        /// loadPropertyText. It is registered in textDictionary, not dataDictionary, and is read by
        /// getPropertyDisplayText.
        /// </summary>
        private static IDictionary<string, string> mediumEnumProperty = new Dictionary<string, string>();
        /// <summary>
        /// Same form as mediumEnumProperty, holding the four DeviceDemoModeEnum members loaded in
        /// initialize.
        /// </summary>
        private static IDictionary<string, string> deviceDemoModeEnum = new Dictionary<string, string>();
        private static IDictionary<string, PropertySpec> limitProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Its rows are all loaded with readOnly true, so every entry carries ReadOnlyAttribute.Yes
        /// and ExclusiveReadOnlyAttribute.
        /// </summary>
        private static IDictionary<string, PropertySpec> readOnlyFolderProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> serverProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Not the same table as messageCategoryProperty further down. This one is registered under
        /// "MessageCategories", the other under "MessageCategory", and the two hold different rows.
        /// </summary>
        private static IDictionary<string, PropertySpec> messageCategoriesProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> messageProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> systemMessageProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> limitMessageProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> archiveConfigProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> archiveLogProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> archiveManagerProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> archiveConfigManagerProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> userProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> userGroupProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> userRightProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// This single instance is registered under nine type names, ReportATask through
        /// DataExportATask, in dataDictionary.
        /// </summary>
        private static IDictionary<string, PropertySpec> reportATaskProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> taskRootElementProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Filled under the resource prefix "SupplierAggrement" and registered under the key
        /// "SupplierAgreement".
        /// </summary>
        private static IDictionary<string, PropertySpec> supplierAgreementProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> tariffProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> costCenterRootProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> costCenterProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> costCenterFormulaMeasuringPointProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> mediumLinkProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> messageCategoryProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> messageStateProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> supplyAgreementLinkProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> measuringPointBaseLinkProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> readingCycleLimitProperty = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// These six protection and fuse tables are registered under their own type names. The
        /// SwitchingDevice rows named ...Value that are typed PropertyTable are kept apart from
        /// them in switchingDeviceProperty.
        /// </summary>
        private static IDictionary<string, PropertySpec> overloadProtectionLProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> nConductorProtectionProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> shorttimeDelayedShortcircuitProtectionProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> undelayedShortcircuitProtectionProperty= new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> groundFaultProtectionProperty = new Dictionary<string, PropertySpec>();
        private static IDictionary<string, PropertySpec> fuseProperty = new Dictionary<string, PropertySpec>();
     

        /// <summary>
        /// my logger for this class
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The static field initializers above, including the empty tables and the logger, run in
        /// text order before this body. initialize can therefore fill tables that already exist,
        /// and loadProperty can log through the logger.
        /// </summary>
        static PropertyDictionary()
        {
            // um auf PropertyDictionaryResource des laufenden Assembly zu zugreifen
            resourceManager = new ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary", Assembly.GetExecutingAssembly());
            // The static field initializer above read CurrentCulture; this overwrites it with
            // CurrentUICulture, so all lookups use the UI language as it stood when the class was
            // first touched. Later changes to the thread culture are not picked up.
            cultureInfo = Thread.CurrentThread.CurrentUICulture;

            // Runs inside the static constructor. If any loadProperty or loadPropertyText call
            // rethrows, the type initializer fails and every later use of PropertyDictionary
            // throws TypeInitializationException.
            initialize();
        }

        /// <summary>
        /// initalize all dictionaties to enable reading outside of this class.
        /// </summary>
        private static void initialize()
        {
            // Logged once per process, because initialize is called only from the static
            // constructor.
            logger.Info("Load data of PropertyDictionary");

            //*********************************
            // Locale Dependent
            //*********************************
            // propertys sind als key,value gepflegt
            // key in der form <DOM object type>.<propertyname>, <DOM Object type>.<category>, <DOM object type>.<Description>
            // 'DOM Object type' wird in der Regel aus 'ConfigurableElement.DefaultName' verwendet
            // value in der resx datei
            // key,value wird von resx-Datei in die PropertySpec objecte geladen
            //*********************************

            loadProperty("SupplyAgreementLink", "Name", typeof(string), 1, true, supplyAgreementLinkProperty);
            // TypeName rows are typed ResourceText, and getLocalizedValue turns that type into a
            // culture text. The row's labels come from "SupplyAgreementLink.TypeName.DisplayName",
            // ".Category" and ".Description". If any one of these is missing, all three are taken
            // from "Global.TypeName.*".
            loadProperty("SupplyAgreementLink", "TypeName", typeof(ResourceText), 2, true, supplyAgreementLinkProperty);
            // Description rows are never read-only in this group. Name and TypeName are passed
            // readOnly true, so those two get ReadOnlyAttribute and ExclusiveReadOnlyAttribute.
            loadProperty("SupplyAgreementLink", "Description", typeof(string), 3, false, supplyAgreementLinkProperty);
            // Uses the eight-argument overload with a null editor. Only ConverterTypeName is set
            // to MediumConverter, and EditorTypeName keeps the value PropertySpec gives it by
            // default.
            loadProperty("SupplyAgreementLink", "Medium", typeof(Medium), 4, true, null, typeof(MediumConverter), supplyAgreementLinkProperty);
            // Unit follows the Medium pattern, read-only with UnitConverter. SupplierAggrement and
            // the measuring point tables load the same property editable and add UnitTypeEditor.
            loadProperty("SupplyAgreementLink", "Unit", typeof(Unit), 5, true, null, typeof(UnitConverter), supplyAgreementLinkProperty);
            // readOnly is false, so no ReadOnlyAttribute is added to this row. Only the
            // DateTimeEditor and NotEditableConverter type names are stored on it. The same pair
            // is used for every ValidFrom and ValidTo row in this file.
            loadProperty("SupplyAgreementLink", "ValidFrom", typeof(DateTime), 6, false, typeof(DateTimeEditor), typeof(NotEditableConverter), supplyAgreementLinkProperty);
            loadProperty("SupplyAgreementLink", "ValidTo", typeof(DateTime), 7, false, typeof(DateTimeEditor), typeof(NotEditableConverter), supplyAgreementLinkProperty);

            // A shorter form of the link layout: Name, TypeName and Description at indexes 1–3,
            // then Medium at 4 with no Unit or validity dates.
            loadProperty("MediumLink", "Name", typeof(string), 1, true, mediumLinkProperty);
            loadProperty("MediumLink", "TypeName", typeof(ResourceText), 2, true, mediumLinkProperty);
            loadProperty("MediumLink", "Description", typeof(string), 3, false, mediumLinkProperty);
            loadProperty("MediumLink", "Medium", typeof(Medium), 4, true, null,typeof(MediumConverter), mediumLinkProperty);

            // Same first five rows as SupplyAgreementLink. Quota at index 6 moves ValidFrom and
            // ValidTo to 7 and 8.
            loadProperty("MeasuringPointBaseLink", "Name", typeof(string), 1, true, measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "TypeName", typeof(ResourceText), 2, true, measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "Description", typeof(string), 3, false, measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "Medium", typeof(Medium), 4, true, null,typeof(MediumConverter), measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "Unit", typeof(Unit), 5, true, null,typeof(UnitConverter), measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "Quota", typeof(Double), 6, false, measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "ValidFrom", typeof(DateTime), 7, false, typeof(DateTimeEditor), typeof(NotEditableConverter), measuringPointBaseLinkProperty);
            loadProperty("MeasuringPointBaseLink", "ValidTo", typeof(DateTime), 8, false, typeof(DateTimeEditor), typeof(NotEditableConverter), measuringPointBaseLinkProperty);

            // Unlike the link types above, Name is editable here, and Medium and Unit get editors
            // (MediumTypeEditor, UnitTypeEditor) as well as converters.
            loadProperty("CostCenterFormulaMeasuringPoint", "Name", typeof(string), 1, false, costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "TypeName", typeof(ResourceText), 2, true, costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "Description", typeof(string), 3, false, costCenterFormulaMeasuringPointProperty);
            // FormulaString uses the editor and converter pair that
            // VirtualMeasuringPoint.FormulaString uses further down. Each table gets its own
            // PropertySpec instance, because every loadProperty call builds a new one.
            loadProperty("CostCenterFormulaMeasuringPoint", "FormulaString", typeof(string), 4, false,typeof(VirtualMPEditorContainer), typeof(NotEditableConverter), costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "Medium", typeof(Medium), 5, false, typeof(MediumTypeEditor), typeof(MediumConverter), costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "Unit", typeof(Unit), 6, false, typeof(UnitTypeEditor), typeof(UnitConverter), costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "ValidFrom", typeof(DateTime), 7, false, typeof(DateTimeEditor), typeof(NotEditableConverter), costCenterFormulaMeasuringPointProperty);
            loadProperty("CostCenterFormulaMeasuringPoint", "ValidTo", typeof(DateTime), 8, false, typeof(DateTimeEditor), typeof(NotEditableConverter), costCenterFormulaMeasuringPointProperty);

            // The prefix and the later dataDictionary key are both spelled "CostcenterRoot" with a
            // lower-case c. Dictionary uses ordinal, case-sensitive comparison by default, so a
            // DefaultName of "CostCenterRoot" would not find this table.
            loadProperty("CostcenterRoot", "Name", typeof(string), 1, true, costCenterRootProperty);
            loadProperty("CostcenterRoot", "TypeName", typeof(ResourceText), 2, true, costCenterRootProperty);
            loadProperty("CostcenterRoot", "Description", typeof(string), 3, false, costCenterRootProperty);
            // Bool rows get DropDownConverter. For typeof(bool), getLocalizedValues returns the
            // localized "True" and "False" texts, in that order, and getRawValue maps them back.
            loadProperty("CostcenterRoot", "AddTax", typeof(System.Boolean), 4, false, null, typeof(DropDownConverter), costCenterRootProperty);
            loadProperty("CostcenterRoot", "Tax", typeof(System.Double), 5, false, costCenterRootProperty);
            
            loadProperty("Costcenter", "Name", typeof(string), 1, false, costCenterProperty);
            loadProperty("Costcenter", "TypeName", typeof(ResourceText), 2, true, costCenterProperty);
            loadProperty("Costcenter", "Description", typeof(string), 3, false, costCenterProperty);
            loadProperty("Costcenter", "ValidFrom", typeof(DateTime), 4, false, typeof(DateTimeEditor), typeof(NotEditableConverter), costCenterProperty);
            loadProperty("Costcenter", "ValidTo", typeof(DateTime), 5, false, typeof(DateTimeEditor), typeof(NotEditableConverter), costCenterProperty);
            loadProperty("Costcenter", "FixedCosts", typeof(Double), 6, false, costCenterProperty);
            // The type is nested. Type.Name gives only "FixedCostsTimeFrameEnum", so
            // getLocalizedValue and getRawValue look up keys of the form
            // "FixedCostsTimeFrameEnum.<member>", without the Costcenter prefix.
            loadProperty("Costcenter", "FixedCostsTimeFrame", typeof(Costcenter.FixedCostsTimeFrameEnum), 7, false, null, typeof(DropDownConverter), costCenterProperty);
            // Read-only, unlike the editable FixedCosts at index 6.
            loadProperty("Costcenter", "TotalFixedCosts", typeof(Double), 8, true, costCenterProperty);

            // Resource keys for this table must start with "SupplierAggrement.", for example
            // "SupplierAggrement.Medium.DisplayName", or the Global fallback is used.
            loadProperty("SupplierAggrement", "Name", typeof(string), 1, false, supplierAgreementProperty);
            loadProperty("SupplierAggrement", "TypeName", typeof(ResourceText), 2, true, supplierAgreementProperty);
            loadProperty("SupplierAggrement", "Description", typeof(string), 3, false, supplierAgreementProperty);
            loadProperty("SupplierAggrement", "Medium", typeof(Medium), 4, false,typeof(MediumTypeEditor),typeof(MediumConverter), supplierAgreementProperty);
            loadProperty("SupplierAggrement", "Unit", typeof(Unit), 5, false, typeof(UnitTypeEditor), typeof(UnitConverter), supplierAgreementProperty);
            loadProperty("SupplierAggrement", "ValidFrom", typeof(DateTime), 6, false, typeof(DateTimeEditor), typeof(NotEditableConverter), supplierAgreementProperty);
            loadProperty("SupplierAggrement", "ValidTo", typeof(DateTime), 7, false, typeof(DateTimeEditor), typeof(NotEditableConverter), supplierAgreementProperty);

            // Tariff uses indexes 1 to 17 without gaps: five base rows, the cost and repeat
            // settings, then seven weekday flags.
            loadProperty("Tariff", "Name", typeof(string), 1, false, tariffProperty);
            loadProperty("Tariff", "TypeName", typeof(ResourceText), 2, true, tariffProperty);
            loadProperty("Tariff", "Description", typeof(string), 3, false, tariffProperty);
            loadProperty("Tariff", "ValidFrom", typeof(DateTime), 4, false, typeof(DateTimeEditor), typeof(NotEditableConverter), tariffProperty);
            loadProperty("Tariff", "ValidTo", typeof(DateTime), 5, false, typeof(DateTimeEditor), typeof(NotEditableConverter), tariffProperty);
            loadProperty("Tariff", "CostPerUnit", typeof(double), 6, false, tariffProperty);
            // Nested enum again, so its display texts are read from keys "RepeatEnum.<member>".
            loadProperty("Tariff", "Occurence", typeof(Tariff.RepeatEnum), 7, false, null, typeof(DropDownConverter), tariffProperty);
            // Times of day use TimeEditor and TimeConverter rather than the DateTimeEditor and
            // NotEditableConverter pair used for ValidFrom and ValidTo.
            loadProperty("Tariff", "RepeatIntervalStartTime", typeof(DateTime), 8, false, typeof(TimeEditor), typeof(TimeConverter), tariffProperty);
            loadProperty("Tariff", "RepeatIntervalEndTime", typeof(DateTime), 9, false, typeof(TimeEditor), typeof(TimeConverter), tariffProperty);
            loadProperty("Tariff", "SpecialTariff", typeof(bool), 10, false, null, typeof(DropDownConverter), tariffProperty);
            // Monday to Sunday are seven independent bool rows, indexes 11 to 17, each with the
            // bool drop-down converter.
            loadProperty("Tariff", "Monday", typeof(bool), 11, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Tuesday", typeof(bool), 12, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Wednesday", typeof(bool), 13, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Thursday", typeof(bool), 14, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Friday", typeof(bool), 15, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Saturday", typeof(bool), 16, false, null, typeof(DropDownConverter), tariffProperty);
            loadProperty("Tariff", "Sunday", typeof(bool), 17, false, null,typeof(DropDownConverter), tariffProperty);


            // User settings
            loadProperty("User", "Name", typeof(string), 1, false, null, typeof(UserManagementEditableConverter), userProperty);
            // TypeName is passed readOnly true and also given UserManagementEditableConverter. The
            // attributes and the converter name are stored side by side on the spec.
            loadProperty("User", "TypeName", typeof(ResourceText), 2, true, null, typeof(UserManagementEditableConverter), userProperty);
            loadProperty("User", "ID", typeof(string), 3, true, null, typeof(UserManagementEditableConverter), userProperty);
            // Password is the only row that gets PasswordContainerEditor and PasswordConverter.
            loadProperty("User", "Password", typeof(string), 4, false, typeof(PasswordContainerEditor), typeof(PasswordConverter), userProperty);
            loadProperty("User", "RealName", typeof(string), 5, false, null, typeof(UserManagementEditableConverter), userProperty);
            loadProperty("User", "Description", typeof(string), 6, false, null, typeof(UserManagementEditableConverter), userProperty);
            // Index -1 makes loadProperty skip the resource lookup, so no resource entries are
            // needed for User.MemberOf.
            loadProperty("User", "MemberOf", typeof(string), -1, true, userProperty);
            // Each group flag below is a bool pseudo-property. The EnumAttribute ties it to one
            // UserGroupEnum bit of the MemberOf property, which is loaded above with index -1 and
            // so is never shown directly.
            EnumAttribute memberOfEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.Administrator);
            // The group flags continue the User indexes at 7–12. The user-group members are passed
            // cast to int, while the UserGroup rights below pass UserRightEnum values uncast.
            PropertySpec administratorPropSpec = loadProperty("User", "Administrator", typeof(bool), 7, false, null, typeof(UserManagementDropDownConverter), userProperty);
            // loadProperty returns the same instance it has just added to userProperty. Adding the
            // attribute here therefore changes the stored row itself, and no further table update
            // is needed.
            administratorPropSpec.Attributes.Add(memberOfEnumAttr);
            EnumAttribute dataSupplierEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.DataSupplier);
            // Each group needs its own EnumAttribute built right before its row. Reusing
            // memberOfEnumAttr would tie the flag to the Administrator member.
            PropertySpec dataSupplierPropSpec = loadProperty("User", "DataSupplier", typeof(bool), 8, false, null, typeof(UserManagementDropDownConverter), userProperty);
            dataSupplierPropSpec.Attributes.Add(dataSupplierEnumAttr);
            EnumAttribute observerEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.Observer);
            PropertySpec observerpropSpec = loadProperty("User", "Observer", typeof(bool), 9, false, null, typeof(UserManagementDropDownConverter), userProperty);
            observerpropSpec.Attributes.Add(observerEnumAttr);
            EnumAttribute operatorEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.Operator);
            PropertySpec operatorPropSpec = loadProperty("User", "Operator", typeof(bool), 10, false, null, typeof(UserManagementDropDownConverter), userProperty);
            operatorPropSpec.Attributes.Add(operatorEnumAttr);
            EnumAttribute technologistEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.Technologist);
            PropertySpec technologistPropSpec = loadProperty("User", "Technologist", typeof(bool), 11, false, null, typeof(UserManagementDropDownConverter), userProperty);
            technologistPropSpec.Attributes.Add(technologistEnumAttr);
            EnumAttribute commissionerEnumAttr = new EnumAttribute(typeof(UserGroupEnum), "MemberOf", (int)UserGroupEnum.Commissioner);
            PropertySpec commissionerPropSpec = loadProperty("User", "Commissioner", typeof(bool), 12, false, null, typeof(UserManagementDropDownConverter), userProperty);
            commissionerPropSpec.Attributes.Add(commissionerEnumAttr);

            // UserGroup settings
            loadProperty("UserGroup", "Name", typeof(string), 1, true, userGroupProperty);
            // Name is read-only for user groups, unlike for users.
            loadProperty("UserGroup", "TypeName", typeof(ResourceText), 2, true, userGroupProperty);
            loadProperty("UserGroup", "Description", typeof(string), 3, false, null, typeof(UserManagementEditableConverter), userGroupProperty);
            // The Rights row is hidden through index -1 like MemberOf, but it is passed readOnly
            // false.
            loadProperty("UserGroup", "Rights", typeof(string), -1, false, userGroupProperty);
            // Same pattern as the user groups: each right is shown as a yes/no entry mapped to one
            // UserRightEnum value of the hidden Rights property.
            EnumAttribute rights1EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.Fieldmonitoring);
            // The right flags take indexes 4 to 13 in the order they are loaded here. Every one of
            // them uses UserManagementDropDownConverter and no editor.
            PropertySpec fieldMonitoring = loadProperty("UserGroup", "Fieldmonitoring", typeof(bool), 4, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            fieldMonitoring.Attributes.Add(rights1EnumAttr);
            EnumAttribute rights2EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.MessageAcknowledgement);
            PropertySpec messageAcknowledgement = loadProperty("UserGroup", "MessageAcknowledgement", typeof(bool), 5, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            // Each flag's spec name, for example "MessageAcknowledgement", is also its table key.
            // It has to be unique in userGroupProperty, or Dictionary.Add throws and
            // initialization aborts.
            messageAcknowledgement.Attributes.Add(rights2EnumAttr); 
            EnumAttribute rights3EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.TeleSwitching);
            PropertySpec teleSwitching = loadProperty("UserGroup", "TeleSwitching", typeof(bool), 6, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            teleSwitching.Attributes.Add(rights3EnumAttr); 
            EnumAttribute rights4EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.EnterValuesManually);
            PropertySpec enterValuesManually = loadProperty("UserGroup", "EnterValuesManually", typeof(bool), 7, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            enterValuesManually.Attributes.Add(rights4EnumAttr);
            EnumAttribute rights5EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.CounterChange);
            PropertySpec counterChange = loadProperty("UserGroup", "CounterChange", typeof(bool), 8, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            counterChange.Attributes.Add(rights5EnumAttr); 
            EnumAttribute rights6EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.TriggerReportsManually);
            PropertySpec triggerReportManually = loadProperty("UserGroup", "TriggerReportsManually", typeof(bool), 9, false, null, typeof(UserManagementDropDownConverter), userGroupProperty);
            triggerReportManually.Attributes.Add(rights6EnumAttr);
            EnumAttribute rights7EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.DatabaseWizard);
            // As with every flag here, the attribute is added after loadProperty returns. Until
            // then, the row already in the table has no EnumAttribute.
            PropertySpec databaseWizard = loadProperty("UserGroup", "DatabaseWizard", typeof(bool), 10, false, null,typeof(UserManagementDropDownConverter), userGroupProperty);
            databaseWizard.Attributes.Add(rights7EnumAttr);
            EnumAttribute rights8EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.UserManagement);
            PropertySpec userManagement = loadProperty("UserGroup", "UserManagement", typeof(bool), 11, false, null,typeof(UserManagementDropDownConverter), userGroupProperty);
            userManagement.Attributes.Add(rights8EnumAttr);
            EnumAttribute rights9EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.ProjectAccess);
            PropertySpec projectAccess = loadProperty("UserGroup", "ProjectAccess", typeof(bool), 12, false, null,typeof(UserManagementDropDownConverter), userGroupProperty);
            projectAccess.Attributes.Add(rights9EnumAttr);
            EnumAttribute rights10EnumAttr = new EnumAttribute(typeof(UserRightEnum), "Rights", UserRightEnum.ClientOnlineView);
            PropertySpec clientOnlineView = loadProperty("UserGroup", "ClientOnlineView", typeof(bool), 13, false, null,typeof(UserManagementDropDownConverter), userGroupProperty);
            clientOnlineView.Attributes.Add(rights10EnumAttr);

            // UserRight settings
            loadProperty("UserRight", "Name", typeof(string), 3, false, userRightProperty);
            // UserRight has only two rows, and their indexes start at 3.
            loadProperty("UserRight", "TypeName", typeof(ResourceText), 4, true, userRightProperty);

            // Folder rows use the plain three-row layout. The same resource texts also build
            // rootDataProperty just below.
            loadProperty("Folder", "Name", typeof(string), 1, false, folderProperty);
            loadProperty("Folder", "TypeName", typeof(ResourceText), 2, true, folderProperty);
            loadProperty("Folder", "Description", typeof(string), 3, false, folderProperty);

            // The "Folder" texts are loaded a second time into rootDataProperty with Name
            // read-only. The root therefore shares its labels with ordinary folders but cannot be
            // renamed.
            loadProperty("Folder", "Name", typeof(string), 1, true, rootDataProperty);
            // Each loadProperty call builds a new spec, so the Folder rows and the RootData rows
            // are separate objects that can carry different attributes.
            loadProperty("Folder", "TypeName", typeof(ResourceText), 2, true, rootDataProperty);
            loadProperty("Folder", "Description", typeof(string), 3, false, rootDataProperty);

            // Medium.Type is an enum row. Its drop-down texts are read by getLocalizedValues from
            // keys "MediumTypeEnum.<member>". The textDictionary entries loaded later read
            // different keys of the form "MediumTypeEnum.<member>.DisplayName".
            loadProperty("Medium", "Name", typeof(string), 1, false, mediumProperty);
            loadProperty("Medium", "TypeName", typeof(ResourceText), 2, true, mediumProperty);
            loadProperty("Medium", "Type", typeof(MediumTypeEnum), 3, false, null, typeof(DropDownConverter), mediumProperty);
            // An integer row with its own editor and converter pair.
            loadProperty("Medium", "RasterValue", typeof(Int32), 4, false, typeof(RasterValueEditor), typeof(RasterValueConverter), mediumProperty);
            loadProperty("Medium", "Description", typeof(string), 5, false, mediumProperty);

            // StorageName and StoragePath are read-only. ArchiveConfig at index 7 is typed
            // PropertyTable, and ArchiveConfig also has its own table, registered below.
            loadProperty("Project", "Name", typeof(string), 1, false, projectProperty);
            loadProperty("Project", "TypeName", typeof(ResourceText), 2, true, projectProperty);
            loadProperty("Project", "UserVersion", typeof(string), 3, false, projectProperty);
            loadProperty("Project", "StorageName", typeof(string), 4, true, projectProperty);
            loadProperty("Project", "StoragePath", typeof(string), 5, true, projectProperty);
            loadProperty("Project", "Description", typeof(string), 6, false, projectProperty);
            loadProperty("Project", "ArchiveConfig", typeof(PropertyTable), 7, false, projectProperty);

            // ArchiveConfig starts with TypeName at index 1 and has no Name row.
            loadProperty("ArchiveConfig", "TypeName", typeof(ResourceText), 1, true, archiveConfigProperty);
            loadProperty("ArchiveConfig", "ArchiveOldData", typeof(Boolean), 2, false, null, typeof(DropDownConverter), archiveConfigProperty);
            loadProperty("ArchiveConfig", "ArchivePath", typeof(string), 3, false, archiveConfigProperty);
            // The two limits are plain Int32 rows with no converter or editor set.
            loadProperty("ArchiveConfig", "MaxRuntimeDbAge", typeof(Int32), 4, false, archiveConfigProperty);
            loadProperty("ArchiveConfig", "MaxRuntimeDbSize", typeof(Int32), 5, false, archiveConfigProperty);
            loadProperty("ArchiveConfig", "DoBackup", typeof(Boolean), 6, false, null, typeof(DropDownConverter), archiveConfigProperty);
            loadProperty("ArchiveConfig", "BackupPath", typeof(string), 7, false, archiveConfigProperty);

            // Every ArchiveLog row is read-only.
            loadProperty("ArchiveLog", "Name", typeof(string), 1, true, archiveLogProperty);
            loadProperty("ArchiveLog", "TypeName", typeof(ResourceText), 2, true, archiveLogProperty);
            loadProperty("ArchiveLog", "ArchivePath", typeof(string), 3, true, archiveLogProperty);

            loadProperty("ArchiveConfigManager", "Name", typeof(string), 1, true, archiveConfigManagerProperty);
            loadProperty("ArchiveConfigManager", "TypeName", typeof(ResourceText), 2, true, archiveConfigManagerProperty);

            loadProperty("ArchiveManager", "Name", typeof(string), 1, false, archiveManagerProperty);
            loadProperty("ArchiveManager", "TypeName", typeof(ResourceText), 2, true, archiveManagerProperty);

            // Device has no TypeName row. DeviceDriverName sits at index 2 and is read-only.
            loadProperty("Device", "Name", typeof(string), 1, false, deviceProperty);
            loadProperty("Device", "DeviceDriverName", typeof(string), 2, true, deviceProperty);
            loadProperty("Device", "Description", typeof(string), 3, false, deviceProperty);
            loadProperty("Device", "Active", typeof(Boolean), 4, false, null, typeof(DropDownConverter), deviceProperty);
            // DemoMode is an enum row. Its texts also exist as the deviceDemoModeEnum text table
            // loaded further down.
            loadProperty("Device", "DemoMode", typeof(DeviceDemoModeEnum), 5, false, null, typeof(DropDownConverter), deviceProperty);
            loadProperty("Device", "Documentation", typeof(string), 6, false, deviceProperty);
            // DriverConverter is also the converter for MeasuringPoint.Version, which has a
            // different editor, MPContainerEditor.
            loadProperty("Device", "DeviceConfig", typeof(string), 7, false, typeof(DriverContainerEditor), typeof(DriverConverter), deviceProperty);

            // SwitchingDevice indexes continue after the Device ones, which end at 7. The Device.*
            // slot entries go into switchingDeviceProperty with their own 1..16 order.
            loadProperty("SwitchingDevice", "SwitchingDeviceType", typeof(SwitchingDeviceTypeEnum), 8, false, null, typeof(DropDownConverter), switchingDeviceProperty);
            // Indexes 9 and 10 go into switchingDeviceProperty. Index 11 is taken by the next row,
            // which goes into deviceProperty instead.
            loadProperty("SwitchingDevice", "AssemblyTechnique", typeof(SwitchingDeviceAssemblyTechniqueEnum), 9, false, null, typeof(DropDownConverter), switchingDeviceProperty);
            loadProperty("SwitchingDevice", "WiringType", typeof(DeviceWiringTypeEnum), 10, false, null, typeof(DropDownConverter), switchingDeviceProperty);
            // Unlike its neighbours, this row is added to deviceProperty at index 11. The Device
            // table therefore holds indexes 1–7 and 11.
            loadProperty("Device", "MeasuringPointsInSlots", typeof(PropertyTable), 11, false, deviceProperty);
            // These use the "Device." resource keys but belong to the switching-device table. They
            // are loaded again into measuringDeviceProperty below; this works because the two
            // tables are separate dictionaries.
            loadProperty("Device", "V1", typeof(MeasuringPoint), 1, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            // V1 to V3, I1 to I3, IN and the power and energy slots are all typed MeasuringPoint
            // and use DeviceSlotEditor and DeviceSlotConverter. They are numbered 1 to 16 in the
            // order loaded.
            loadProperty("Device", "V2", typeof(MeasuringPoint), 2, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "V3", typeof(MeasuringPoint), 3, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "I1", typeof(MeasuringPoint), 4, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "I2", typeof(MeasuringPoint), 5, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "I3", typeof(MeasuringPoint), 6, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "IN", typeof(MeasuringPoint), 7, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "PowerFactor1", typeof(MeasuringPoint), 8, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "PowerFactor2", typeof(MeasuringPoint), 9, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "PowerFactor3", typeof(MeasuringPoint), 10, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "PowerFactor", typeof(MeasuringPoint), 11, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "ActivePower", typeof(MeasuringPoint), 12, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "ReactivePower", typeof(MeasuringPoint), 13, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "ApparentPower", typeof(MeasuringPoint), 14, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "ActiveEnergy", typeof(MeasuringPoint), 15, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            loadProperty("Device", "ReactiveEnergy", typeof(MeasuringPoint), 16, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), switchingDeviceProperty);
            // The SwitchingDevice rows resume at 12, so within switchingDeviceProperty the indexes
            // 8 to 16 are used by both slot rows and SwitchingDevice rows. loadProperty checks
            // only the key for uniqueness, never the index.
            loadProperty("SwitchingDevice", "RatedCurrent", typeof(double), 12, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "RatedVoltage", typeof(double), 13, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "RatedVoltageType", typeof(CurrentTypeEnum), 14, false, null, typeof(DropDownConverter), switchingDeviceProperty);
            loadProperty("SwitchingDevice", "RatedUltimateShortCircuitBreakingCapacity", typeof(double), 15, false, switchingDeviceProperty);
            // A plain int row with no converter.
            loadProperty("SwitchingDevice", "NumberOfPoles", typeof(int), 16, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "AmbientTemperature", typeof(double), 17, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "FrameSize", typeof(string), 18, false, switchingDeviceProperty);
            // FuzzyBoolEnum is an enum, not bool. Its drop-down texts come from keys
            // "FuzzyBoolEnum.<member>", not from the shared "True" and "False" entries.
            loadProperty("SwitchingDevice", "MotorDrive", typeof(FuzzyBoolEnum), 19, false, null, typeof(DropDownConverter), switchingDeviceProperty);
            loadProperty("SwitchingDevice", "TriggeringCharacteristics", typeof(string), 20, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "OrderNumber", typeof(string), 21, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "ApplicationCategory", typeof(string), 22, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "Protection", typeof(string), 23, false, switchingDeviceProperty);
            // The six protection and fuse values are nested tables, typed PropertyTable, at
            // indexes 24 to 29.
            loadProperty("SwitchingDevice", "GroundFaultProtectionValue", typeof(PropertyTable), 24, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "NConductorProtectionValue", typeof(PropertyTable), 25, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "OverloadProtectionLValue", typeof(PropertyTable), 26, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "ShorttimeDelayedShortcircuitProtectionValue", typeof(PropertyTable), 27, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "UndelayedShortcircuitProtectionValue", typeof(PropertyTable), 28, false, switchingDeviceProperty);
            loadProperty("SwitchingDevice", "FuseValue", typeof(PropertyTable), 29, false, switchingDeviceProperty);

            // Each protection table starts with Active at index 1 as a bool drop-down. The rows
            // after it are doubles, or enums with DropDownConverter.
            loadProperty("OverloadProtectionL", "Active", typeof(bool), 1, false, null, typeof(DropDownConverter), overloadProtectionLProperty);
            loadProperty("OverloadProtectionL", "SettingRange", typeof(double), 2, false, overloadProtectionLProperty);
            loadProperty("OverloadProtectionL", "SwitchableOverloadProtection", typeof(AdvancedProtectionSlopeCharacteristicEnum), 3, false, null, typeof(DropDownConverter), overloadProtectionLProperty);
            loadProperty("OverloadProtectionL", "TimeLagClass", typeof(double), 4, false, overloadProtectionLProperty);
            // NConductorProtection names its range row "NConductorSettingRange". The other
            // protection tables call it "SettingRange", and each name resolves its own resource
            // key.
            loadProperty("NConductorProtection", "Active", typeof(bool), 1, false, null, typeof(DropDownConverter), nConductorProtectionProperty);
            loadProperty("NConductorProtection", "NConductorSettingRange", typeof(double), 2, false, nConductorProtectionProperty);
            loadProperty("ShorttimeDelayedShortcircuitProtection", "Active", typeof(bool), 1, false, null, typeof(DropDownConverter), shorttimeDelayedShortcircuitProtectionProperty);
            loadProperty("ShorttimeDelayedShortcircuitProtection", "SettingRange", typeof(double), 2, false, shorttimeDelayedShortcircuitProtectionProperty);
            loadProperty("ShorttimeDelayedShortcircuitProtection", "DecelerationTime", typeof(double), 3, false, shorttimeDelayedShortcircuitProtectionProperty);
            loadProperty("ShorttimeDelayedShortcircuitProtection", "SwitchableShorttimeDelayedShortcircuitProtection", typeof(ProtectionSlopeCharacteristicEnum), 4, false, null, typeof(DropDownConverter), shorttimeDelayedShortcircuitProtectionProperty);
            loadProperty("UndelayedShortcircuitProtection", "Active", typeof(bool), 1, false, null, typeof(DropDownConverter), undelayedShortcircuitProtectionProperty);
            loadProperty("UndelayedShortcircuitProtection", "SettingRange", typeof(double), 2, false, undelayedShortcircuitProtectionProperty);
            loadProperty("GroundFaultProtection", "Active", typeof(bool), 1, false, null, typeof(DropDownConverter), groundFaultProtectionProperty);
            loadProperty("GroundFaultProtection", "TrippingCurrent", typeof(double), 2, false, groundFaultProtectionProperty);
            loadProperty("GroundFaultProtection", "DecelerationTime", typeof(double), 3, false, groundFaultProtectionProperty);
            loadProperty("GroundFaultProtection", "SwitchableGroundFaultProtection", typeof(ProtectionSlopeCharacteristicEnum), 4, false, null, typeof(DropDownConverter), groundFaultProtectionProperty);
            // Fuse has no Active row. FuseSize, OperatingClass and PowerDissipation are typed
            // string, while RatedCurrent and RatedOperationalVoltage are doubles.
            loadProperty("Fuse", "RatedCurrent", typeof(double), 1, false, fuseProperty);
            loadProperty("Fuse", "RatedOperationalVoltage", typeof(double), 2, false, fuseProperty);
            loadProperty("Fuse", "FuseSize", typeof(string), 3, false, fuseProperty);
            loadProperty("Fuse", "OperatingClass", typeof(string), 4, false, fuseProperty);
            loadProperty("Fuse", "PowerDissipation", typeof(string), 5, false, fuseProperty);

            // MeasuringDevice uses indexes 8 and 9 before the 16 slot rows, which reuse the
            // Device.* resource texts.
            loadProperty("MeasuringDevice", "WiringType", typeof(DeviceWiringTypeEnum), 8, false, null, typeof(DropDownConverter), measuringDeviceProperty);
            loadProperty("Device", "MeasuringPointsInSlots", typeof(PropertyTable), 9, false, measuringDeviceProperty);
            loadProperty("Device", "V1", typeof(MeasuringPoint), 1, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "V2", typeof(MeasuringPoint), 2, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "V3", typeof(MeasuringPoint), 3, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "I1", typeof(MeasuringPoint), 4, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "I2", typeof(MeasuringPoint), 5, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "I3", typeof(MeasuringPoint), 6, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "IN", typeof(MeasuringPoint), 7, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "PowerFactor1", typeof(MeasuringPoint), 8, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "PowerFactor2", typeof(MeasuringPoint), 9, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "PowerFactor3", typeof(MeasuringPoint), 10, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "PowerFactor", typeof(MeasuringPoint), 11, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "ActivePower", typeof(MeasuringPoint), 12, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "ReactivePower", typeof(MeasuringPoint), 13, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "ApparentPower", typeof(MeasuringPoint), 14, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "ActiveEnergy", typeof(MeasuringPoint), 15, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);
            loadProperty("Device", "ReactiveEnergy", typeof(MeasuringPoint), 16, false, typeof(DeviceSlotEditor), typeof(DeviceSlotConverter), measuringDeviceProperty);

            // The four limit levels are nested tables, ordered upper alarm, upper warning, lower
            // warning, lower alarm.
            loadProperty("LimitSet", "UpperAlarm", typeof(PropertyTable), 1, false, limitSetProperty);
            loadProperty("LimitSet", "UpperWarning", typeof(PropertyTable), 2, false, limitSetProperty);
            loadProperty("LimitSet", "LowerWarning", typeof(PropertyTable), 3, false, limitSetProperty);
            loadProperty("LimitSet", "LowerAlarm", typeof(PropertyTable), 4, false, limitSetProperty);

            // Index 0 is not negative, so these two rows still read resource texts or the Global
            // fallback, unlike the -1 rows.
            loadProperty("Message", "Text", typeof(LocalizedText), 0, false, messageProperty);
            // Typed IRawMessageConfig, which getPropertySpec handles in its own branch when
            // reading the current value.
            loadProperty("Message", "RawMessageConfig", typeof(IRawMessageConfig), 0, false, messageProperty);

            // Per-language message texts. The CultureAttribute names the culture and the
            // underlying multi-language property, "Text" or "RawMessageConfig", that the flattened
            // "Text.DE"-style entry stands for.
            Attribute attribute = null;
            attribute = new CultureAttribute(new CultureInfo("DE"), "Text");
            // The flattened name "Text.DE" becomes the table key. A lookup with propertyInfo.Name
            // "Text" finds the index 0 row, not this one.
            PropertySpec tempMessagePropSpecification = loadProperty("Message", "Text.DE", typeof(string), 1, false, messageProperty);
            tempMessagePropSpecification.Attributes.Add(attribute);
            attribute = new CultureAttribute(new CultureInfo("DE"), "RawMessageConfig");
            // The DE and EN raw configuration rows are read-only. The DE and EN text rows are
            // editable.
            tempMessagePropSpecification = loadProperty("Message", "RawMessageConfig.DE", typeof(string), 2, true, messageProperty);
            tempMessagePropSpecification.Attributes.Add(attribute);

            attribute = new CultureAttribute(new CultureInfo("EN"), "Text");
            tempMessagePropSpecification = loadProperty("Message", "Text.EN", typeof(string), 3, false, messageProperty);
            tempMessagePropSpecification.Attributes.Add(attribute);
            attribute = new CultureAttribute(new CultureInfo("EN"), "RawMessageConfig");
            tempMessagePropSpecification = loadProperty("Message", "RawMessageConfig.EN", typeof(string), 4, true, messageProperty);
            tempMessagePropSpecification.Attributes.Add(attribute);
            // Active and the rows after it follow the four per-language rows, at indexes 5 to 7.
            loadProperty("Message", "Active", typeof(Boolean), 5, false, null, typeof(DropDownConverter), messageProperty);
            loadProperty("Message", "MessageCategory", typeof(MessageCategory), 6, false, typeof(MessageCategoryEditor), typeof(MessageCategoryConverter), messageProperty);
            // The key is the spelling "SupressedMessageList". getPropertySpec matches it against
            // the reflected property name, so the two must be spelled the same way.
            loadProperty("Message", "SupressedMessageList", typeof(List<Message>), 7, false, typeof(SuppressedMessageEditor), typeof(SuppressedMessageConverter), messageProperty);

            // The three state texts are plain strings here. MessageCategory itself holds the
            // matching states as PropertyTable rows at indexes 7 to 9.
            loadProperty("MessageCategories", "Name", typeof(string), 1, true, messageCategoriesProperty);
            loadProperty("MessageCategories", "StateAcknowledgedText", typeof(string), 2, false, messageCategoriesProperty);
            loadProperty("MessageCategories", "StateWentOutText", typeof(string), 3, false, messageCategoriesProperty);
            loadProperty("MessageCategories", "StateCameInText", typeof(string), 4, false, messageCategoriesProperty);

            // Name uses MessageCategorieConverter, not the MessageCategoryConverter that
            // Message.MessageCategory uses.
            loadProperty("MessageCategory", "Name", typeof(string), 1, false, null, typeof(MessageCategorieConverter), messageCategoryProperty);
            // Type and SingleAcknowledgementRequired are read-only bool or enum drop-downs. The
            // other flags can be edited.
            loadProperty("MessageCategory", "Type", typeof(MessageCategoryTypeEnum), 2, true, null, typeof(DropDownConverter), messageCategoryProperty);
            loadProperty("MessageCategory", "CameInAcknowledgementRequired", typeof(bool), 3, false, null, typeof(DropDownConverter), messageCategoryProperty);
            loadProperty("MessageCategory", "FlashingOn", typeof(bool), 4, false, null, typeof(DropDownConverter), messageCategoryProperty);
            loadProperty("MessageCategory", "WithoutWentOut", typeof(bool), 5, false, null, typeof(DropDownConverter), messageCategoryProperty);
            loadProperty("MessageCategory", "SingleAcknowledgementRequired", typeof(bool), 6, true, null, typeof(DropDownConverter), messageCategoryProperty);
            loadProperty("MessageCategory", "StateAcknowledgment", typeof(PropertyTable), 7, false, messageCategoryProperty);
            loadProperty("MessageCategory", "StateCameIn", typeof(PropertyTable), 8, false, messageCategoryProperty);
            loadProperty("MessageCategory", "StateWentOut", typeof(PropertyTable), 9, false, messageCategoryProperty);

            // The colour rows set neither editor nor converter, so they keep whatever PropertySpec
            // defaults to for Color.
            loadProperty("MessageState", "ColorForeground", typeof(System.Drawing.Color), 1, false, messageStateProperty);
            loadProperty("MessageState", "ColorBackground", typeof(System.Drawing.Color), 2, false, messageStateProperty);

            // The visible rows run from 1 to 16. The dotted LimitSet paths in between are hidden
            // with -1.
            loadProperty("MeasuringPointWithMeasurement", "Name", typeof(string), 1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "TypeName", typeof(ResourceText), 2, true, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "Description", typeof(string), 3, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "Active", typeof(bool), 4, false,null, typeof(DropDownConverter), measuringPointWithMeasurementProperty);
            // ValueType is typed LimitCheckAgainst, so its drop-down texts are read from keys
            // "LimitCheckAgainst.<member>".
            loadProperty("MeasuringPointWithMeasurement", "ValueType", typeof(LimitCheckAgainst), 5, false,null, typeof(DropDownConverter), measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "ScaleMaxValue", typeof(double), 6, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "ScaleMinValue", typeof(double), 7, false, measuringPointWithMeasurementProperty);
            // The LimitSet row is one nested table. The eight entries after it name its leaves,
            // such as "LimitSet.UpperAlarm.Active", as separate keys in this table.
            loadProperty("MeasuringPointWithMeasurement", "LimitSet", typeof(PropertyTable), 8, false, measuringPointWithMeasurementProperty);
            // Flattened limit paths with index -1 are kept without texts, so lookups by dotted
            // path still find a spec.
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.UpperAlarm.LimitValue", typeof(double), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.UpperAlarm.Active", typeof(bool), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.UpperWarning.LimitValue", typeof(double), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.UpperWarning.Active", typeof(bool), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.LowerWarning.LimitValue", typeof(double), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.LowerWarning.Active", typeof(bool), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.LowerAlarm.LimitValue", typeof(double), -1, false, measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "LimitSet.LowerAlarm.Active", typeof(bool), -1, false, measuringPointWithMeasurementProperty);
            // Indexes resume at 9 after the hidden paths. VirtualMeasuringPoint loads the same
            // property as read-only in its own table.
            loadProperty("MeasuringPointWithMeasurement", "SubstituteValueType", typeof(SubstituteValueTypeEnum), 9, false, null, typeof(DropDownConverter), measuringPointWithMeasurementProperty);
            // A double with a converter of its own and no editor.
            loadProperty("MeasuringPointWithMeasurement", "SubstituteValueFixed", typeof(double), 10, false, null, typeof(SubstitueValueFixedConverter), measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "HysteresisType", typeof(HysteresisTypeEnum), 11, false, null, typeof(DropDownConverter), measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "HysteresisValue", typeof(double), 12, false, measuringPointWithMeasurementProperty);
            // Medium and Unit are editable here, with MediumTypeEditor and UnitTypeEditor.
            loadProperty("MeasuringPointWithMeasurement", "Medium", typeof(Medium), 13, false,typeof(MediumTypeEditor), typeof(MediumConverter), measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "Unit", typeof(Unit), 14, false, typeof(UnitTypeEditor), typeof(UnitConverter), measuringPointWithMeasurementProperty);
            loadProperty("MeasuringPointWithMeasurement", "Documentation", typeof(string), 15, false, measuringPointWithMeasurementProperty);
            // The last visible row, UseRingBuffer, is at index 16.
            loadProperty("MeasuringPointWithMeasurement", "UseRingBuffer", typeof(Boolean), 16, false, null, typeof(DropDownConverter), measuringPointWithMeasurementProperty);

            

            // ManualMeasuringPoint uses indexes 1 to 17 without gaps and its own Name, TypeName
            // and Description rows.
            loadProperty("ManualMeasuringPoint", "Name", typeof(string), 1, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "TypeName", typeof(ResourceText), 2, true, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "Description", typeof(string), 3, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "Medium", typeof(Medium), 4, false,typeof(MediumTypeEditor), typeof(MediumConverter), manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "Unit", typeof(Unit), 5, false, typeof(UnitTypeEditor), typeof(UnitConverter), manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "Documentation", typeof(string), 6, false, manualMeasuringPointProperty);
            // Factor, CounterOverflowAt, CounterStart and InstallationTimeValue are plain doubles
            // with no converter.
            loadProperty("ManualMeasuringPoint", "Factor", typeof(double), 7, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "CounterOverflowAt", typeof(double), 8, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "CounterStart", typeof(double), 9, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "InstallationTimeValue", typeof(double), 10, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "InstallationTimestamp", typeof(DateTime), 11, false, typeof(DateTimeEditor), typeof(NotEditableConverter), manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "LocationInformation", typeof(String), 12, false, manualMeasuringPointProperty);
            loadProperty("ManualMeasuringPoint", "ReadingCycleStart", typeof(DateTime), 13, false, typeof(DateTimeEditor), typeof(NotEditableConverter), manualMeasuringPointProperty);
            // The enum is nested in ManualMeasuringPoint, so its texts are read from
            // "ReadingCyclePeriodEnum.<member>".
            loadProperty("ManualMeasuringPoint", "ReadingCyclePeriod", typeof(ManualMeasuringPoint.ReadingCyclePeriodEnum), 14, false, null, typeof(DropDownConverter), manualMeasuringPointProperty);
            // Null editor and converter are passed explicitly, which leaves both at their
            // defaults.
            loadProperty("ManualMeasuringPoint", "AlarmLimit", typeof(PropertyTable), 15, false, null, null, manualMeasuringPointProperty);
            // Both limits are nested tables, with the same explicit null editor and converter as
            // AlarmLimit.
            loadProperty("ManualMeasuringPoint", "WarningLimit", typeof(PropertyTable), 16, false, null, null, manualMeasuringPointProperty);
            // Archived is read-only here, at index 17.
            loadProperty("ManualMeasuringPoint", "Archived", typeof(bool), 17, true, null, typeof(DropDownConverter), manualMeasuringPointProperty);

            // MeasuringPoint has only three rows, at indexes 17 to 19. A lookup that misses in an
            // element's own table tries the table named after its direct base type, so these rows
            // are reached from any type whose direct base is named MeasuringPoint.
            loadProperty("MeasuringPoint", "Archived", typeof(Boolean), 17, false, null, typeof(DropDownConverter), measuringPointProperty);
            loadProperty("MeasuringPoint", "AcquisitionPriority", typeof(AcquisitionPriorityEnum), 18, false, null, typeof(DropDownConverter), measuringPointProperty);
            loadProperty("MeasuringPoint", "Version", typeof(int), 19, false, typeof(MPContainerEditor), typeof(DriverConverter), measuringPointProperty);

            // Read-only here, while the MeasuringPointWithMeasurement table loads it as editable.
            // The element's own table is searched first, so a VirtualMeasuringPoint lookup finds
            // this row.
            loadProperty("VirtualMeasuringPoint", "SubstituteValueType", typeof(SubstituteValueTypeEnum), 9, true, null, typeof(DropDownConverter), virtualMeasuringPointProperty);
            loadProperty("VirtualMeasuringPoint", "Archived", typeof(bool), 17, true, null, typeof(DropDownConverter), virtualMeasuringPointProperty);
            loadProperty("VirtualMeasuringPoint", "FormulaString", typeof(string), 18, false,typeof(VirtualMPEditorContainer),typeof(NotEditableConverter), virtualMeasuringPointProperty);

            // Limit has a single LimitValue row. ReadingCycleLimit adds a time unit below it.
            loadProperty("Limit", "LimitValue", typeof(double), 1, false, limitProperty);

            loadProperty("ReadingCycleLimit", "LimitValue", typeof(double), 1, false, readingCycleLimitProperty);
            // A nested enum whose simple type name is "TimeUnit", so its texts are read from keys
            // "TimeUnit.<member>".
            loadProperty("ReadingCycleLimit", "LimitTimeUnit", typeof(ManualMeasuringPoint.ReadingCycleLimit.TimeUnit), 2, false,null, typeof(DropDownConverter), readingCycleLimitProperty);

            //UnitType wird dynamisch in der Drop Down Liste angezeigt
            loadProperty("Unit", "Name", typeof(string), 1, false, unitProperty);
            // Type is read-only. The comment above says its drop-down list is built dynamically.
            loadProperty("Unit", "Type", typeof(UnitTypeEnum), 2, true, null, typeof(DropDownConverter), unitProperty);
            loadProperty("Unit", "Description", typeof(string), 3, false, unitProperty);
            loadProperty("Unit", "Designation", typeof(string), 4, false, unitProperty);
            loadProperty("Unit", "IsBaseUnit", typeof(bool), 5, true, unitProperty);
            // BaseUnit is passed typeof(bool) with UnitConverter. Only these type names are
            // stored; the value is read from the element at lookup time.
            loadProperty("Unit", "BaseUnit", typeof(bool), 6, true, null, typeof(UnitConverter), unitProperty);
            // FactorToBaseUnit is the only row with FactorToBaseUnitConverter.
            loadProperty("Unit", "FactorToBaseUnit", typeof(double), 7, false, null, typeof(FactorToBaseUnitConverter), unitProperty);

            //WorkUnit extends Unit
            loadProperty("WorkUnit", "CapacityUnitProp", typeof(CapacityUnit), 8, true, typeof(UnitTypeEditor), typeof(UnitConverter), workUnitProperty);
            
            //CapacityUnit extends Unit
            loadProperty("CapacityUnit", "WorkBaseUnit", typeof(WorkUnit), 8, false, typeof(UnitTypeEditor), typeof(UnitConverter), capacityUnitProperty);
            // WorkUnit and CapacityUnit hold only their extra rows, at 8 and 9. The Type overload
            // of getPropertySpec reaches the Unit rows 1 to 7 through one base-type step when the
            // direct base type is named Unit.
            loadProperty("CapacityUnit", "FactorToWorkUnit", typeof(double), 9, false, capacityUnitProperty);

            // Builds the MediumTypeEnum text table. "Gas" is stored under key "Gas", with the text
            // read from "MediumTypeEnum.Gas.DisplayName".
            loadPropertyText("MediumTypeEnum", "Electricity", mediumEnumProperty);
            loadPropertyText("MediumTypeEnum", "Gas", mediumEnumProperty);
            loadPropertyText("MediumTypeEnum", "Water", mediumEnumProperty);
            // Four DeviceDemoModeEnum members. A missing resource stores null as the text; it does
            // not fail.
            loadPropertyText("DeviceDemoModeEnum", "Off", deviceDemoModeEnum);
            loadPropertyText("DeviceDemoModeEnum", "Random", deviceDemoModeEnum);
            loadPropertyText("DeviceDemoModeEnum", "Sine", deviceDemoModeEnum);
            loadPropertyText("DeviceDemoModeEnum", "Ringbuffer", deviceDemoModeEnum);

            // ReadOnlyFolder
            loadProperty("ReadOnlyFolder", "Name", typeof(string), 1, true, readOnlyFolderProperty);
            // Every ReadOnlyFolder row is read-only, and TypeName and Description are both given
            // index 2.
            loadProperty("ReadOnlyFolder", "TypeName", typeof(ResourceText), 2, true, readOnlyFolderProperty);
            loadProperty("ReadOnlyFolder", "Description", typeof(string), 2, true, readOnlyFolderProperty);

            // Server
            loadProperty("Server", "Name", typeof(string), 1, true, serverProperty);
            // Port is typed short and IPAddress string, neither with a converter.
            loadProperty("Server", "TypeName", typeof(ResourceText), 2, true, serverProperty);
            loadProperty("Server", "Description", typeof(string), 3, false, serverProperty);
            loadProperty("Server", "Port", typeof(short), 4, false, serverProperty);
            loadProperty("Server", "IPAddress", typeof(string), 5, false, serverProperty);

            // ReportATask
            loadProperty("ReportATask", "Name", typeof(string), 1, false, reportATaskProperty);
            // ReportATask has no TypeName row at index 2. Its TypeName at index 5 is typed string
            // and has a report editor, unlike the ResourceText TypeName rows elsewhere.
            loadProperty("ReportATask", "Description", typeof(string), 2, false, reportATaskProperty);
            loadProperty("ReportATask", "Activate", typeof(bool), 3, false, null, typeof(DropDownConverter), reportATaskProperty);
            // TriggerType is a read-only enum drop-down.
            loadProperty("ReportATask", "TriggerType", typeof(TriggerTypeEnum), 4, true, null, typeof(DropDownConverter), reportATaskProperty);
            loadProperty("ReportATask", "TypeName", typeof(string), 5, false, typeof(ReportContainerEdtior), typeof(NotEditableConverter), reportATaskProperty);
            //Für dem Einstellungseite der Druckerparameter
            loadProperty("ReportATask", "PrintablePageSettingsForEditing", typeof(PrintablePageSettings), 6, false, typeof(PageSettingsContainerEditor), typeof(NotEditableConverter), reportATaskProperty);
            // The flag next to the page settings row is an ordinary bool drop-down at index 7.
            loadProperty("ReportATask", "UseDefaultPrintablePageSettings", typeof(bool), 7, false, null, typeof(DropDownConverter), reportATaskProperty);

            // TaskRootElement
            loadProperty("TaskRootElement", "Name", typeof(string), 1, true, taskRootElementProperty);
            // TaskRootElement has read-only Name and TypeName, then its own page settings row at
            // index 3.
            loadProperty("TaskRootElement", "TypeName", typeof(ResourceText), 2, true, taskRootElementProperty);
            //Für dem Einstellungseite der Druckerparameter
            loadProperty("TaskRootElement", "PrintablePageSettingsForEditing", typeof(PrintablePageSettings), 3, false, typeof(PageSettingsContainerEditor), typeof(NotEditableConverter), taskRootElementProperty);


            //*********************************
            // Locale Independent
            //*********************************
            dataDictionary.Add("ConfigurableElement", configurableElementProperty);

            // dataDictionary stores references to the tables, so attributes added to specs in them
            // later are visible through every lookup. Each type name may be added once, or
            // Dictionary.Add throws and the type initializer fails.
            dataDictionary.Add("Project", projectProperty);

            // MediumLink, LimitSet, Limit and the rest are registered under names that match the
            // resource prefixes they were loaded with.
            dataDictionary.Add("MediumLink", mediumLinkProperty);
            dataDictionary.Add("LimitSet", limitSetProperty);
            dataDictionary.Add("Limit", limitProperty);
            dataDictionary.Add("ReadingCycleLimit", readingCycleLimitProperty);
            dataDictionary.Add("Unit", unitProperty);
            dataDictionary.Add("WorkUnit", workUnitProperty);
            dataDictionary.Add("CapacityUnit", capacityUnitProperty);
            // The four measuring point tables are registered separately. A lookup combines at most
            // an element's own table and its direct base type's table.
            dataDictionary.Add("MeasuringPointWithMeasurement", measuringPointWithMeasurementProperty);
            dataDictionary.Add("MeasuringPoint", measuringPointProperty);
            dataDictionary.Add("VirtualMeasuringPoint", virtualMeasuringPointProperty);
            dataDictionary.Add("ManualMeasuringPoint", manualMeasuringPointProperty);

            // Folder here, and the same texts under "RootData" further down.
            dataDictionary.Add("Folder", folderProperty);
            dataDictionary.Add("Medium", mediumProperty);
            dataDictionary.Add("ReadOnlyFolder", readOnlyFolderProperty);
            dataDictionary.Add("Server", serverProperty);

            // The Message table includes the flattened per-language rows and the index 0 rows they
            // stand for.
            dataDictionary.Add("Message", messageProperty);
            dataDictionary.Add("MessageCategories", messageCategoriesProperty);
            dataDictionary.Add("MessageCategory", messageCategoryProperty);
            dataDictionary.Add("MessageState", messageStateProperty);

            // SystemMessage and LimitMessage point at tables with no rows, so lookups for them
            // return null.
            dataDictionary.Add("SystemMessage", systemMessageProperty);
            dataDictionary.Add("LimitMessage", limitMessageProperty);
            dataDictionary.Add("ArchiveConfig", archiveConfigProperty);
            dataDictionary.Add("ArchiveLog", archiveLogProperty);
            dataDictionary.Add("ArchiveManager", archiveManagerProperty);
            dataDictionary.Add("ArchiveConfigManager", archiveConfigManagerProperty);

            // TaskRootElement and the nine report and export names below.
            dataDictionary.Add("TaskRootElement", taskRootElementProperty);
            dataDictionary.Add("ReportATask", reportATaskProperty);
            // All report and data-export task types share one table, so a change to
            // reportATaskProperty shows on every one of them.
            dataDictionary.Add("ReportBTask", reportATaskProperty);
            dataDictionary.Add("ReportCTask", reportATaskProperty);
            dataDictionary.Add("ReportCATask", reportATaskProperty);
            dataDictionary.Add("ReportDTask", reportATaskProperty);
            dataDictionary.Add("ReportETask", reportATaskProperty);
            dataDictionary.Add("DataExportMATask", reportATaskProperty);
            dataDictionary.Add("DataExportCATask", reportATaskProperty);
            dataDictionary.Add("DataExportATask", reportATaskProperty);

            // Device and SwitchingDevice are separate tables. Device has rows 1–7 and 11.
            dataDictionary.Add("Device", deviceProperty);
            dataDictionary.Add("SwitchingDevice", switchingDeviceProperty);

            // MeasuringDevice, and then the three user management tables.
            dataDictionary.Add("MeasuringDevice", measuringDeviceProperty);
            dataDictionary.Add("User", userProperty);
            dataDictionary.Add("UserGroup", userGroupProperty);
            dataDictionary.Add("UserRight", userRightProperty);

            // This key is "SupplierAgreement", but the specs were loaded under the resource prefix
            // "SupplierAggrement". The resx keys must keep that prefix spelling.
            dataDictionary.Add("SupplierAgreement", supplierAgreementProperty);
            // SupplyAgreementLink is registered under the same spelling it was loaded with.
            dataDictionary.Add("SupplyAgreementLink", supplyAgreementLinkProperty);
            dataDictionary.Add("Tariff", tariffProperty);
            dataDictionary.Add("CostcenterRoot", costCenterRootProperty);
            dataDictionary.Add("Costcenter", costCenterProperty);
            dataDictionary.Add("CostCenterFormulaMeasuringPoint", costCenterFormulaMeasuringPointProperty);
            dataDictionary.Add("MeasuringPointBaseLink", measuringPointBaseLinkProperty);

            // The six protection and fuse tables under their own names.
            dataDictionary.Add("OverloadProtectionL", overloadProtectionLProperty);
            dataDictionary.Add("NConductorProtection", nConductorProtectionProperty);
            dataDictionary.Add("ShorttimeDelayedShortcircuitProtection", shorttimeDelayedShortcircuitProtectionProperty);
            dataDictionary.Add("UndelayedShortcircuitProtection", undelayedShortcircuitProtectionProperty);
            dataDictionary.Add("GroundFaultProtection", groundFaultProtectionProperty);
            dataDictionary.Add("Fuse", fuseProperty);

            // RootData gets the table loaded from the "Folder" resource texts, in which Name is
            // read-only.
            dataDictionary.Add("RootData", rootDataProperty);

            // Only these two enums have display-text tables. getPropertyDisplayText returns the
            // raw name for any other type.
            textDictionary.Add("MediumTypeEnum", mediumEnumProperty);
            // Registered under the enum type's simple name. getPropertyDisplayText is called with
            // that name as its first argument.
            textDictionary.Add("DeviceDemoModeEnum", deviceDemoModeEnum);
            // Reached only if every load above succeeded, because each loader rethrows.
            logger.Info("PropertyDictionary is loaded");

        }

        /// <summary>
        /// Stores the localized display text of one enum member under the member name, for example
        /// table["Gas"] = text of "MediumTypeEnum.Gas.DisplayName". Any failure, including a
        /// duplicate member, is rethrown.
        /// </summary>
        private static void loadPropertyText(string dOMObject, string property, IDictionary<string, string> table)
        {
            // Builds, for example, "DeviceDemoModeEnum.Sine". The text is then read from that key
            // with ".DisplayName" appended.
            String key = dOMObject + "." + property;
            try
            {
                String propertyText = resourceManager.GetString(key + ".DisplayName", cultureInfo);
                // A null text from GetString is stored as it is, with no Global fallback. Add
                // throws ArgumentException when the same member is loaded twice into one table.
                table.Add(property, propertyText);
            }
            catch (Exception ex)
            {
                // Console.WriteLine(string, object) treats the message as a format string, so the
                // exception is not printed here. Only the rethrow makes the failure visible.
                Console.WriteLine("Load property from resx file", ex);
                throw;
            }
        }

        /// <summary>
        /// Overload that also sets converter and editor. Both are stored as assembly-qualified type
        /// names, so the PropertyGrid resolves them by name. A null editor or converter leaves the
        /// default in place.
        /// </summary>
        private static PropertySpec loadProperty(string dOMObject, string property, System.Type type, int index, bool readOnly, System.Type editorType, System.Type typeConverter, IDictionary<string, PropertySpec> table)
        {
            // The six-argument overload has already added the spec to the table. The converter and
            // editor set here land on that stored instance, because both names refer to the same
            // object.
            PropertySpec propertySpec = loadProperty(dOMObject, property, type, index, readOnly, table);
            if (typeConverter != null)
            {
                // A type is stored by its assembly-qualified name. For example,
                // typeof(DropDownConverter) becomes the full name including its assembly identity,
                // which can be resolved again by name.
                propertySpec.ConverterTypeName = typeConverter.AssemblyQualifiedName;
            }
            if (editorType != null)
            {
                propertySpec.EditorTypeName = editorType.AssemblyQualifiedName;
            }
            return propertySpec;
        }

        /// <summary>
        /// Builds one PropertySpec from the resx texts
        /// "&lt;dOMObject&gt;.&lt;property&gt;.DisplayName/.Category/.Description" and adds it to
        /// table under its key. Returns the spec so callers can attach extra attributes.
        /// </summary>
        private static PropertySpec loadProperty(string dOMObject, string property, System.Type type, int index, bool readOnly, IDictionary<string, PropertySpec> table)
        {
            // Stays null only when an exception is thrown, and the catch rethrows that exception.
            // A normal return therefore always gives a spec that is already in the table.
            PropertySpec propertySpec = null;
            String key = dOMObject + "." + property;
            try
            {
                // These placeholder texts remain only for rows with a negative index.
                String displayName = "dummy";
                String categoryName = "dummy";
                String description = "dummy";
                // A negative index marks a property that is registered but not shown on its own,
                // such as User.MemberOf, UserGroup.Rights or the LimitSet.*.LimitValue paths. Such
                // entries skip the resource lookup and keep the "dummy" texts, so they need no
                // resx entries.
                if (index >= 0)
                {
                    // GetString returns null for a missing key and throws only if no resource set
                    // can be found at all. A null here triggers the Global fallback below.
                    displayName = resourceManager.GetString(key + ".DisplayName", cultureInfo);
                    categoryName = resourceManager.GetString(key + ".Category", cultureInfo);
                    description = resourceManager.GetString(key + ".Description", cultureInfo);

                    // Falls back to the shared "Global.<property>" keys, for example
                    // "Global.Name.DisplayName", when any one of the three type-specific texts is
                    // missing. All three are then taken from the global entry, even the ones that
                    // were found under the type key.
                    if (displayName == null || categoryName == null || description == null)
                    {
                           // For property "Description" this builds "Global.Description", so the
                           // texts read are "Global.Description.DisplayName", ".Category" and
                           // ".Description".
                           String globalkey = GLOBAL_KEY + "." + property;
                           displayName = resourceManager.GetString(globalkey + ".DisplayName", cultureInfo);
                           categoryName = resourceManager.GetString(globalkey + ".Category", cultureInfo);
                           description = resourceManager.GetString(globalkey + ".Description", cultureInfo);

                           // A missing global entry is reported but not fatal. The PropertySpec is
                           // still built, with null texts.
                           if (displayName == null || categoryName == null || description == null)
                           {
                               // The message names the type-specific key, such as "Tariff.Monday",
                               // not the Global key that was tried last.
                               ExceptionService.Show("Cannot find the resources " + key + " in PropertyDictionary for culture " + cultureInfo.DisplayName);
                           }

                    }
                }
                // The arguments are the key name, then display name, type, category and
                // description. The property string, not displayName, becomes the spec's key.
                PropertySpec ps = new PropertySpec(property, displayName, type, categoryName, description);
                if (readOnly)
                {
                    ps.Attributes.Add(System.ComponentModel.ReadOnlyAttribute.Yes);
                    // Read-only entries carry two markers, the standard ReadOnlyAttribute for the
                    // grid and ExclusiveReadOnlyAttribute, so code looking for either one finds
                    // it.
                    ps.Attributes.Add(ExclusiveReadOnlyAttribute.getInstance());
                }
                // -1 is stored as it is, so the hidden rows can be recognised by their negative
                // Index as well as by their "dummy" texts.
                ps.Index = index;
                // Dictionary.Add throws on a duplicate key, so each property name may be loaded
                // only once per table. The catch below reports it and rethrows, which aborts the
                // static initialization. "Folder" is loaded twice but into two different tables,
                // which is allowed.
                table.Add(ps.Key, ps);
                // Assigned only after Add succeeds, so the return value is always a spec that is
                // in the table.
                propertySpec = ps;

            }
            catch (Exception ex)
            {
                // The same resource message is shown for every failure here, including a duplicate
                // key from table.Add. The exception passed along carries the actual cause.
                ExceptionService.Show("Cannot find the resources " + key + " in PropertyDictionary for culture " + cultureInfo.DisplayName, ex);
                throw;
            }
            // Returns the spec that table now holds, so callers may add attributes to it
            // afterwards.
            return propertySpec;
        }

        /// <summary>
        /// Liefert die PropertySpec zu einer Eigenschaft des DOM-Objekts, mit dem aktuellen Wert als DefaultValue.
        /// </summary>
        public static PropertySpec getPropertySpec(ConfigurableElement domObject, PropertyInfo propertyInfo)
        {
            // Null is returned when neither the element's DefaultName nor its direct base type
            // name has a row for the property.
            PropertySpec ps = null;
            Object propertyValue = null; // beim Start noch 'null'
            
            // First looks the property up by the element's DefaultName, then by the name of its
            // direct base type. The DoNotShow filter below is applied only to the first lookup.
            ps = getPropertySpec(domObject.DefaultName, propertyInfo.Name);
            // Example: a CapacityUnit element asked for "Name" misses in capacityUnitProperty, so
            // the lookup tries the table named after its direct base type.
            if (ps == null)
            {
                try
                {
                    // A null BaseType, that is on System.Object, throws here. The catch swallows
                    // the exception and leaves ps null.
                    String domObjectTypeName = domObject.GetType().BaseType.Name;
                    // On the fallback path the DoNotShow check is skipped, so a base-table row
                    // carrying that attribute is still returned.
                    if (domObjectTypeName != null )
                    {
                        ps = getPropertySpec(domObjectTypeName, propertyInfo.Name);
                    }
                }
                catch (Exception)
                {
                    // The exception details are not printed. Only the literal text "ex" is
                    // written.
                    Console.WriteLine("ex");
                }
            }
            else
            {
                // Matches the instance returned by DoNotShowAttribute.getInstance(). No row in
                // initialize adds that attribute.
                bool found = ps.Attributes.Contains(DoNotShowAttribute.getInstance());
                if (found)
                {
                    ps = null;
                }
            }
            // The current value is read only when a spec was found. DefaultValue is left alone
            // when the result is null.
            if (ps != null)
            {
                // Several branches differ only in the cast, so all of them read the current value
                // through PropertyAccessor. The value is put into DefaultValue, which is the value
                // the grid shows.
                if (ps.EditorTypeName != null && ps.EditorTypeName.Length > 1)
                {
                    // Rows with an editor, such as MediumTypeEditor or DeviceSlotEditor, take the
                    // value without a cast, whatever its type.
                    Object tempValue = PropertyAccessor.GetValue(domObject, propertyInfo.Name);
                    propertyValue = tempValue;
                }
                else if (propertyInfo.PropertyType.Equals(typeof(IRawMessageConfig)))
                {
                    // A value that is not IRawMessageConfig makes this cast throw
                    // InvalidCastException. A null value passes through.
                    IRawMessageConfig tempValue = (IRawMessageConfig)PropertyAccessor.GetValue(domObject, propertyInfo.Name);
                    propertyValue = tempValue;
                }
                else if (propertyInfo.PropertyType.Equals(typeof(LocalizedText)))
                {
                    // The same rule applies to LocalizedText, as for Message.Text.
                    LocalizedText tempValue = (LocalizedText)PropertyAccessor.GetValue(domObject, propertyInfo.Name);
                    propertyValue = tempValue;
                }
                else
                {
                    // All other types pass the value through unchanged. Enum and bool values are
                    // turned into texts later, by getLocalizedValue.
                    propertyValue = PropertyAccessor.GetValue(domObject, propertyInfo.Name);
                }
                // The spec is the shared instance from the table. Writing DefaultValue here
                // overwrites the value left by the previous lookup, and every holder of this spec
                // sees the latest one.
                ps.DefaultValue = propertyValue;
            }
            // The same spec object that is stored in the table is returned, not a copy.
            return ps;
        }

        /// <summary>
        /// Looks up by the CLR type's Name rather than DefaultName, and does not fill DefaultValue.
        /// Example: typeof(WorkUnit) with "Name" misses in workUnitProperty, and if the direct base
        /// is named Unit, the Unit row is returned.
        /// </summary>
        public static PropertySpec getPropertySpec(Type domObjectType, String propertyName)
        {
            PropertySpec ps = null;
            // The private overload is chosen here because both arguments are strings.
            ps = getPropertySpec(domObjectType.Name, propertyName);
            if (ps == null)
            {
                // The base-class fallback goes one level deep and stops when the base is
                // ConfigurableElement. A type whose BaseType is null, which is possible only for
                // System.Object or interfaces, would throw here.
                if (!domObjectType.BaseType.Equals(typeof(ConfigurableElement)))
                {
                    // Only one step up. Rows belonging to a grandparent type are never found.
                    ps = getPropertySpec(domObjectType.BaseType.Name, propertyName);
                }
            }
            else
            {
                // As in the overload above, only the direct hit is filtered. A row found in the
                // base table is returned even if it carries DoNotShow.
                bool found = ps.Attributes.Contains(DoNotShowAttribute.getInstance());
                if (found)
                {
                    ps = null;
                }
                
            }
            return ps;
        }

        /// <summary>
        /// Shared by both public overloads for a single lookup by type name and property key.
        /// </summary>
        private static PropertySpec getPropertySpec(string dOMobject, String propertyName)
        {
            PropertySpec ps = null;
            
            // With one string argument this resolves to the public overload that returns the whole
            // table.
            IDictionary<string, PropertySpec> properties = getPropertySpec(dOMobject);
            // Returns null when the type is unknown, when its table is empty (for example
            // SystemMessage or ConfigurableElement), or when the property is absent.
            if (properties != null && properties.Count > 0)
            {
                PropertySpec value;
                // Exact, case-sensitive match on the key, which for rows from loadProperty is the
                // property argument.
                Boolean success = properties.TryGetValue(propertyName, out value);
                if (success)
                {
                    ps = value;
                }
            }          
            return ps;
        }

        /// <summary>
        /// Example: ("MediumTypeEnum", "Gas") returns the stored text, ("MediumTypeEnum", "Oil")
        /// returns "", and ("Tariff", "X") returns "X". A member loaded with a missing resource
        /// returns null.
        /// </summary>
        public static String getPropertyDisplayText(string dOMobject, String propertyName)
        {
            String text = "";
            
            // Only MediumTypeEnum and DeviceDemoModeEnum have text tables, so for every other name
            // this is null.
            IDictionary<string, string> properties = getTextDictionary(dOMobject);
            // A known type without a matching member yields an empty string. An unknown type
            // yields the raw name unchanged.
            if (properties != null && properties.Count > 0)
            {
                string value;
                bool success = properties.TryGetValue(propertyName, out value);
                if (success)
                {
                    text = value;
                }
            }
            else
            {
                // Also taken when a text table exists but is empty, though both registered tables
                // have rows.
                text = propertyName;
            }
            return text;
        }

        /// <summary>
        /// Returns the live table rather than a copy, or null for an unknown type name. Changes a
        /// caller makes to it are seen by every later lookup.
        /// </summary>
        public static IDictionary<string, PropertySpec> getPropertySpec(string dOMobject)
        {
            IDictionary<string, PropertySpec> properties = null;
            IDictionary<string, PropertySpec> properties2;
            // The type name must match the registered key exactly, for example "CostcenterRoot" or
            // "SupplierAgreement".
            Boolean success = dataDictionary.TryGetValue(dOMobject, out properties2);
            if (success)
            {
                properties = properties2;
            }
            return properties;
        }

        /// <summary>
        /// Text-table counterpart of the lookup above, used only by getPropertyDisplayText.
        /// </summary>
        private static IDictionary<string, string> getTextDictionary(string dOMobject)
        {
            IDictionary<string, string> properties = null;
            IDictionary<string, string> properties2;
            Boolean success = textDictionary.TryGetValue(dOMobject, out properties2);
            if (success)
            {
                properties = properties2;
            }
            return properties;
        }

        /// <summary>
        /// Sucht fuer einen gegebenen (uebersetzten) Wert den dazu gehoerenden rohen Wert (z.B. ein Enum) aus
        /// dem gerade ausgebewählten Gebietsschema.
        /// </summary>
        /// <param name="propertyType">Typ fuer welchen der Wert gesucht soll</param>
        /// <param name="displayValue">(uebersetzter) Wert</param>
        /// <returns>roher Wert</returns>

        public static object getRawValue(System.Type propertyType, object displayValue)
        {
            // Stays null for types other than enum and bool.
            object rawValue = null;

            string rawValueFromResource = null;
            // For nested enums, Name leaves out the declaring type, so the keys read are like
            // "TimeUnit.<member>".
            String typeName = propertyType.Name;
            // Enum case: looks for the member whose "<EnumType>.<member>" text equals
            // displayValue. Example: if "MediumTypeEnum.Gas" has the text shown, Gas is returned.
            if (propertyType.BaseType != null && propertyType.BaseType.Equals(typeof(Enum)))
            {
                // Members are tried in Enum.GetValues order. If two members share a text, the
                // first one found wins.
                Array array = Enum.GetValues(propertyType);
                
                foreach(Object value in array)
                {
                    rawValueFromResource = null;
                    try
                    {
                        // The key is the type name, a dot and the member name, for example
                        // "DeviceDemoModeEnum.Sine". It has no ".DisplayName" suffix.
                        rawValueFromResource = resourceManager.GetString(typeName + "." + value, cultureInfo);
                    }
                    catch (Exception)
                    {
                        rawValueFromResource = null;
                    }
                    // displayValue must not be null, because Equals is called on it. The
                    // comparison is exact and case-sensitive.
                    if (rawValueFromResource != null && displayValue.Equals(rawValueFromResource))
                    {
                        rawValue = value;
                        break;
                    }
                }
                if (rawValue == null)
                {
                    // No text matched, so displayValue is taken to be the member name itself.
                    // Enum.Parse throws ArgumentException for unknown text and never returns null,
                    // and a non-string displayValue fails the cast.
                    rawValue = Enum.Parse(propertyType, (String)displayValue);
                    // Enum.Parse either returns a value or throws, so for enums the result is
                    // never left null.
                    if (rawValue == null)
                    {
                        rawValue = displayValue;
                    }
                }
            }
            else if (propertyType.Equals(typeof(System.Boolean)))
            {

                // A value that is already a bool is returned unchanged, with no resource lookup.
                if (displayValue is System.Boolean)
                {
                    rawValue = displayValue;
                }
                else if (displayValue is String)
                {
                    // The shared keys "True" and "False" are used for every bool in every table.
                    rawValueFromResource = resourceManager.GetString("True", cultureInfo);
                    // Compares against the localized "True" and "False" texts. If neither matches,
                    // Boolean.Parse accepts "True"/"False" in any case and throws otherwise.
                    if (rawValueFromResource != null && displayValue.Equals(rawValueFromResource))
                    {
                        rawValue = true;
                    }
                    // Both texts are always checked. If the two resources held the same text, the
                    // False check, coming second, would decide the result.
                    rawValueFromResource = resourceManager.GetString("False", cultureInfo);
                    if (rawValueFromResource != null && displayValue.Equals(rawValueFromResource))
                    {
                        rawValue = false;
                    }
                    // zur Sicherheit
                    if (rawValue == null)
                    {
                        // Reached when neither localized text matched, for example when the grid
                        // sends back the framework string "False".
                        rawValue = System.Boolean.Parse((String)displayValue);
                    }
                }
            }
            // Returns null for types other than enum and bool, and for a bool given as neither
            // bool nor string.
            return rawValue;
        }

        /// <summary>
        /// Macht die gegebene {@link PropertySpec} (die enthaltende defaultValue) lokalisiert (z.B. Enums, bool, ...)
        /// im gerade ausgebewählten Gebietsschema.
        /// </summary>
        /// <param name="propertyType">Typ der gegebnen {@link PropertySpec}</param>
        /// <param name="rawPropSpecification">PropertySpec</param>
        public static void getLocalizedValue(System.Type propertyType, PropertySpec rawPropSpecification)
        {
            // DefaultValue is typed object, so this call goes to the two-argument object overload
            // below, not back into this method.
            object localizedValue = PropertyDictionary.getLocalizedValue(propertyType, rawPropSpecification.DefaultValue);
            // Replaces DefaultValue only when a non-null value that differs from the raw one was
            // produced, so an unchanged or unresolved value keeps its original object.
            if (localizedValue != null && !localizedValue.Equals(rawPropSpecification.DefaultValue))
            {
                // The new text replaces the raw value on the same spec. A later getRawValue call
                // can map it back.
                rawPropSpecification.DefaultValue = localizedValue;
            }
        }

        /// <summary>
        /// Sucht fuer einen gegebenen roher Wert (z.B. ein Enum) den dazu (uebersetzten) gehoerenden Wert
        /// aus dem gerade ausgebewählten Gebietsschema.
        /// </summary>
        /// <param name="propertyType">Typ fuer welchen der Wert gesucht soll</param>
        /// <param name="rawValue">roher Wert</param>
        /// <returns>(uebersetzter) Wert</returns>

        public static object getLocalizedValue(System.Type propertyType, object rawValue)
        {
            // Stays null for a null bool. Every other branch assigns it.
            object localizedValue = null;
            string value = null;
            // As in getRawValue, Name gives nested enums their simple name.
            String typeName = propertyType.Name;
            // An empty string passes through unchanged before any type test, so it never reaches a
            // bool cast or a ResourceText cast.
            if (rawValue is String && ((String)rawValue).Length == 0)
            {
                // Example: an empty Description string returns "" at once, whatever propertyType
                // says.
                localizedValue = rawValue;
            }
            else if (propertyType.BaseType != null && propertyType.BaseType.Equals(typeof(Enum)))
            {
                try
                {
                    // Example: Medium.Type holding Gas reads "MediumTypeEnum.Gas". A null rawValue
                    // concatenates as "", so the key becomes "MediumTypeEnum.".
                    value = resourceManager.GetString(typeName + "." + rawValue, cultureInfo);
                }
                catch (Exception)
                {
                    value = null;
                }
                if (value != null)
                {
                    // The resource text replaces the enum value, so DefaultValue becomes a string.
                    localizedValue = value;
                }
                else
                {
                    // Without a text, the enum value itself is returned, and
                    // getLocalizedValue(Type, PropertySpec) then sees no change.
                    localizedValue = rawValue;
                }
            }
            else if (propertyType.Equals(typeof(ResourceText)))
            {
                // A null rawValue throws NullReferenceException here.
                localizedValue = ((ResourceText)rawValue).GetText(cultureInfo);
            }
            else if (propertyType.Equals(typeof(System.Boolean)))
            {
                // A null bool yields null rather than a text. Without a resx entry the bool itself
                // is returned, not its string.
                if (rawValue != null)
                {
                    // A non-bool rawValue makes this unboxing cast throw InvalidCastException.
                    if ((bool)rawValue == true)
                    {
                        // The same "True" resource that getRawValue and getLocalizedValues read.
                        value = resourceManager.GetString("True", cultureInfo);
                        if (value != null)
                        {
                            localizedValue = value;
                        }
                        else
                        {
                            localizedValue = true;
                        }
                    }
                    else
                    {
                        value = resourceManager.GetString("False", cultureInfo);
                        if (value != null)
                        {
                            localizedValue = value;
                        }
                        else
                        {
                            localizedValue = false;
                        }
                    }
                }
            }
            else
            {
                // Strings, numbers, dates and all other types pass through unchanged.
                localizedValue = rawValue;
            }
            return localizedValue;
        }


        /// <summary>
        /// Sucht fuer einen gegebenen {@link System.Type}-Wert (z.B. {@link Enum}) die 
        /// dazu gehoerenden (uebersetzten) Werte aus dem gerade ausgebewählten Gebietsschema.
        /// </summary>
        /// <param name="propertyType">Typ fuer welchen die Werte gesucht sollen</param>
        /// <returns>(uebersetzten) Werte</returns>
        public static ICollection getLocalizedValues(System.Type propertyType)
        {
            // An empty list is returned for types that are neither enum nor bool.
            ArrayList values = new ArrayList();
            string displayName, typeName, boolValue;

            // BaseType is dereferenced without a null check, unlike getRawValue, so passing an
            // interface type throws. Types other than enum or bool return an empty list.
            if (propertyType.BaseType.Equals(typeof(Enum)))
            {   
                // The keys read have the same form as in getLocalizedValue, for example
                // "FuzzyBoolEnum.<member>".
                typeName = propertyType.Name;
                // The list follows the order of Enum.GetValues, that is the underlying values.
                // Index i of this list and of the combo items is the i-th member in that order.
                foreach(Object value in Enum.GetValues(propertyType))
                {
                    try
                    {
                        // GetString returns null for a missing key. Only a missing resource set or
                        // another read error reaches the catch.
                        displayName = resourceManager.GetString(typeName + "." + value, cultureInfo);
                        if (displayName == null)
                        {
                            // The member name is used in place of a missing text. getRawValue
                            // finds no text for it and falls back to Enum.Parse, which accepts the
                            // name.
                            displayName = value.ToString();
                        }
                        values.Add(displayName);
                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown after this line, so a failing enum type fails
                        // the whole call.
                        Console.WriteLine("Load property from resx file", ex);
                        throw;
                    }
                }
            }
            else if (propertyType.Equals(typeof(System.Boolean)))
            {
                // True is added first and False second, so for bool lists index 0 means true and
                // index 1 means false.
                boolValue = resourceManager.GetString("True", cultureInfo);
                // Without resources the framework strings "True"/"False" are used, which
                // getRawValue can parse back.
                if (boolValue == null) { boolValue = System.Boolean.TrueString; }
                // Without a resource this is Boolean.TrueString, "True", which Boolean.Parse in
                // getRawValue accepts.
                values.Add(boolValue);
                boolValue = resourceManager.GetString("False", cultureInfo);
                if (boolValue == null) { boolValue = System.Boolean.FalseString; }
                values.Add(boolValue);
            }
            return values;
        }
        
        /// <summary>
        /// Builds one combo box item for each text from getLocalizedValues, in the same order.
        /// </summary>
        public static Janus.Windows.EditControls.UIComboBoxItem[] getLocalizedComboBoxItems(System.Type propertyType)
        {
            Janus.Windows.EditControls.UIComboBoxItem[] cbItems;
            // getLocalizedValues always returns an ArrayList of strings, so the cast and the
            // string conversion hold.
            System.Collections.ArrayList propertyItems = (ArrayList)getLocalizedValues(propertyType);
            // Zero items for types other than enum and bool, because the list is then empty.
            cbItems = new Janus.Windows.EditControls.UIComboBoxItem[propertyItems.Count];
            for (int i = 0; i < cbItems.Length; i++)
            {
                // Each item is built from the display text alone. Turning a chosen text back into
                // a value is left to getRawValue.
                Janus.Windows.EditControls.UIComboBoxItem comboBoxItem = new Janus.Windows.EditControls.UIComboBoxItem((string)propertyItems[i]);
                cbItems[i] = comboBoxItem;
            }
            return cbItems;
        }
    }

}
