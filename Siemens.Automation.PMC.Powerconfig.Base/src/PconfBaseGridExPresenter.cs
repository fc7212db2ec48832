/*
 * Builds and refreshes the data table behind a Janus GridEX view from the parameters of the
 * devices held in DeviceParameterProviderInfoDict. It works in one of two styles: SingleRow gives
 * one row per device and one column per parameter, and List gives one name/value row per
 * parameter. A refresh clears the table, rebuilds the columns for each device in the selected
 * category, fills the rows, binds table and column metadata to the view and then reapplies stored
 * column positions. Column visibility and column order, keyed by driver name, category key and
 * parameter name, live in two nested dictionary classes and are updated from view events.
 * UpdateDataGrid may be called from any thread and moves the rebuild onto the UI thread; columns
 * must exist before rows are filled, because rows are indexed by parameter name.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Powerconfig.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System.Data;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.Collections;
using Janus.Windows.GridEX;
using System.Net.NetworkInformation;
using System.Net;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using ParameterState = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterState;
using ParameterFormatType = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterFormatType;


namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// presenter class that handles the general manipulations of the gridex 
    /// </summary>
    public class PconfBaseGridExPresenter : PconfBasePresenter
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Signature used to queue UpdateDataGridImpl through the view's BeginInvoke when a refresh
        /// starts off the UI thread.
        /// </summary>
        public delegate void UpdateDataGridDelegate();

        /// <summary>
        /// Fixed for the life of a DevicePropertiesManager. Every column and row method branches on
        /// it, so the two layouts never mix in one table.
        /// </summary>
        public enum PropertiesStyle
        {
            List = 0,
            SingleRow = 1
        };

        /// <summary>
        /// This class stores the column visibility of the grid ex.
        /// The visible columns are depend from the selected devices, and  category.
        /// The store happens when a column visibility changes or a new device was selected and must shown.
        /// The stored visibility is applied when the columns of the datatable are built.
        /// </summary>
        public class ColumnVisibilityDictionary
        {
            //Dictionary<string, bool>: combination of DeviceTypeKey, CategoryKey and PropertyKey string as the key,
            //the 'visible' property as the value.
            private Dictionary<string, bool> dict;

            /// <summary>
            /// Starts empty. Entries are created only by Add, which AddDeviceParametersSingleRow
            /// calls the first time it meets a driver, category and parameter combination.
            /// </summary>
            public ColumnVisibilityDictionary()
            {
                dict = new Dictionary<string, bool>();
            }

            /// <summary>
            /// The three parts are concatenated into one string key. Dictionary.Add throws
            /// ArgumentException if that key already exists, so callers check ContainsKey first.
            /// </summary>
            public void Add(string deviceTypeKey, string categoryKey, string propertyKey, bool visibility)
            {
                string key = deviceTypeKey + categoryKey + propertyKey;
                dict.Add(key, visibility);
            }

            /// <summary>
            /// Get returns false for a combination never added. Set changes only existing entries
            /// and silently ignores unknown ones, so a visibility change has no effect until the
            /// column has been recorded by a column build.
            /// </summary>
            public bool this[string deviceTypeKey, string categoryKey, string propertyKey]
            {
                get
                {
                    string key = deviceTypeKey + categoryKey + propertyKey;
                    if (!dict.ContainsKey(key))
                    {
                        return false;
                    }
                    return dict[key];
                }

                set
                {
                    string key = deviceTypeKey + categoryKey + propertyKey;
                    if (dict.ContainsKey(key))
                    {
                        dict[key] = value;
                    }
                }
            }

            /// <summary>
            /// Builds the key the same way as Add and the indexer, so a true result means the
            /// indexer reads a stored value rather than the false default.
            /// </summary>
            public bool ContainsKey(string deviceTypeKey, string categoryKey, string propertyKey)
            {
                string key = deviceTypeKey + categoryKey + propertyKey;
                return dict.ContainsKey(key);
            }
        }

        /// <summary>
        /// This class stores the column position of the grid ex.
        /// The column-order is depend from the user's previous selection.
        /// </summary>
        public class ColumnPositionDict
        {
            //Dictionary<string, SortedCollection>: combination of DeviceTypeKey, CategoryKey as the key,
            //the SortedCollection as the value. In this SortedCollection the PropertyKey string is the key,
            //and the 'position' property is the value.
            private Dictionary<string, SortedCollection> _dictDeviceCategory = new Dictionary<string, SortedCollection>();


            /// <summary>
            /// Counts device/category groups, not single columns. SetColumnsPosition does nothing
            /// while this is zero.
            /// </summary>
            public int Count
            {
                get { return _dictDeviceCategory.Count; }

            }

            public ColumnPositionDict()
            { }

            private string CompositeKey(string deviceKey, string categoryKey)
            {
                return deviceKey + categoryKey;
            }

            /// <summary>
            /// True only when the device+category group exists and its inner collection holds the
            /// property key. A group that exists but lacks the property gives false.
            /// </summary>
            public bool ContainsKey(string deviceKey, string categoryKey, string propertyKey)
            {
                bool result = false;
                string dictKey = deviceKey + categoryKey;

                if (_dictDeviceCategory.ContainsKey(dictKey))
                {
                    SortedCollection sColl = _dictDeviceCategory[dictKey];
                    if (sColl.ContainsKey(propertyKey))
                    {
                        result = true;
                    }
                }
                return result;
            }
            /// <summary>
            /// Two-part check used by Add to decide whether to reuse an existing group or create a
            /// new one.
            /// </summary>
            private bool ContainsKey(string deviceKey, string categoryKey)
            {
                bool result = false;
                string dictKey = deviceKey + categoryKey;

                if (_dictDeviceCategory.ContainsKey(dictKey))
                {
                    result = true;
                }
                return result;
            }

            /// <summary>
            /// Get returns null when either level is missing, so callers must check before casting
            /// to int. Set writes only to an existing property and ignores anything else.
            /// </summary>
            public object this[string deviceKey, string categoryKey, string propertyKey]
            {
                get
                {
                    object value = null;
                    string dictKey = deviceKey + categoryKey;

                    if (_dictDeviceCategory.ContainsKey(dictKey))
                    {
                        SortedCollection sColl = _dictDeviceCategory[dictKey];
                        if (sColl.ContainsKey(propertyKey))
                        {
                            value = sColl[propertyKey];
                        }
                    }
                    return value;
                }

                set
                {
                    string dictKey = deviceKey + categoryKey;

                    if (_dictDeviceCategory.ContainsKey(dictKey))
                    {
                        SortedCollection sColl = _dictDeviceCategory[dictKey];
                        if (sColl.ContainsKey(propertyKey))
                        {
                            sColl[propertyKey] = value;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the inner position collection for a device+category, or null. The setter
            /// discards every assignment.
            /// </summary>
            private SortedCollection this[string deviceKey, string categoryKey]
            {
                get
                {
                    SortedCollection result = null;
                    string dictKey = deviceKey + categoryKey;

                    if (_dictDeviceCategory.ContainsKey(dictKey))
                    {
                        result = _dictDeviceCategory[dictKey];
                    }
                    return result;
                }

                set
                {
                    return;
                }
            }

            /// <summary>
            /// Public access to a device/category's column positions; returns null when nothing has
            /// been stored for that pair. SetColumnsPosition and View_ColumnMoved read it.
            /// </summary>
            public SortedCollection GetDevicePropertiesPositions(string deviceKey, string categoryKey)
            {
                return this[deviceKey, categoryKey];
            }

            /// <summary>
            /// Insert-or-update. An existing property gets its new value, a known group gets the
            /// property added, and an unknown group is created as a SortedCollection ordered by
            /// value, i.e. by column position.
            /// </summary>
            public void Add(string deviceKey, string categoryKey, string propertyKey, object value)
            {
                if (ContainsKey(deviceKey, categoryKey, propertyKey))
                {
                    this[deviceKey, categoryKey, propertyKey] = value;
                }
                else
                {
                    if (ContainsKey(deviceKey, categoryKey))
                    {
                        SortedCollection sColl = this[deviceKey, categoryKey];
                        sColl.Add(propertyKey, value);
                    }
                    else
                    {
                        string dictKey = deviceKey + categoryKey;
                        SortedCollection sColl = new SortedCollection(SortedCollection.SortTypeEnum.ByValue);
                        sColl.Add(propertyKey, value);
                        _dictDeviceCategory.Add(dictKey, sColl);
                    }
                }
            }
            /// <summary>
            /// Does nothing when the property is absent. The group entry itself stays even after
            /// its last property is removed, so Count does not drop.
            /// </summary>
            public void Remove(string deviceKey, string categoryKey, string propertyKey)
            {
                if (ContainsKey(deviceKey, categoryKey, propertyKey))
                {
                    SortedCollection sColl = this[deviceKey, categoryKey];
                    sColl.Remove(propertyKey);
                }
            }
        }

        /// <summary>
        /// This class contains the essential information that is required for the gridEx displaying.
        /// The class will map to the rows of the gridEx.
        /// </summary>
        public class DeviceParameterProviderInfo
        {
            /// <summary>
            /// Display name placed in the first SingleRow column. UpdatePropertyList overwrites it
            /// from the provider's Name parameter before each column build.
            /// </summary>
            private string _deviceName;
            /// <summary>
            /// Acts as the device-type part of the visibility and position keys, so devices sharing
            /// a driver name share column settings.
            /// </summary>
            private string _deviceDriverName;
            /// <summary>
            /// Written into the hidden DeviceId column of each SingleRow row; GetDeviceIdFromRow
            /// reads it back from there.
            /// </summary>
            private int _deviceID;
            private int _parentId;
            /// <summary>
            /// A nonzero value makes AddDeviceParametersData indent the device name, so the device
            /// shows as a child entry.
            /// </summary>
            private int _childId;
            /// <summary>
            /// Exactly one of this field and _deviceModuleConfig is set, depending on which public
            /// constructor was used.
            /// </summary>
            private IDeviceConfig _deviceConfig;
            private IDeviceModuleConfig _deviceModuleConfig;

            public int ParentId
            {
                get
                {
                    return _parentId;
                }
            }

            public int ChildId
            {
                get
                {
                    return _childId;
                }
            }

            public string DeviceName
            {
                get
                {
                    return _deviceName;
                }
                set
                {
                    _deviceName = value;
                }
            }

            public string DeviceDriverName
            {
                get
                {
                    return _deviceDriverName;
                }
                set
                {
                    _deviceDriverName = value;
                }
            }

            /// <summary>
            /// Takes the provider from the device config when present, otherwise from the module
            /// config. It is null only if the chosen constructor received a null config.
            /// </summary>
            public IDeviceParameterProvider DeviceParameterProvider
            {
                get
                {
                    IDeviceParameterProvider parameterProvider = null;
                    if (DeviceConfig != null)
                    {
                        parameterProvider = DeviceConfig.ParameterProvider;
                    }
                    else if (DeviceModuleConfig != null)
                    {
                        parameterProvider = DeviceModuleConfig.ParameterProvider;
                    }

                    return parameterProvider;
                }

            }

            public IDeviceConfig DeviceConfig
            {
                get
                {
                    return _deviceConfig;
                }
            }

            public IDeviceModuleConfig DeviceModuleConfig
            {
                get
                {
                    return _deviceModuleConfig;
                }
            }

            public int DeviceID
            {
                get
                {
                    return _deviceID;
                }
            }

            /// <summary>
            /// Shared by both public constructors, which differ only in which config object they
            /// store afterwards.
            /// </summary>
            private DeviceParameterProviderInfo(string DeviceDriverName, string DeviceName, int DeviceID, int ParentId, int ChildId)
            {
                _deviceDriverName = DeviceDriverName;
                _deviceName = DeviceName;
                _parentId = ParentId;
                _childId = ChildId;
                _deviceID = DeviceID;
            }

            public DeviceParameterProviderInfo(string DeviceDriverName, string DeviceName, int DeviceID, int ParentId, int ChildId, IDeviceConfig DeviceConfig)
                : this(DeviceDriverName, DeviceName, DeviceID, ParentId, ChildId)
            {
                _deviceConfig = DeviceConfig;
            }

            public DeviceParameterProviderInfo(string DeviceDriverName, string DeviceName, int DeviceID, int ParentId, int ChildId, IDeviceModuleConfig DeviceModuleConfig)
                : this(DeviceDriverName, DeviceName, DeviceID, ParentId, ChildId)
            {
                _deviceModuleConfig = DeviceModuleConfig;
            }
        }

        /// <summary>
        /// This class manages the datatable that is the datasource of the gridex.
        /// The datatable builds up in the AddDeviceParametersColumns and AddDeviceParametersData methods.
        /// The datatable will cleare in the ClearData method. 
        /// </summary>
        public class DevicePropertiesManager
        {
            /// <summary>
            /// Separate logger for the nested manager; its column-list log lines carry the outer
            /// class name as their prefix.
            /// </summary>
            private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            /// <summary>
            /// Fixed, non-localized name of the hidden SingleRow column holding the device ID.
            /// Lookups go through DeviceIdParameterColHeader.
            /// </summary>
            private const string _dataTableDeviceIdCol = "DeviceId";

            /// <summary>
            /// Column metadata keyed by column name and passed to the view on Bind. Its emptiness,
            /// not the DataTable's, is what IsEmpty reports, and that decides whether the fixed
            /// leading columns get built.
            /// </summary>
            private Dictionary<string, ColumnInfo> _dictColumns;

            private PconfBaseGridExPresenter.ColumnVisibilityDictionary _dictColumnVisibility;

            private DataTable _dataTable;

            /// <summary>
            /// Public so the presenter's View property can reach the view the manager was built
            /// with.
            /// </summary>
            public PconfBaseGridEXView _gridExView;

            private PconfBaseGridExPresenter.PropertiesStyle _propertiesStyle;

            /// <summary>
            /// Category key to localized category name. It accumulates across UpdateCategoryList
            /// calls and is emptied only by ClearCategories.
            /// </summary>
            private Dictionary<string,string> _categoriesList;

            private bool _lockedDataSource;

            /// <summary>
            /// Returns the localized device-name header, which is the name of the first SingleRow
            /// column. The help handler compares the current column against it.
            /// </summary>
            public string DeviceParameterColHeader
            {
                get { return _deviceNameColHeaderLocalized; }
            }
            public string DeviceIdParameterColHeader
            {
                get { return _dataTableDeviceIdCol; }
            }

            public Dictionary<string,string> Categories
            {
                get { return _categoriesList; }
            }

            /// <summary>
            /// Setting true calls DataTable.BeginLoadData, which suspends notifications, index
            /// upkeep and constraints while rows are added. Setting false calls EndLoadData.
            /// UpdateData wraps its whole fill in this pair.
            /// </summary>
            public bool LockDataSource
            {
                get { return _lockedDataSource; }
                set
                {
                    _lockedDataSource = value;
                    if (_lockedDataSource)
                    {
                        _dataTable.BeginLoadData();
                    }
                    else
                    {
                        _dataTable.EndLoadData();
                    }
                }
            }

            /// <summary>
            /// These localized strings serve as both DataTable column names and dictionary keys, so
            /// the same resource text must be used when rows are written.
            /// </summary>
            private string _deviceNameColHeaderLocalized = Siemens.Automation.PMC.Properties.Resources.PconfBasePresenterColumnHeaderDevice;
            private string _deviceParameterColHeaderLocalized = Siemens.Automation.PMC.Properties.Resources.PconfDeviceInfoPresenterDeviceParameterColHeader;
            private string _valueColHeaderLocalized = Siemens.Automation.PMC.Properties.Resources.PconfDeviceInfoPresenterValueColHeader;

            /// <summary>
            /// The table, column metadata, category list and visibility dictionary all start empty.
            /// Column building then fills them in order.
            /// </summary>
            public DevicePropertiesManager(PconfBaseGridEXView gridExView, PconfBaseGridExPresenter.PropertiesStyle propertiesStyle)
            {
                _dictColumns = new Dictionary<string, ColumnInfo>();
                _dataTable = new DataTable("ProjectData");
                _categoriesList = new Dictionary<string,string>();
                _dictColumnVisibility = new PconfBaseGridExPresenter.ColumnVisibilityDictionary();
                _gridExView = gridExView;
                _propertiesStyle = propertiesStyle;
            }

            /// <summary>
            /// Matches against localized names (the values), not category keys, because it is given
            /// the view's current localized selection.
            /// </summary>
            public bool ContainsCategory(string category)
            {
                return _categoriesList.ContainsValue(category);
            }

            /// <summary>
            /// Visibility is stored per driver name, category key and column name. A combination
            /// that no column build has recorded yet is ignored by the indexer setter.
            /// </summary>
            public void SetColumnVisibility(string device, string category, string columnName, bool visible)
            {
                _dictColumnVisibility[device, category, columnName] = visible;
            }

            /// <summary>
            /// Runs once per table build in SingleRow style. It adds the device-name column, which
            /// cannot be removed and is kept out of the field chooser, then the int DeviceId
            /// column, which is created hidden so rows can carry their device ID.
            /// </summary>
            private void AddDefaultDeviceParametersSingleRow()
            {
                //First column shows the device names
                ColumnInfo colInfo = new ColumnInfo(ColumnEditType.NoEdit, true);
                colInfo.Caption = _deviceNameColHeaderLocalized;
                colInfo.ShowInFieldChooser = false;
                colInfo.AllowRemove = false;
                AddColumnInfo(_deviceNameColHeaderLocalized, colInfo);
                _dataTable.Columns.Add(_deviceNameColHeaderLocalized, typeof(string));

                //Second column storage the device IDs
                colInfo = new ColumnInfo(ColumnEditType.NoEdit, false);
                colInfo.ShowInFieldChooser = false;
                AddColumnInfo(_dataTableDeviceIdCol, colInfo);
                _dataTable.Columns.Add(_dataTableDeviceIdCol, typeof(int));
            }

            /// <summary>
            /// Adds one column per active parameter of one device. The visibility flag comes from
            /// the stored choice for that driver/category/parameter, or on first sight from
            /// IsImportant, which is then stored; inactive parameters are also recorded this way.
            /// The editor is picked by a first-match chain, each test guarded by colInfo == null:
            /// list or localized strings give a combo, then password, bool checkbox, DateTime text,
            /// IP mask, MAC mask, enum combo, and plain text box as fallback.
            /// </summary>
            private void AddDeviceParametersSingleRow(IEnumerator<IDeviceParameter> deviceParameters, DeviceParameterProviderInfo parameterProviderInfo, string curCategory)
            {
                ColumnInfo colInfo = null;
                // Flag handed to each ColumnInfo below. Once a combination is stored, the stored
                // value wins over IsImportant on later rebuilds.
                bool _showInSelChooser = false;
                string logColumns = "PconfBaseGridExPresenter::AddDeviceParametersSingleRow: ";

                while (deviceParameters.MoveNext())
                {
                    IDeviceParameter curParameter = deviceParameters.Current;

                    if (_dictColumnVisibility.ContainsKey(parameterProviderInfo.DeviceDriverName, curCategory, curParameter.Name))
                    {
                        _showInSelChooser = _dictColumnVisibility[parameterProviderInfo.DeviceDriverName, curCategory, curParameter.Name];
                    }
                    else
                    {
                        _showInSelChooser = curParameter.IsImportant;
                        _dictColumnVisibility.Add(parameterProviderInfo.DeviceDriverName, curCategory, curParameter.Name, _showInSelChooser);
                    }


                    // Inactive parameters get no column. AddDeviceParametersData applies the same
                    // test, so no row value is written to a missing column.
                    if (curParameter.StateProvider.State != ParameterState.Inactive)
                    {
                        // Reset so the chain below starts fresh for each parameter; without it the
                        // previous parameter's ColumnInfo would block every branch.
                        colInfo = null;
                        #region Speciel

                        if (colInfo == null && curParameter.FormatProvider != null && (curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.ListIndexed || curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.LocalizedStrings))
                        {
                            colInfo = new ColumnInfo(ColumnEditType.Combo, curParameter.FormatProvider.LocalizedStrings, _showInSelChooser);
                        }

                        if (colInfo == null && curParameter.FormatProvider != null && curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.Password)
                        {
                            colInfo = new ColumnInfo(ColumnEditType.TextBox, _showInSelChooser);
                            colInfo.IsPassword = true;
                            colInfo.MaxColumnsSize = 4;
                        }

                        if (colInfo == null && curParameter.PropertyType == typeof(bool))
                        {
                            colInfo = new ColumnInfo(ColumnEditType.CheckBox, _showInSelChooser);
                        }

                        if (colInfo == null && curParameter.PropertyType == typeof(DateTime))
                        {
                            colInfo = new ColumnInfo(ColumnEditType.TextBox, _showInSelChooser);
                        }

                        if (colInfo == null && curParameter.PropertyType == typeof(IPAddress))
                        {
                            colInfo = new ColumnInfo(ColumnEditType.TextBox, _showInSelChooser);
                            // Four dot-separated groups of three mask positions; the stored value
                            // is a string column, not an IPAddress.
                            colInfo.InputMask = "###\\.###\\.###\\.###";
                        }

                        if (colInfo == null && curParameter.PropertyType == typeof(PhysicalAddress))
                        {
                            colInfo = new ColumnInfo(ColumnEditType.TextBox, _showInSelChooser);
                            // Six dash-separated pairs of mask positions, matching the string
                            // column used for PhysicalAddress values.
                            colInfo.InputMask = "AA\\-AA\\-AA\\-AA\\-AA\\-AA";
                        }
                        #endregion
                        if (colInfo == null && curParameter.PropertyType.IsEnum)
                        {
                            // The combo is built from the enum type, while the data column below
                            // holds the enum's underlying integer type.
                            colInfo = new ColumnInfo(ColumnEditType.Combo, curParameter.PropertyType, _showInSelChooser);
                        }

                        if (colInfo == null)
                        {
                            colInfo = new ColumnInfo(ColumnEditType.TextBox, _showInSelChooser);
                        }

                        // Prefixes the group, so group "Network" and name "Address" give the
                        // caption "Network.Address". Without a group the caption is just the
                        // localized name.
                        if (curParameter.LocalizedGroup != null && curParameter.LocalizedGroup != string.Empty)
                        {
                            colInfo.Caption = curParameter.LocalizedGroup + '.';
                        }

                        colInfo.Caption = colInfo.Caption + curParameter.LocalizedName;


                        // Keyed by the parameter's Name, not its caption, so metadata, data column
                        // and row values all line up on the same string. A later device with the
                        // same Name can only turn visibility on.
                        AddColumnInfo(curParameter.Name, colInfo);

                        #region Change DataTable col type
                        // Starts from the parameter's own type. The overrides below decide what
                        // the DataTable stores, and each written value must be assignable to it or
                        // the DataRow setter throws.
                        Type colType = curParameter.PropertyType;

                        #region speciell
                        // IP and MAC addresses, passwords and dates are stored as text, matching
                        // their text box editors and the ToShortDateString value written for
                        // dates.
                        if (curParameter.PropertyType == typeof(PhysicalAddress) || curParameter.PropertyType == typeof(IPAddress) ||
                            (curParameter.FormatProvider != null && curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.Password ||
                            curParameter.PropertyType == typeof(DateTime)))
                        {
                            colType = typeof(string);
                        }
                        #endregion

                        if (curParameter.PropertyType.IsEnum)
                        {
                            // An enum is stored as its underlying integer type, e.g. Int32 for a
                            // default enum.
                            colType = Enum.GetUnderlyingType(curParameter.PropertyType);
                        }

                        // A LocalizedStrings value goes in as the text LoadValue gives for it.
                        if (curParameter.FormatProvider != null && curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.LocalizedStrings)
                        {
                            colType = typeof(string);
                        }

                        // Only the first device to bring a parameter name creates the column and
                        // fixes its type. Later devices with the same name reuse it.
                        if (!_dataTable.Columns.Contains(curParameter.Name))
                        {
                            _dataTable.Columns.Add((curParameter.Name), colType);
                        }
                        #endregion
                    }
                }

                // Logs every column caption after the device's columns are added, e.g.
                // "...SingleRow: ,Device,DeviceId,Param1".
                foreach (DataColumn col in _dataTable.Columns)
                {
                    logColumns = String.Format("{0},{1}", logColumns, col.Caption);
                }
                logger.Info(logColumns);
            }

            /// <summary>
            /// This method adds a data row to the datatable.
            /// The row contains the visible device parameters values.
            /// </summary>
            /// <param name="deviceParameters">visible device parameters</param>
            /// <param name="parameterProviderInfo">device parameter provider information</param>
           public void AddDeviceParametersData(IEnumerator<IDeviceParameter> deviceParameters, PconfBaseGridExPresenter.DeviceParameterProviderInfo parameterProviderInfo)
            {
                // The enumerator is read from its current position, with no Reset, so callers pass
                // one that has not been consumed. Only one of the two style branches below runs.
                if (_propertiesStyle == PconfBaseGridExPresenter.PropertiesStyle.SingleRow)
                {
                    DataRow tempRow = _dataTable.NewRow();
                    // Child devices (ChildId not 0) get leading spaces so they appear indented
                    // under their parent in the device column.
                    tempRow[_deviceNameColHeaderLocalized] = (parameterProviderInfo.ChildId != 0 ? "       " + parameterProviderInfo.DeviceName : parameterProviderInfo.DeviceName);
                    tempRow[DeviceIdParameterColHeader] = parameterProviderInfo.DeviceID;

                    while (deviceParameters.MoveNext())
                    {
                        IDeviceParameter curParameter = deviceParameters.Current;
                        if (curParameter.StateProvider.State != ParameterState.Inactive)
                        {
                            // A list-indexed value is stored raw rather than through LoadValue,
                            // and its column keeps the parameter's own type.
                            if (curParameter.FormatProvider != null && curParameter.FormatProvider.ParameterFormatType == ParameterFormatType.ListIndexed)
                            {
                                tempRow[curParameter.Name] = curParameter.Value;
                            }
                            else if (curParameter.PropertyType == typeof(DateTime))
                            {
                                // Dates are written as culture-dependent short date text, which
                                // fits the string column chosen for DateTime.
                                tempRow[curParameter.Name] = ((DateTime)DeviceParameter.LoadValue(curParameter)).ToShortDateString();
                            }
                            else
                            {
                                // All other values go through LoadValue; enum values must fit the
                                // underlying-type column and LocalizedStrings values the string
                                // column.
                                object paramValue = DeviceParameter.LoadValue(curParameter);
                                tempRow[curParameter.Name] = paramValue;

                            }
                        }
                    }

                    // The row is added only after every active parameter is set; cells for
                    // parameters this device lacks stay DBNull.
                    _dataTable.Rows.Add(tempRow);
                }
                if (_propertiesStyle == PconfBaseGridExPresenter.PropertiesStyle.List)
                {
                    // List style: each active parameter becomes its own row of [localized name,
                    // value], in enumeration order, matching the two fixed columns from
                    // AddDeviceParametersList.
                    List<object> rowValues = new List<object>();
                    while (deviceParameters.MoveNext())
                    {
                        IDeviceParameter curParameter = deviceParameters.Current;
                        if (curParameter.StateProvider.State != ParameterState.Inactive)
                        {
                            //Make the new row.
                            object paramValue = DeviceParameter.LoadValue(curParameter);
                            rowValues.Add(curParameter.LocalizedName);
                            rowValues.Add(paramValue);
                            _dataTable.Rows.Add(rowValues.ToArray());
                            // The buffer is reused for the next row, so it is emptied after each
                            // one has been added.
                            rowValues.Clear();
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the two fixed List-style columns, parameter name and value, both non-editable
            /// strings. It is called only while the table is empty, so the two columns are never
            /// added twice.
            /// </summary>
            private void AddDeviceParametersList(IEnumerator<IDeviceParameter> deviceParameters)
            {
                ColumnInfo colInfo = null;
                string logColumns = "PconfBaseGridExPresenter::AddDeviceParametersList: ";

                //First column shows the parameter names
                colInfo = new ColumnInfo(ColumnEditType.NoEdit, true);
                colInfo.Caption = _deviceParameterColHeaderLocalized;
                AddColumnInfo(_deviceParameterColHeaderLocalized, colInfo);
                _dataTable.Columns.Add(_deviceParameterColHeaderLocalized, typeof(string));

                //Second column shows the parameter values
                colInfo = new ColumnInfo(ColumnEditType.NoEdit, true);
                colInfo.Caption = _valueColHeaderLocalized;
                AddColumnInfo(_valueColHeaderLocalized, colInfo);
                _dataTable.Columns.Add(_valueColHeaderLocalized, typeof(string));


                foreach (DataColumn col in _dataTable.Columns)
                {
                    logColumns = String.Format("{0},{1}", logColumns, col.Caption);
                }
                logger.Info(logColumns);
            }

            /// <summary>
            /// A null enumerator, which GetParametersBySelectedCategory returns for a missing
            /// provider, adds nothing. The enumerator is rewound before use. In SingleRow style the
            /// fixed leading columns are added only on the first call after ClearData, and then
            /// each device adds its own columns. In List style only the first call builds anything.
            /// </summary>
            public void AddDeviceParametersColumns(IEnumerator<IDeviceParameter> deviceParameters,PconfBaseGridExPresenter.DeviceParameterProviderInfo parameterProviderInfo, string category)
            {
                logger.Info("PconfBaseGridExPresenter::AddDeviceParametersColumns");
                if (deviceParameters != null)
                {
                    deviceParameters.Reset();
                    if (_propertiesStyle == PconfBaseGridExPresenter.PropertiesStyle.SingleRow)
                    {
                        if (IsEmpty())
                        {
                            AddDefaultDeviceParametersSingleRow();
                        }
                        AddDeviceParametersSingleRow(deviceParameters, parameterProviderInfo, category);
                    }

                    if (_propertiesStyle == PconfBaseGridExPresenter.PropertiesStyle.List && IsEmpty())
                    {
                        AddDeviceParametersList(deviceParameters);
                    }
                }
            }

            /// <summary>
            /// The first registration of a name wins. Later ones can only switch visibility on, so
            /// if device A hides a column and device B shows it, the column is visible.
            /// </summary>
            private void AddColumnInfo(string columnName, ColumnInfo columnInfo)
            {
                if (!_dictColumns.ContainsKey(columnName))
                {
                    _dictColumns.Add(columnName, columnInfo);
                }
                else
                {
                    if (columnInfo.Visible == true)
                    {
                        _dictColumns[columnName].Visible = columnInfo.Visible;
                    }
                }
            }
            /// <summary>
            /// The first localized name seen for a key wins; later providers with the same key add
            /// nothing.
            /// </summary>
            public void AddCategories(IDictionary<string, string> categories)
            {
                IEnumerator<KeyValuePair<string,string>> enumerator = categories.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    if (!_categoriesList.ContainsKey(enumerator.Current.Key))
                    {
                        _categoriesList.Add(enumerator.Current.Key,enumerator.Current.Value);
                    }
                }
            }

            /// <summary>
            /// Hands both the table and the column metadata to the view. The presenter's Bind then
            /// reapplies column positions.
            /// </summary>
            public void Bind()
            {
                _gridExView.BindData(_dataTable, _dictColumns);
            }

            /// <summary>
            /// Drops column metadata and the whole table structure, which makes IsEmpty true again.
            /// Categories and stored visibility are kept.
            /// </summary>
            public void ClearData()
            {
                _dictColumns.Clear();
                _dataTable.Clear();
                _dataTable.Rows.Clear();
                _dataTable.Columns.Clear();
            }

            public void ClearCategories()
            {
                _categoriesList.Clear();
            }
            /// <summary>
            /// Reports on the column metadata, so it turns false as soon as the first AddColumnInfo
            /// runs.
            /// </summary>
            private bool IsEmpty()
            {
                if (_dictColumns.Count != 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The view is reached through the manager, so it is available only after dpm is created in
        /// the constructor.
        /// </summary>
        internal PconfBaseGridEXView View
        {
            get
            {
                return this.dpm._gridExView;
            }
        }

        #region member values
        /// <summary>
        /// Fixed key for the "all categories" entry, always added to the category list ahead of the
        /// device categories.
        /// </summary>
        private const string _allCategories = "allCategories";


        private string _allCategoriesLocalized = Siemens.Automation.PMC.Properties.Resources.PconfBaseGridExPresenterAllCategories;
        /// <summary>
        /// Set true by UpdateCategoryList and cleared by the first category change from the view.
        /// </summary>
        private bool categoryUpdateFromSystem = true;
        /// <summary>
        /// Lives for the presenter's lifetime. Neither ClearGridExView nor ClearData empties it, so
        /// column order survives device reselection.
        /// </summary>
        private ColumnPositionDict columnPositionCollection = new ColumnPositionDict();
        #endregion

        #region member objects

        private DevicePropertiesManager dpm;
        #endregion

        #region Public members

        public string DeviceParameterColHeader
        {
            get { return dpm.DeviceParameterColHeader; }
        }

        /// <summary>
        /// Keyed by device ID. The help handler looks up IDs returned by GetCurrentDeviceID here,
        /// so row IDs must match these keys.
        /// </summary>
        private Dictionary<int, DeviceParameterProviderInfo> _deviceParameterProviderInfoDict;
        public Dictionary<int, DeviceParameterProviderInfo> DeviceParameterProviderInfoDict
        {
            get
            {
                return _deviceParameterProviderInfoDict;
            }
        }
        #endregion
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="gridExView">grid ex view</param>
        /// <param name="propertiesStyle">presenter style</param>
        public PconfBaseGridExPresenter(PconfBaseGridEXView gridExView, PropertiesStyle propertiesStyle)
        {
            // The manager is created before the event hookups because View resolves through it.
            logger.Info("PconfBaseGridExPresenter::PconfBaseGridExPresenter");
            this.dpm = new DevicePropertiesManager(gridExView, propertiesStyle);
            this._deviceParameterProviderInfoDict = new Dictionary<int, DeviceParameterProviderInfo>();
            View.CategoryChangedEvent += new CategoryChangedHandler(view_CategoryChangedEvent);
            View.HelpRequested += new HelpEventHandler(View_HelpRequested);
            View.ColumnVisibleChanged += new ColumnVisibleChangedHandler(View_ColumnVisibleChange);
            View.ColumnMoved += View_ColumnMoved;
        }

        /// <summary>
        /// This method return the device ID of the current (focuesd) row.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentDeviceID()
        {
            // A missing current item, or one that is not a DataRow, gives -1.
            DataRow row = View.CurrentItem as DataRow;
            int i = GetDeviceIdFromRow(row);

            return i;
        }

        /// <summary>
        /// This method return the device ID form the specified row.
        /// The row in this case is a gridEXRow.
        /// </summary>
        /// <param name="gridexRow"></param>
        /// <returns></returns>
        public int GetDeviceID(GridEXRow gridexRow)
        {
            // Converts the grid row to its underlying DataRow first. Group or header rows with no
            // record give -1 from GetDeviceIdFromRow.
            DataRow row = View.GridEXRowToRecordRow(gridexRow);
            int i = GetDeviceIdFromRow(row);

            return i;
        }

        /// <summary>
        /// This mehod returns the all selected device ids.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetSelectedDeviceIDs()
        {
            // Rows without a device ID, such as List-style rows, which have no DeviceId column,
            // are skipped, so the list can be shorter than the selection.
            List<int> idList = new List<int>();
            IList<DataRow> drl = View.SelectedDataRow;

            int devId;
            foreach (DataRow row in drl)
            {
                devId = GetDeviceIdFromRow(row);
                if (devId != -1)
                {
                    idList.Add(devId);
                }
            }

            return idList;
        }

        /// <summary>
        /// With this method the gridEX can handle the change configuration event.
        /// </summary>
        /// <param name="subscribe"></param>
        public void SubscribeConfChangeEvent(bool subscribe)
        {
            // Each true call adds another handler to every provider, so calls must be paired.
            // Removal works with a new delegate because delegates compare equal by target and
            // method. Unsubscribe before ClearGridExView, since the infos holding the providers
            // are dropped there.
            if (_deviceParameterProviderInfoDict.Count > 0)
            {
                foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
                {
                    if (subscribe)
                    {
                        devParamPrInfo.DeviceParameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(DeviceParameterProvider_ConfigurationChanged);
                    }
                    else
                    {
                        devParamPrInfo.DeviceParameterProvider.ConfigurationChanged -= new EventHandler<ParameterProviderChangedEventArgs>(DeviceParameterProvider_ConfigurationChanged);
                    }
                }
            }
        }

        /// <summary>
        /// adds the device parameters for a category to the ex view 
        /// </summary>
        /// <param name="deviceParameters">enumaration of parameters</param>        
        /// <param name="deviceParameterProviderInfoItem">device parameter provider info for this parameters</param>
        /// <param name="category">category for this device</param>
        public void AddDeviceParametersColumns(IEnumerator<IDeviceParameter> deviceParameters, DeviceParameterProviderInfo deviceParameterProviderInfoItem, string category)
        {
            // Pure forward. Derived presenters can call it for one device outside the
            // UpdatePropertyList loop.
            dpm.AddDeviceParametersColumns(deviceParameters, deviceParameterProviderInfoItem, category);
        }

        /// <summary>
        /// adds the values of the device parameters to the gird ex view
        /// </summary>
        /// <param name="deviceParameters">enumeration of parameters</param>
        /// <param name="deviceParameterProviderInfoItem">device parameter provider info for this parameters</param>
        public void AddDeviceParametersData(IEnumerator<IDeviceParameter> deviceParameters, DeviceParameterProviderInfo deviceParameterProviderInfoItem)
        {
            dpm.AddDeviceParametersData(deviceParameters, deviceParameterProviderInfoItem);
        }

        /// <summary>
        /// Removes all content from ex view
        /// </summary>
        public void ClearGridExView()
        {
            // Clears the device infos, the table structure and the categories. Stored visibility
            // and column positions stay, and the view keeps its old binding until the next Bind.
            logger.Info("PconfBaseGridExPresenter::ClearGridExView");

            _deviceParameterProviderInfoDict.Clear();
            dpm.ClearData();
            dpm.ClearCategories();
        }



        /// <summary>
        /// Refresh the categoriy list in presenter from the devices and set to GridExView
        /// </summary>
        public void UpdateCategoryList()
        {
            logger.Info("PconfBaseGridExPresenter::UpdateCategoryList");
            // The all-categories entry is always added first, so the count check below is always
            // true and the combo box is always shown.
            bool showCatComboBox = false;

            // Reset all categories
            categoryUpdateFromSystem = true;
            // The all-categories entry is added first so it leads the merged list, since
            // AddCategories keeps the first name per key.
            Dictionary<string, string> allCategories = new Dictionary<string, string>();
            allCategories.Add(_allCategories, this._allCategoriesLocalized);

            dpm.AddCategories(allCategories);

            // Retrieve all categories from devices
            foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
            {
                IDictionary<string, string> categories = devParamPrInfo.DeviceParameterProvider.GetCategories();
                dpm.AddCategories(categories);
            }
            string selectedCategory;
            // Update the View, if there are categories available
            if (dpm.Categories.Count > 0)
            {
                // The current selection is read before the view's list is replaced and written
                // back only if that localized name still exists.
                selectedCategory = View.CurLocalizedCategory;

                View.Categories = dpm.Categories;

                if (dpm.ContainsCategory(selectedCategory))
                {
                    View.CurLocalizedCategory = selectedCategory;
                }

                showCatComboBox = true;
            }

            View.SetCategoriesVisibility(showCatComboBox);
        }

        /// <summary>
        /// Update the gridEx datatable.
        /// Here the datatable columns set from the selected device parameters.
        /// </summary>
        public virtual void UpdatePropertyList()
        {
            logger.Info("PconfBaseGridExPresenter::UpdatePropertyList");
            IEnumerator<IDeviceParameter> paramEnum = null;

            // Converts the selected localized name to its key; this key, not the localized name,
            // goes into the visibility dictionary.
            string key = ConvertLocalizedCategoryToKey(dpm.Categories, View.CurLocalizedCategory);

            foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
            {
                // Store device name in case of more than one device selected, for adding column before data
                if (devParamPrInfo != null && devParamPrInfo.DeviceParameterProvider != null)
                {
                    IDeviceParameter param = null;
                    // Refreshes the display name from the provider's Name parameter before columns
                    // are built, so rows written afterwards carry the current name.
                    devParamPrInfo.DeviceParameterProvider.TryGetParameter(EntityPropertyEnum.Name.ToString(), out param);
                    if (param != null)
                    {
                        devParamPrInfo.DeviceName = param.ValueString;
                    }
                }

                // A null provider yields a null enumerator, which AddDeviceParametersColumns
                // ignores.
                paramEnum = GetParametersBySelectedCategory(devParamPrInfo.DeviceParameterProvider);

                AddDeviceParametersColumns(paramEnum, devParamPrInfo, key);
            }
        }

        /// <summary>
        /// Update the gridex datarows.
        /// </summary>
        public virtual void UpdateData()
        {
            logger.Info("PconfBaseGridExPresenter::UpdateData begin");
            // Brackets the row fill with BeginLoadData/EndLoadData so the table is not notified
            // once per added row.
            dpm.LockDataSource = true;

            IEnumerator<IDeviceParameter> paramEnum = null;
            foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
            {
                paramEnum = GetParametersBySelectedCategory(devParamPrInfo.DeviceParameterProvider);
                this.AddDeviceParametersData(paramEnum, devParamPrInfo);
            }

            dpm.LockDataSource = false;
            logger.Info("PconfBaseGridExPresenter::UpdateData end");
        }

        /// <summary>
        /// This method updates grid data from any thread.
        /// </summary>
        public virtual void UpdateDataGrid()
        {
            // Off the UI thread the rebuild is queued with BeginInvoke and this call returns
            // before it has run; on the UI thread it runs at once.
            if (View.InvokeRequired)
            {
                View.BeginInvoke(new UpdateDataGridDelegate(this.UpdateDataGridImpl));
            }
            else
            {
                this.UpdateDataGridImpl();
            }
        }

        /// <summary>
        /// This method will update the grid data, and must call from UI thread.
        /// </summary>
        private void UpdateDataGridImpl()
        {
            // Detached during the rebuild so column visibility changes made while the table is
            // rebuilt and bound are not stored as choices.
            View.ColumnVisibleChanged -= new ColumnVisibleChangedHandler(View_ColumnVisibleChange);

            // Selected row positions are saved before the table is cleared and restored after
            // Bind. They are positions, not device IDs.
            IList<int> temp = View.SelectedItemsPos;

            // Order matters: clearing resets IsEmpty so the fixed columns are rebuilt, the columns
            // must exist before rows are written, and binding comes last.
            dpm.ClearData();
            UpdatePropertyList();
            UpdateData();
            Bind();

            View.SelectedItemsPos = temp;

            View.ColumnVisibleChanged += new ColumnVisibleChangedHandler(View_ColumnVisibleChange);
        }

        /// <summary>
        /// Should called after an UpdateData
        /// Binds the data from presenter to gridex view
        /// </summary>
        protected void Bind()
        {
            dpm.Bind();
            // Positions are set after binding because the view's RootTable columns exist only once
            // the data is bound.
            SetColumnsPosition();
        }

        /// <summary>
        /// This method return an enumerartor over the parameters by the selected category.
        /// </summary>
        /// <param name="parameterProvider"></param>
        /// <returns></returns>
        private IEnumerator<IDeviceParameter> GetParametersBySelectedCategory(IDeviceParameterProvider parameterProvider)
        {
            IEnumerator<IDeviceParameter> paramEnum = null;

            if (parameterProvider != null)
            {
                // The all-categories selection returns every parameter. Otherwise the localized
                // name is converted to a key through this provider's own category list.
                if (View.CurLocalizedCategory.Equals(this._allCategoriesLocalized))
                {
                    paramEnum = parameterProvider.GetParameters();
                }
                else
                {
                    string key = this.ConvertLocalizedCategoryToKey(parameterProvider.GetCategories(),View.CurLocalizedCategory);
                    paramEnum = parameterProvider.GetParametersByCategory(key);
                }
            }
            return paramEnum;
        }

        /// <summary>
        /// This method returns the device id from the specified data row.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private int GetDeviceIdFromRow(DataRow row)
        {
            // A null row or a row without a DeviceId column yields -1, the sentinel every caller
            // checks for "no device"; otherwise the DeviceId column must carry an int or the cast throws.
            return (row != null && row.Table.Columns.Contains(this.dpm.DeviceIdParameterColHeader)) ? (int)row[this.dpm.DeviceIdParameterColHeader] : -1;
        }

        /// <summary>
        /// This method save the position of the columns in the columnpositionscollection.
        /// The columns positions are depend from the selected device and category.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="category"></param>
        /// <param name="columnName"></param>
        /// <param name="visible"></param>
        /// <param name="position"></param>
        private void StoreColumnPosition(string device, string category, string columnName, bool visible, int position)
        {
            // A visible column is recorded only if it is not already stored, so an existing
            // position is not overwritten here. A hidden one is removed. For example, hiding
            // "Mask" deletes its stored position, and showing it again stores the position it has
            // then.
            if (visible)
            {
                if (!columnPositionCollection.ContainsKey(device, category, columnName))
                {
                    columnPositionCollection.Add(device, category, columnName, position);
                }
            }
            else
            {
                if (columnPositionCollection.ContainsKey(device, category, columnName))
                {
                    columnPositionCollection.Remove(device, category, columnName);
                }
            }
        }

        /// <summary>
        /// This methd set the col posotions during the selected device and category.
        /// </summary>
        private void SetColumnsPosition()
        {
            // Merges the stored positions of all current devices for the current category; when
            // several drivers store the same column, the first device processed wins. A position
            // is applied only if the column exists, is visible and the position is less than the
            // column count. With stored {"Ip":2,"Mask":5} and four columns, Ip moves to 2 and Mask
            // is skipped.
            if (columnPositionCollection.Count != 0)
            {
                // Created sorted by value, i.e. by stored position, like the per-device
                // collections.
                SortedCollection currentDevicesCategoriesColumnsPositions = new SortedCollection(SortedCollection.SortTypeEnum.ByValue);
                SortedCollection devPropPositions;

                string currentCategory = ConvertLocalizedCategoryToKey(dpm.Categories, View.CurLocalizedCategory);

                foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
                {
                    devPropPositions = columnPositionCollection.GetDevicePropertiesPositions(devParamPrInfo.DeviceDriverName, currentCategory);

                    if (devPropPositions != null)
                    {
                        foreach (KeyValuePair<object, object> proposPosition in devPropPositions.ToDictionary)
                        {
                            if (!currentDevicesCategoriesColumnsPositions.ContainsKey(proposPosition.Key))
                            {
                                currentDevicesCategoriesColumnsPositions.Add(proposPosition.Key, proposPosition.Value);
                            }
                        }
                    }
                }

                //Set the columns positions:

                foreach (KeyValuePair<object, object> temp in currentDevicesCategoriesColumnsPositions.ToDictionary)
                {
                    if (View.RootTable.Columns.Contains((string)temp.Key) &&
                        View.RootTable.Columns[(string)temp.Key].Visible &&
                        View.RootTable.Columns.Count > (int)temp.Value)
                    {
                        View.RootTable.Columns[(string)temp.Key].Position = (int)temp.Value;
                    }
                }
            }
        }

        /// <summary>
        /// This method handles the config change event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceParameterProvider_ConfigurationChanged(object sender, ParameterProviderChangedEventArgs e)
        {
            logger.Info("PconfBaseGridExPresenter::DeviceParameterProvider_ConfigurationChanged");

            // The scroll position is saved before the refresh and written back afterwards. Off the
            // UI thread it is written before the queued rebuild runs.
            int horizontalPos = View.HorizonralScrollPos;

            UpdateDataGrid();
            View.HorizonralScrollPos = horizontalPos;
        }

        private void view_CategoryChangedEvent(object sender, string category)
        {
            // The first category change after UpdateCategoryList clears the flag; every change
            // triggers a full rebuild.
            if (categoryUpdateFromSystem)
            {
                categoryUpdateFromSystem = false;
            }
            UpdateDataGrid();
        }

        #region ForHelp

        protected virtual void View_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // A specific category shows help for its key. Under all categories the current
            // column's parameter category is used, because column names are parameter Names. The
            // device column, or no column, shows general help.
            if (View.CurLocalizedCategory != this._allCategoriesLocalized)
            {
                ShowHelp(this.ConvertLocalizedCategoryToKey(View.Categories,View.CurLocalizedCategory));
            }
            else
            {
                string currCol = View.CurrentColumn;
                if (!string.IsNullOrEmpty(currCol) && !currCol.Equals(DeviceParameterColHeader))
                {
                    int currDevID = GetCurrentDeviceID();
                    if (currDevID != -1)
                    {
                        // Assumes the row's device ID is a key of the dictionary; the indexer
                        // throws KeyNotFoundException otherwise.
                        IDeviceParameterProvider devParamProv = DeviceParameterProviderInfoDict[currDevID].DeviceParameterProvider;
                        IDeviceParameter param = devParamProv.GetParameter(currCol);
                        ShowHelp(param.Category);
                    }
                }
                else
                {
                    ShowHelp();
                }
            }
        }

        /// <summary>
        /// Stores the visibility of the changed column for all selected devices in the current category
        /// </summary>
        private void View_ColumnVisibleChange(object sender, ColumnActionEventArgs e)
        {
            // The change applies to every selected device's driver, so devices sharing a driver
            // see the same visibility next time. Combinations not yet recorded are ignored by
            // SetColumnVisibility.
            string currentCategory = this.ConvertLocalizedCategoryToKey(this.dpm.Categories,View.CurLocalizedCategory);

            foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
            {
                dpm.SetColumnVisibility(devParamPrInfo.DeviceDriverName, currentCategory, e.Column.DataMember, e.Column.Visible);
            }
        }

        private void View_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            // Stores the moved column if unknown, then rereads the current grid position of every
            // stored column for that device and category. This matters because moving one column
            // shifts the others: moving "Ip" from 4 to 1 also pushes the columns at 1–3 one place
            // right.
            string currentCategory = ConvertLocalizedCategoryToKey(this.dpm.Categories, View.CurLocalizedCategory);

            SortedCollection currDevCatPos;

            foreach (DeviceParameterProviderInfo devParamPrInfo in _deviceParameterProviderInfoDict.Values)
            {
                if (!columnPositionCollection.ContainsKey(devParamPrInfo.DeviceDriverName, currentCategory, e.Column.DataMember))
                {
                    StoreColumnPosition(devParamPrInfo.DeviceDriverName, currentCategory, e.Column.DataMember, e.Column.Visible, e.Column.Position);
                }

                currDevCatPos = columnPositionCollection.GetDevicePropertiesPositions(devParamPrInfo.DeviceDriverName, currentCategory);

                if (currDevCatPos != null)
                {
                    foreach (KeyValuePair<object, object> proProsPosPair in currDevCatPos.ToDictionary)
                    {
                        if (View.RootTable.Columns.Contains((string)proProsPosPair.Key))
                        {
                            columnPositionCollection[devParamPrInfo.DeviceDriverName, currentCategory, (string)proProsPosPair.Key] = View.RootTable.Columns[(string)proProsPosPair.Key].Position;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
