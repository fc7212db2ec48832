/*
 * Wraps either a project object or a device parameter provider and exposes its values as property
 * tables for a property-grid style view. Device parameters become PropertySpec entries whose
 * editor and converter depend on format type and value type. Their values go into parallel
 * dictionaries keyed by parameter name, and dotted group paths become nested sub-tables.
 * CreatePropertyTable must follow a load, since it reads the propertySpecs, values and groups
 * dictionaries. Edits come back through the tables' SetValue events and are converted to typed
 * values, then either stored and passed on through this class's SetValue event or, for a project,
 * written to the project property by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using PropertyChangedEventArgs = Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Holds one source per instance: the project constructor leaves provider null and the provider
    /// constructor never sets project, so the handlers below branch on which of the two is
    /// non-null.
    /// </summary>
    internal class Entity
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised with null event args after the project or provider reports a change; after a
        /// provider change PropertyTable has already been replaced, so subscribers should read it
        /// again.
        /// </summary>
        public event Entity_ChangedEventDelegate Changed;
        /// <summary>
        /// Raised after an edit on a device-backed table converts to a non-null value, carrying the
        /// typed value; when nobody subscribes, such an edit is not applied to values or the table
        /// at all.
        /// </summary>
        public event Entity_SetValueEventDelegate SetValue;

        private Project project;
        private IDeviceParameterProvider provider;

        /// <summary>
        /// Replaced by a new instance on every CreatePropertyTable call, so references held by
        /// callers go stale after Refresh or a provider change.
        /// </summary>
        private PconfPropertyTable propertyTable;

        public PconfPropertyTable PropertyTable
        {
            get
            {
                return propertyTable;
            }
            set
            {
                propertyTable = value;
            }
        }

        /// <summary>
        /// Parameter or project-property name mapped to its display spec; keys are unique, so a
        /// duplicate name throws from Dictionary.Add during loading.
        /// </summary>
        private Dictionary <string, PropertySpec> propertySpecs = new Dictionary<string, PropertySpec>();
        /// <summary>
        /// Display value for each key in propertySpecs, which may be localized text rather than the
        /// raw parameter value, such as the registered text for a bool.
        /// </summary>
        private Dictionary<string, Object> values = new Dictionary<string, Object>();
        /// <summary>
        /// Dotted group path per parameter name, present only for parameters with a non-empty
        /// LocalizedGroup; a missing entry means the property goes straight into the main table.
        /// </summary>
        private Dictionary<string, string> groups = new Dictionary<string, string>();
        /// <summary>
        /// Sub-tables keyed by full group path, for example "A", "A.B" and "A.B.C" for a parameter
        /// grouped as A.B.C; cleared and refilled by CreatePropertyTable.
        /// </summary>
        private Dictionary<string, PconfPropertyTable> subPropertyTables = new Dictionary<string, PconfPropertyTable>();

        public Entity(Project project)
        {
            this.project = project;
            // This subscription stays until Unregister removes it.
            this.project.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(project_PropertyChanged);
            provider = null;

            ArrayList properties = new ArrayList();
            // Each reflected property that has a spec becomes an entry whose value is the spec's
            // DefaultValue after localization; properties without a spec are skipped.
            properties = PropertyAccessor.GetAllProperties(project);
            PropertySpec spec = null;
            foreach (PropertyInfo info in properties)
            {
                string propName = info.Name;
                spec = PropertyDictionary.getPropertySpec(project, info);
                if (spec != null)
                {
                    PropertyDictionary.getLocalizedValue(info.PropertyType, spec);
                    this.propertySpecs.Add(propName, spec);
                    this.values.Add(propName, spec.DefaultValue);
                }
            }
            CreatePropertyTable();

        }

        /// <summary>
        /// Registers for configuration changes only when a provider is given, then loads the
        /// parameters and builds the tables.
        /// </summary>
        public Entity(IDeviceParameterProvider provider)
        {
            if(provider != null)
            {
                this.provider = provider;
                provider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(provider_ConfigurationChanged);
            }

            LoadProperties(provider);
            CreatePropertyTable();

        }

        /// <summary>
        /// Returns null for inactive parameters, which ProcessDeviceParameter then leaves out
        /// entirely. Otherwise the format type picks the builder, and a parameter without a format
        /// provider is treated like the Undefined format. A format type not listed in the switch
        /// also yields null.
        /// </summary>
        PropertySpec LoadPropertySpec(IDeviceParameter param)
        {
            PropertySpec propertySpec = null;
            if(param.StateProvider.State != ParameterState.Inactive)
            {
                if(param.FormatProvider != null)
                {
                    switch(param.FormatProvider.ParameterFormatType)
                    {
                        case ParameterFormatType.LocalizedStrings:
                        {
                            propertySpec = LoadDictionaryPropertySpec(param);
                            break;
                        }

                        case ParameterFormatType.ProposedValues:
                        {
                            propertySpec = LoadProposedValuesPropertySpec(param);
                            break;
                        }

                        case ParameterFormatType.Password:
                        {
                            propertySpec = LoadPasswordPropertySpec(param);
                            break;
                        }

                        case ParameterFormatType.Undefined:
                        {
                            propertySpec = LoadPropertySpecWithNoFormatProvider(param);
                            break;
                        }
                    }
                }
                else
                {
                    propertySpec = LoadPropertySpecWithNoFormatProvider(param);
                }
            }
            return propertySpec;
        }

        /// <summary>
        /// Picks the builder by value type: IPAddress, PhysicalAddress and bool get dedicated
        /// editors, and any other type gets a plain spec.
        /// </summary>
        PropertySpec LoadPropertySpecWithNoFormatProvider(IDeviceParameter param)
        {
            PropertySpec propertySpec = null;
            if(param.PropertyType == typeof(IPAddress))
            {
                propertySpec = LoadIPAddressPropertySpec(param);
            }

            else if(param.PropertyType == typeof(System.Net.NetworkInformation.PhysicalAddress))
            {
                propertySpec = LoadMACAddressPropertySpec(param);
            }

            else if(param.PropertyType == typeof(bool))
            {
                propertySpec = LoadBooleanPropertySpec(param);
            }
            else
            {
                propertySpec = LoadSimplePropertySpec(param);
            }
            return propertySpec;
        }

        PropertySpec LoadSimplePropertySpec(IDeviceParameter param)
        {
            PropertySpec propertySpec;

            // UInt64 and float values get IntConverter; all other types use the shorter
            // constructor, which names no editor or converter.
            if (param.PropertyType == typeof(System.UInt64) || param.PropertyType == typeof(float))
            {
                propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, null, null, string.Empty, typeof(IntConverter));
            }
            else
            {
                propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription);
            }

            // Read-only parameters carry ReadOnlyAttribute.Yes, which propertyTable_SetValue
            // checks so that edits to them are ignored.
            if(param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }

            return propertySpec;
        }

        PropertySpec LoadIPAddressPropertySpec(IDeviceParameter param)
        {
            // The current address is stored in the shared ValuesContainer under the parameter name
            // and overwritten on every reload, unlike proposed-value and localized-string entries,
            // which keep their first registration.
            if(!ValuesContainer.IPAddressValuesDictionary.ContainsKey(param.Name))
            {
                ValuesContainer.IPAddressValuesDictionary.Add(param.Name, (IPAddress)param.Value);
            }
            else
            {
                ValuesContainer.IPAddressValuesDictionary[param.Name] = (IPAddress)param.Value;
            }

            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, IPAddress.Any, IPAddress.Any, typeof(IPAddressEditor), typeof(AddressConverter));
            if(param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }

            return propertySpec;
        }

        PropertySpec LoadMACAddressPropertySpec(IDeviceParameter param)
        {
            // Uses the same register-or-overwrite step as IP addresses; the cast requires
            // param.Value to be a PhysicalAddress or null.
            if(!ValuesContainer.MACAddressValuesDictionary.ContainsKey(param.Name))
            {
                ValuesContainer.MACAddressValuesDictionary.Add(param.Name, (System.Net.NetworkInformation.PhysicalAddress)param.Value);
            }
            else
            {
                ValuesContainer.MACAddressValuesDictionary[param.Name] = (System.Net.NetworkInformation.PhysicalAddress)param.Value;
            }

            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, System.Net.NetworkInformation.PhysicalAddress.None, System.Net.NetworkInformation.PhysicalAddress.None, typeof(MACAddressEditor), typeof(AddressConverter));
            if (param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }
            return propertySpec;
        }

        PropertySpec LoadPasswordPropertySpec(IDeviceParameter param)
        {
            // Password values get a masked-text attribute; GetNewParameterValue recognizes this
            // case by its PasswordEditor editor type and converts edits with Convert.ToUInt64.
            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, 0, 0, typeof(PasswordEditor), typeof(AddressConverter));
            propertySpec.Attributes.Add(PasswordPropertyTextAttribute.Yes);
            if(param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }
            return propertySpec;
        }

        PropertySpec LoadProposedValuesPropertySpec(IDeviceParameter param)
        {
            // Only the first list registered under this name is kept; later reloads, from this or
            // any other entity, do not replace it.
            if(!ValuesContainer.ProposedValuesDictionary.ContainsKey(param.Name))
            {
                ValuesContainer.ProposedValuesDictionary.Add(param.Name, param.FormatProvider.ProposedValues);
            }
            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, string.Empty, string.Empty, typeof(ProposedValuesEditor), typeof(ProposedValuesConverter));
            if(param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }
            return propertySpec;
        }

        PropertySpec LoadDictionaryPropertySpec(IDeviceParameter param)
        {
            // As with proposed values, an existing entry wins; GetNewParameterValue later uses
            // this map to turn the displayed string back into its key.
            if(!ValuesContainer.LocalizedStringsValuesDictionary.ContainsKey(param.Name))
            {
                ValuesContainer.LocalizedStringsValuesDictionary.Add(param.Name, param.FormatProvider.LocalizedStrings);
            }

            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, string.Empty, string.Empty, typeof(LocalizedStringsEditor), typeof(LocalizedStringsConverter));
            if(param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }

            return propertySpec;
        }

        PropertySpec LoadBooleanPropertySpec(IDeviceParameter param)
        {
            // Maps true and false to localized resource texts so that a bool is edited as a choice
            // through the localized-strings editor.
            Dictionary<object, string> localizedStringsBooleanValues = new Dictionary<object, string>();

            localizedStringsBooleanValues.Add(true, Siemens.Automation.PMC.Properties.Resources.PconfYes);
            localizedStringsBooleanValues.Add(false, Siemens.Automation.PMC.Properties.Resources.PconfNo);
            // Registered once per name; ProcessDeviceParameter and LoadNewValue index this map
            // with the raw bool, so it must exist before they run.
            if(!ValuesContainer.LocalizedStringsValuesDictionary.ContainsKey(param.Name))
            {
                ValuesContainer.LocalizedStringsValuesDictionary.Add(param.Name, localizedStringsBooleanValues);
            }

            PropertySpec propertySpec = new PropertySpec(param.Name, param.LocalizedName, param.PropertyType, param.LocalizedCategory, param.LocalizedDescription, string.Empty, string.Empty, typeof(LocalizedStringsEditor), typeof(LocalizedStringsConverter));
            if (param.StateProvider.State == ParameterState.ReadOnly)
            {
                propertySpec.Attributes.Add(ReadOnlyAttribute.Yes);
            }

            return propertySpec;
        }

        /// <summary>
        /// Reloads parameters only for a provider-backed entity; a project-backed entity just
        /// rebuilds its tables from the values already held, which project_PropertyChanged keeps
        /// current.
        /// </summary>
        public void Refresh()
        {
            if (provider != null)
            {
                LoadProperties(provider);
            }
            CreatePropertyTable();
        }

        private void LoadProperties(IDeviceParameterProvider provider)
        {
            // All three dictionaries are emptied first so that a reload cannot collide with keys
            // left from the previous load.
            propertySpecs.Clear();
            values.Clear();
            groups.Clear();

            IEnumerator<IDeviceParameter> enumerator = provider.GetParameters();

            while(enumerator.MoveNext())
            {
                ProcessDeviceParameter(enumerator.Current);
            }
        }

        private void ProcessDeviceParameter(IDeviceParameter parameter)
        {
            // The spec is built first because, for bool parameters, building it registers the
            // true/false text map that is read just below.
            PropertySpec propertySpec = LoadPropertySpec(parameter);
            if (propertySpec != null)
            {
                object value;
                if(parameter.PropertyType == typeof(bool))
                {
                    // A bool is stored as its display text: a parameter whose Value is true gets
                    // the text registered for the key true.
                    value = ValuesContainer.LocalizedStringsValuesDictionary[parameter.Name][parameter.Value];
                }
                else
                {
                    // Other types go through DeviceParameter.LoadValue to get their display value.
                    value = DeviceParameter.LoadValue(parameter);
                }
                this.propertySpecs.Add(parameter.Name, propertySpec);
                this.values.Add(parameter.Name, value);

                // Only a non-null, non-empty group puts the parameter into a sub-table.
                if (parameter.LocalizedGroup != null && parameter.LocalizedGroup != string.Empty)
                {
                    this.groups.Add(parameter.Name, parameter.LocalizedGroup);
                }
            }
        }

        /// <summary>
        /// Builds a fresh main table and sub-table set from propertySpecs, values and groups; each
        /// table's SetValue is wired to propertyTable_SetValue, so edits at any depth reach the
        /// same handler.
        /// </summary>
        private void CreatePropertyTable()
        {
            subPropertyTables.Clear();
            // The provider is passed to each table so that propertyTable_SetValue can tell
            // device-backed edits (non-null Provider) from project edits.
            propertyTable = new PconfPropertyTable(provider);

            propertyTable.SetValue += new PropertySpecEventHandler(propertyTable_SetValue);

            string group;
            foreach (string key in propertySpecs.Keys)
            {
                group = string.Empty;
                // Ungrouped properties are inserted at their spec's Index in the main table;
                // grouped ones are appended to the table for their full dotted path once that path
                // has been created.
                if(!(this.groups.TryGetValue(key, out group)))
                {
                    // Group Value not found, assuming that group value is empty
                    propertyTable.Properties.Insert(propertySpecs[key].Index, propertySpecs[key]);
                    propertyTable[key] = values[key];
                }
                else
                {
                    // Group value is not empty. Create a new subPropertyTable
                    CreateSubPropertyTables(group, propertySpecs[key].Category);

                    // The table for the full group path exists here because
                    // CreateSubPropertyTables creates it as its last level when it is missing.
                    this.subPropertyTables[group].Properties.Add(this.propertySpecs[key]);
                    this.subPropertyTables[group][key] = values[key];

                }
            }
        }

        /// <summary>
        /// Splits a dotted group into its prefixes and makes sure a table exists for each, linking
        /// every new table into its parent as a property that holds the child table. For "A.B.C",
        /// tokens are A, B, C and parents become A, A.B, A.B.C; A gets a row in the main table, A.B
        /// a row labelled B inside A, and A.B.C a row labelled C inside A.B. Existing levels are
        /// left unchanged, so the category passed in applies only to levels created now.
        /// </summary>
        private void CreateSubPropertyTables(string group, string category)
        {
            // store whole group
            string wholegroup = group;
            string[] tokens = wholegroup.Split('.');

            // start with the complete group
            string[] parents = wholegroup.Split('.');
            // The last slot holds the full path; the loop fills slots from the end back to index 1
            // by stripping the last segment each time, and slot 0 keeps the first token, which
            // equals the one-segment prefix.
            parents[parents.Length-1] = group;

            for (int i = 1; i < parents.Length - 1; i++)
            {
                parents[parents.Length - i - 1] = group.Substring(0, group.LastIndexOf("."));
                group = group.Substring(0, group.LastIndexOf("."));
            }

            for (int i = 0; i < parents.Length; i++)
            {
                string parent = parents[i];
                string display = tokens[i];

                // Keys are full prefixes, so two groups sharing a prefix, such as A.B and A.C,
                // share the table for A.
                if (!subPropertyTables.ContainsKey(parent))
                {

                    PconfPropertyTable subPropertyTable = new PconfPropertyTable(provider);
                    subPropertyTable.SetValue += new PropertySpecEventHandler(this.propertyTable_SetValue);
                    this.subPropertyTables.Add(parent, subPropertyTable);

                    // Parent group doesn't exist in main table
                    if (i == 0)
                    {
                        // Group value doesn't contain a dot. Creating a new property in main table.
                        this.propertyTable.Properties.Add(new PropertySpec(parent, parent, typeof(PconfPropertyTable), category, subPropertyTables[parent].ToString()));
                        this.propertyTable[parent] = subPropertyTables[parent];
                    }
                    else
                    {
                        // Deeper levels are keyed by full prefix but labelled with only their own
                        // token, and they hang under the table of the previous prefix, which an
                        // earlier iteration has already ensured.
                        PconfPropertyTable parentTable = subPropertyTables[parents[i-1]];
                        parentTable.Properties.Add(new PropertySpec(parent, display, typeof(PconfPropertyTable), category, subPropertyTables[parent].ToString()));
                        parentTable[parent] = subPropertyTables[parent];
                    }
                }
            }
        }

        /// <summary>
        /// Turns a value edited in the grid into the parameter's typed value and returns null when
        /// it cannot be converted, which propertyTable_SetValue treats as a rejected edit.
        /// Localized-string properties, including bools, are matched by text; addresses are parsed,
        /// with an error box on failure; password values become UInt64; anything else passes
        /// through unchanged.
        /// </summary>
        private object GetNewParameterValue(PropertySpec propertySpec, object propertyValue)
        {
            object newValue = propertyValue;
            if(ValuesContainer.LocalizedStringsValuesDictionary.ContainsKey(propertySpec.Key))
            {
                IEnumerator enumerator = ValuesContainer.LocalizedStringsValuesDictionary[propertySpec.Key].GetEnumerator();
                // Starts as null so that text with no matching entry is rejected; for a bool, the
                // text registered for false maps back to false.
                newValue = null;
                while(enumerator.MoveNext())
                {
                    KeyValuePair<object, string> enumeratorValue = (KeyValuePair<object, string>)enumerator.Current;
                    // Matching is exact, case-sensitive string equality, and propertyValue must be
                    // non-null because ToString is called on it.
                    if(enumeratorValue.Value == propertyValue.ToString())
                    {
                        newValue = enumeratorValue.Key;
                        break;
                    }
                }
            }
            else if(propertySpec.TypeName == typeof(IPAddress).AssemblyQualifiedName)
            {
                // The IP text is normalized by GetIPAddress; a null result shows an error box and
                // rejects the edit.
                newValue = GetIPAddress(propertyValue.ToString());
                if (newValue == null)
                {
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.IncorrectIPAddressMsg, Siemens.Automation.PMC.Properties.Resources.MessageBoxErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if(propertySpec.TypeName == typeof(System.Net.NetworkInformation.PhysicalAddress).AssemblyQualifiedName)
            {
                try
                {
                    // Upper-casing first lets lower-case hex digits be typed; any parse failure
                    // shows an error box and yields null.
                    System.Net.NetworkInformation.PhysicalAddress physicalAddress = System.Net.NetworkInformation.PhysicalAddress.Parse(propertyValue.ToString().ToUpper());
                    newValue = physicalAddress;
                }
                catch
                {
                    newValue = null;
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.IncorrectMACAddressMsg, Siemens.Automation.PMC.Properties.Resources.MessageBoxErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if(propertySpec.EditorTypeName == typeof(PasswordEditor).AssemblyQualifiedName)
            {
                try
                {
                    // Any value Convert.ToUInt64 cannot handle, such as non-numeric text or a
                    // negative number, gives null and rejects the edit without a message.
                    newValue = Convert.ToUInt64(propertyValue);
                }
                catch
                {
                    newValue = null;
                }
            }
            return newValue;
        }

        private IPAddress GetIPAddress(string ipAddress)
        {
            IPAddress newValue = null;
            string ipFormatedAddress = string.Empty;


            try
            {
                string[] addressValues = ipAddress.Split('.');
                foreach(string addressValue in addressValues)
                {
                    int value = Convert.ToInt16(addressValue);
                    if(ipFormatedAddress != string.Empty)
                    {
                        ipFormatedAddress += ".";
                    }
                    ipFormatedAddress += value.ToString();
                }
                newValue = IPAddress.Parse(ipFormatedAddress);
            }
            catch
            {
                //return null but no exception should be managed here
            }
            return newValue;
        }

        /// <summary>
        /// Detaches the handlers that the constructors and CreatePropertyTable attached to the
        /// project, the provider and the current main table; removing a newly created delegate
        /// works because delegates to the same method on the same target compare equal.
        /// </summary>
        public void Unregister()
        {
            if(project != null)
            {
                project.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(project_PropertyChanged);
            }
            if(provider != null)
            {
                this.provider.ConfigurationChanged -= new EventHandler<ParameterProviderChangedEventArgs>(provider_ConfigurationChanged);
            }
            this.propertyTable.SetValue -= new PropertySpecEventHandler(propertyTable_SetValue);

        }

        /// <summary>
        /// Maps a converted typed value back to what the grid shows, following the same format
        /// choice as LoadPropertySpec. Localized strings go through the format provider's own
        /// table; proposed values, passwords and IP addresses become their ToString text; MAC
        /// addresses go through PconfConvert; bools go through the registered text map; other
        /// values pass unchanged. Inactive parameters and unlisted format types give null.
        /// </summary>
        private object LoadNewValue(IDeviceParameter param, object newValue)
        {
            object loadedValue = null;
            if (param.StateProvider.State != ParameterState.Inactive)
            {
                if (param.FormatProvider != null)
                {
                    switch (param.FormatProvider.ParameterFormatType)
                    {
                        case ParameterFormatType.LocalizedStrings:
                            {
                                // newValue is the key found by GetNewParameterValue, so this
                                // lookup returns its localized text.
                                loadedValue = param.FormatProvider.LocalizedStrings[newValue];
                                break;
                            }

                        case ParameterFormatType.ProposedValues:
                            {
                                loadedValue = newValue.ToString();
                                break;
                            }

                        case ParameterFormatType.Password:
                            {
                                loadedValue = newValue.ToString();
                                break;
                            }

                        case ParameterFormatType.Undefined:
                            {
                                if (param.PropertyType == typeof(PhysicalAddress))
                                {
                                    loadedValue = PconfConvert.ConvertPhysicalAddressToString((PhysicalAddress)newValue);
                                }

                                else if (param.PropertyType == typeof(IPAddress))
                                {
                                    loadedValue = newValue.ToString();
                                }
                                else if (param.PropertyType == typeof(bool))
                                {
                                    loadedValue = ValuesContainer.LocalizedStringsValuesDictionary[param.Name][newValue];
                                }
                                else
                                {
                                    loadedValue = newValue;
                                }
                                break;
                            }
                    }
                }
                else
                {
                    if (param.PropertyType == typeof(PhysicalAddress))
                    {
                        loadedValue = PconfConvert.ConvertPhysicalAddressToString((PhysicalAddress) newValue);
                    }
                    else if (param.PropertyType == typeof(IPAddress))
                    {
                        loadedValue = newValue.ToString();
                    }

                    else if (param.PropertyType == typeof(bool))
                    {
                        loadedValue = ValuesContainer.LocalizedStringsValuesDictionary[param.Name][newValue];
                    }
                    else
                    {
                        loadedValue = newValue;
                    }
                }
            }
            return loadedValue;
        }

        #region Change Notification

        /// <summary>
        /// Re-reads every spec from the project and overwrites the stored values with each spec's
        /// DefaultValue, but leaves the tables as they are; Refresh rebuilds the tables from these
        /// values.
        /// </summary>
        void project_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (project != null)
            {
                ArrayList properties = new ArrayList();
                properties = PropertyAccessor.GetAllProperties(project);
                foreach (PropertyInfo info in properties)
                {
                    string propName = info.Name;
                    PropertySpec spec = PropertyDictionary.getPropertySpec(project, info);
                    if (spec != null)
                    {
                        PropertyDictionary.getLocalizedValue(info.PropertyType, spec);
                        values[propName] = spec.DefaultValue;
                    }
                }
            }
            if(this.Changed != null)
            {
                Changed(this, null);
            }

        }

        /// <summary>
        /// Rebuilds everything from the provider's current parameters, replacing PropertyTable,
        /// before notifying subscribers.
        /// </summary>
        void provider_ConfigurationChanged(object sender, ParameterProviderChangedEventArgs e)
        {
            LoadProperties(provider);
            CreatePropertyTable();

            if(this.Changed != null)
            {
                Changed(this, null);
            }
        }

        #endregion

        #region PropertySpecEvents

        /// <summary>
        /// Handles edits from the main table and every sub-table, and ignores read-only properties.
        /// For a device-backed table, the edited value is converted, the display value is stored in
        /// values and in the sending table, and SetValue is raised. For a project table, the raw
        /// value is written to the table and to the project property of the same name by
        /// reflection.
        /// </summary>
        void propertyTable_SetValue(object sender, PropertySpecEventArgs e)
        {
            if(!e.Property.Attributes.Contains(ReadOnlyAttribute.Yes))
            {
                if(((PconfPropertyTable)sender).Provider != null)
                {
                    if(this.SetValue != null)
                    {

                        object newValue = GetNewParameterValue(e.Property, e.Value);

                        if(newValue != null)//Means that the value was not a correct one
                        {
                            // The parameter is looked up by name on each edit; if no name matches,
                            // values and the table stay as they were, but SetValue is still
                            // raised.
                            IEnumerator<IDeviceParameter> parameters = provider.GetParameters();
                            while(parameters.MoveNext())
                            {
                                if(parameters.Current.Name == e.Property.Key)
                                {
                                    object loadedValue = LoadNewValue(parameters.Current, newValue);
                                    this.values[e.Property.Key] = loadedValue;
                                    ((PconfPropertyTable)sender)[e.Property.Key] = this.values[e.Property.Key];
                                    break;
                                }
                            }
                            // The event carries the typed value from GetNewParameterValue, not the
                            // display value just stored.
                            this.SetValue(this, new EntitySetValueEventArgs(((PconfPropertyTable)sender).Provider, e.Property.Key, newValue));
                        }
                    }
                }
                else
                {
                    ((PconfPropertyTable)sender)[e.Property.Key] = e.Value;

                    // The key is the property name recorded by the project constructor, so
                    // reflection finds the project property to write back.
                    PropertyInfo propertyInfo = project.GetType().GetProperty(e.Property.Key);
                    propertyInfo.SetValue(project, e.Value, null);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries an accepted device-parameter edit to SetValue subscribers: the sending table's
    /// provider, the parameter name and the converted typed value.
    /// </summary>
    public class EntitySetValueEventArgs
    {
        private IDeviceParameterProvider provider;
        private object newValue;
        private string propertyName;

        public IDeviceParameterProvider Provider
        {
            get { return provider; }
            set { provider = value; }
        }
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        public object NewValue
        {
            get { return newValue; }
            set { newValue = value; }
        }

        public EntitySetValueEventArgs(IDeviceParameterProvider provider, string propertyName, object newValue)
        {
            this.provider = provider;
            this.propertyName = propertyName;
            this.newValue = newValue;
        }
    }
}
