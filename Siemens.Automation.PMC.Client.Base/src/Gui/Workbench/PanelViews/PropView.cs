/*
 * Shows configurable elements in a Windows Forms PropertyGrid by turning each one into a
 * PropertyTable of localized rows, with a toolbar that switches between categorized and
 * alphabetical sorting. Setting DisplayedObjects releases the previous tables, builds one table
 * per element through IterateAllProperties, which recurses into nested tables through
 * IterateAllSubProperties and expands user, group and measuring-point slot properties into rows.
 * The grid then receives these tables, and the current read-only state is applied again.
 * displayedObjectTable maps element IDs to their tables so that cElement_PropertyChanged can
 * rewrite a cell when the element raises PropertyChanged. EnableOwnStyles switches between a
 * themed palette and system colors.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Threading;
using PropertyChangedEventArgs = Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs;
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Docked panel view built on BaseViewControl that owns the grid, two Janus command managers
    /// and the bookkeeping of which elements it listens to.
    /// </summary>
    public class PropView : BaseViewControl
    {
        #region Felder
        /// <summary>
        /// Raw objects last passed to DisplayedObjects: elements, or TreeNodes that wrap them.
        /// </summary>
        private object[] elements;
        /// <summary>
        /// PropertyTables built for the current selection, in input order; this array is what the
        /// grid shows and what ReadOnly walks.
        /// </summary>
        private ArrayList elementList;
        /// <summary>
        /// Elements subscribed by createPropertyTable; Dispose uses this list to unsubscribe them.
        /// </summary>
        private List<ConfigurableElement> createdTableEntities = new List<ConfigurableElement>();
        private bool readOnly;
        private bool showThemes;
        /// <summary>
        /// True while more than one object is displayed; IterateAllSubProperties reads it to decide
        /// whether nested elements get a PropertyChanged subscription.
        /// </summary>
        private bool multiSelection;
        private System.ComponentModel.IContainer components;
        private PropertyGrid propertyGrid;
        /// <summary>
        /// Maps an element ID, or ID plus "_InSlots" for slot tables, to the PropertyTable that
        /// displays it; cElement_PropertyChanged looks tables up here.
        /// </summary>
        private Hashtable displayedObjectTable;
        private UICommandManager uiCommandManager;
        private UICommand cmdCategory;
        private UICommand cmdSort;
        internal System.Windows.Forms.ImageList tempImageList;
        private UIRebar LeftRebar1;
        private UIRebar BottomRebar1;
        private UICommandBar uiCommandBar1;
        private UICommandManager mainCommandManager;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UICommand cmdEdit1;
        private UICommand cmdEdit;


        private UICommandBar uiCommandBar2;
        private UICommand cmdCategory1;
        private UICommand cmdSort1;
        private UIRebar TopRebar2;
        private UIRebar uiRebar1;
        private UIRebar uiRebar2;
        /// <summary>
        /// The one top-level element that IterateAllProperties keeps subscribed; each new call
        /// moves the subscription to the next element.
        /// </summary>
        private ConfigurableElement lastRegisteredObject = null;
        #endregion

        #region Initialisierung

        public PropView()
        {
            InitializeComponent();
            // elementList belongs to this view only, so creating a new view leaves the lists of
            // other views untouched.
            elementList = new ArrayList();
            // Passing null arguments takes the e == null branch of the click handler, so the view
            // starts in categorized order with the category button checked instead of the
            // designer's NoSort.
            this.uiCommandManager_CommandClick(null, null);
        }
#endregion

        #region Properties

        /// <summary>
        /// Exposes the inner grid so that callers can adjust it directly.
        /// </summary>
        public PropertyGrid PropertyGrid
        {
            get { return this.propertyGrid; }
        }

        /// <summary>
        /// Gets/sets the object that is displayed. Can be also in readOnly mode.
        /// </summary>
        public object DisplayedObject
        {
            get
            {
                return this.propertyGrid.SelectedObject;
            }

            set
            {
                // Assigning a single object goes straight to the grid without PropertyTable
                // wrapping; elementList and displayedObjectTable keep their previous contents.
                multiSelection = false;
                this.propertyGrid.SelectedObject = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Registers with the workbench style manager only when own styles are on and both the
            // workbench view and its manager exist at load time.
            if (this.EnableOwnStyles && (WorkbenchSingleton.Instance.WorkbenchView != null && WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager != null))
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }

        public bool EnableOwnStyles
        {
            get
            {
                return showThemes;
            }
            set
            {
                this.showThemes = value;

                if (value)
                {
                    // Themed mode: the command bars follow the inherited theme, and the grid gets
                    // the same dark-blue-on-white palette that InitializeComponent sets.
                    uiCommandBar1.UseThemes = Janus.Windows.UI.InheritableBoolean.Default;
                    uiCommandBar2.UseThemes = Janus.Windows.UI.InheritableBoolean.Default;

                    propertyGrid.BackColor = Color.White;
                    propertyGrid.CategoryForeColor = Color.FromArgb(0, 0, 122);
                    propertyGrid.CommandsDisabledLinkColor = SystemColors.ControlDark;
                    propertyGrid.CommandsForeColor = Color.FromArgb(0, 0, 122);
                    propertyGrid.HelpBackColor = Color.FromArgb(219, 226, 233);
                    propertyGrid.HelpForeColor = Color.FromArgb(0, 0, 122);
                    propertyGrid.LineColor = Color.FromArgb(219, 226, 233);
                    propertyGrid.ViewBackColor = Color.White;
                    propertyGrid.ViewForeColor = Color.FromArgb(0, 0, 122);
                }
                else
                {

                    // Unthemed mode turns themes off on both command bars and maps every grid
                    // color to system colors, apart from the fixed gray for disabled command
                    // links.
                    uiCommandBar1.UseThemes = Janus.Windows.UI.InheritableBoolean.False;
                    uiCommandBar2.UseThemes = Janus.Windows.UI.InheritableBoolean.False;
                    propertyGrid.BackColor = SystemColors.Window;
                    propertyGrid.CategoryForeColor = SystemColors.ControlText;
                    propertyGrid.CommandsDisabledLinkColor = Color.FromArgb(150, 151, 155);
                    propertyGrid.CommandsForeColor = SystemColors.ControlText;
                    propertyGrid.HelpBackColor = SystemColors.Control;
                    propertyGrid.HelpForeColor = SystemColors.ControlText;
                    propertyGrid.LineColor = SystemColors.InactiveBorder;
                    propertyGrid.ViewBackColor = SystemColors.Window;
                    propertyGrid.ViewForeColor = SystemColors.WindowText;
                }
            }
        }

        /// <summary>
        /// Hands the host the manager that holds the cmdEdit menu bar, not uiCommandManager with
        /// the sort toolbar.
        /// </summary>
        public override UICommandManager ControlCommandManager
        {
            get
            {
                return this.mainCommandManager;
            }
        }

        /// <summary>
        /// speichert den readonlyStatus der zur Zeit ausgewählten Objekte
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                // Stores the flag first, then rewrites the ReadOnly attribute on every spec of
                // every displayed table and refreshes so the grid rereads the attributes.
                this.readOnly = value;
                foreach (PropertyTable elem in elementList)
                {
                    this.setReadOnly(elem, value);
                }
                this.propertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Walks the specs of a table and recurses into nested PropertyTable values. With readOnly
        /// true, ReadOnlyAttribute.Yes is added once to each spec, whether or not it carries
        /// ExclusiveReadOnlyAttribute. With false, Yes is removed except where
        /// ExclusiveReadOnlyAttribute marks the spec as read-only on its own.
        /// </summary>
        private void setReadOnly(PropertyTable propTable, bool readOnly)
        {
            Type type;
            foreach (PropertySpec spec in propTable.Properties)
            {
                type = System.Type.GetType(spec.TypeName);
                // The type is matched by its short name, so any type named PropertyTable is
                // treated as a nested table.
                if (type.Name.Equals("PropertyTable"))
                {
                    setReadOnly((PropertyTable)propTable[spec.Key], readOnly);
                }
                if (readOnly)
                {
                    if (spec.Attributes.Contains(ExclusiveReadOnlyAttribute.getInstance()))
                    {
                        if(!spec.Attributes.Contains( System.ComponentModel.ReadOnlyAttribute.Yes))
                        spec.Attributes.Add(System.ComponentModel.ReadOnlyAttribute.Yes);

                    }else if (!spec.Attributes.Contains( System.ComponentModel.ReadOnlyAttribute.Yes))
                        spec.Attributes.Add(System.ComponentModel.ReadOnlyAttribute.Yes);
                }
                else
                {
                    //Wenn das readonlyAttribute nicht vom Entwickler ausdrücklich gesetzt ist
                    // dann entferne das Attribut
                    if(!spec.Attributes.Contains( ExclusiveReadOnlyAttribute.getInstance()))
                        spec.Attributes.Remove( System.ComponentModel.ReadOnlyAttribute.Yes);
                }
            }
        }


        /// <summary>
        /// Setter order matters: old tables are detached and released, multiSelection is set before
        /// any table is built because subtable subscription depends on it, the list is rebuilt, the
        /// grid receives it, and read-only attributes are applied last to the new specs.
        /// </summary>
        public object[] DisplayedObjects
        {
            get
            {
                return this.elements;
            }
            set
            {
                // On the first call the table does not exist yet and is created; later calls
                // unsubscribe each old entity, release its table and clear the map so IDs from the
                // old selection are gone.
                if (displayedObjectTable != null && displayedObjectTable.Count > 0)
                {
                    PropertyTable propTable;
                    foreach (DictionaryEntry entry in displayedObjectTable)
                    {
                        propTable = entry.Value as PropertyTable;
                        if (propTable != null)
                        {
                            if (propTable.Entity != null)
                                propTable.Entity.PropertyChanged -= this.cElement_PropertyChanged;

                            propTable.Release();
                        }
                    }
                    displayedObjectTable.Clear();
                }
                else
                {
                    displayedObjectTable = new Hashtable();
                }


                // Null, empty or single-element input counts as single selection; two or more
                // objects set multiSelection.
                if (value != null && value.Length > 1)
                    multiSelection = true;
                else
                    multiSelection = false;

                this.elements = null;
                this.elements = value;
                elementList.Clear();
                if (this.elements != null)
                {
                    // iteriere die zum Anzeigen übergebenen Objette durch
                    foreach (Object elem in this.elements)
                    {

                        // Accepted shapes: a ConfigurableElement, a TreeNode whose Tag is one, or
                        // a TreeNode whose Tag is a BaseNode whose Data is the element.
                        if (elem is ConfigurableElement)

                            IterateAllProperties((ConfigurableElement)elem);
                        else if (((TreeNode)elem).Tag is ConfigurableElement)
                            this.IterateAllProperties((ConfigurableElement)((TreeNode)elem).Tag);

                        else
                            this.IterateAllProperties(((BaseNode)((TreeNode)elem).Tag).Data);
                    }
                }
                // With null input elementList stays empty, so the grid is given an empty array.
                propertyGrid.SelectedObjects = elementList.ToArray();

                // Self-assignment runs the ReadOnly setter, which stamps the stored flag onto the
                // freshly created specs and refreshes the grid.
                this.ReadOnly = this.ReadOnly;

            }
        }

        #endregion

#region Methoden
        /// <summary>
        /// erzeugt ein Propertytable zu einem konfigurierbaren Element
        /// </summary>
        /// <param name="cElement"></param>
        /// <returns></returns>
        private PropertyTable IterateAllSubProperties(ConfigurableElement cElement)
        {
            // Nested element handling: it is subscribed only in single selection, so in a
            // multi-selection nested cells are not updated by change events.
            if (!this.multiSelection)
            {
                cElement.PropertyChanged += this.cElement_PropertyChanged;
            }
            PropertyTable pT = new PropertyTable();

            pT.Entity = cElement;
            // On a duplicate ID the first table stays registered and change events update only
            // that one.
            if(!displayedObjectTable.ContainsKey(cElement.ID))
                displayedObjectTable.Add(cElement.ID, pT);

            ArrayList propInfoList = new ArrayList();
            propInfoList = PropertyAccessor.GetAllProperties(cElement);
            string key = null;
            object value;
            foreach (System.Reflection.PropertyInfo propInfo in propInfoList)
            {
                key = propInfo.Name;

                PropertySpec prSpec = PropertyDictionary.getPropertySpec(cElement, propInfo);
                if (prSpec != null)
                {
                    Type type = Type.GetType(prSpec.TypeName);
                    // A nested PropertyTable spec carries its child element in DefaultValue; the
                    // child is expanded recursively, and a null child leaves the row out entirely.
                    if (type.Name.Equals("PropertyTable"))
                    {
                        value = PropertyAccessor.GetValue(cElement, key);

                        // falls es sich um ein Property Table handelt durchlaufe das Objekt rekursiv
                        if (prSpec.DefaultValue != null)
                        {
                            PropertyTable tmpPT = IterateAllSubProperties((ConfigurableElement)prSpec.DefaultValue);
                            // Insert at the spec's Index places the row by configured position
                            // instead of reflection order.
                            pT.Properties.Insert(prSpec.Index, prSpec);
                            pT[key] = tmpPT;
                            prSpec.DefaultValue = null; // wird nicht mehr benötigt
                            
                        }
                    }
                    else
                    {
                        // transformiere die Spaltennamen und die Inhalte
                        pT.Properties.Insert(prSpec.Index, prSpec);          
                        // Converts the spec's value to its localized display form before the value
                        // is copied into the cell.
                        PropertyDictionary.getLocalizedValue(propInfo.PropertyType, prSpec);
                        pT[key] = prSpec.DefaultValue;
                        // DefaultValue only carried the value from the dictionary into the table,
                        // so it is cleared once the cell holds it.
                        prSpec.DefaultValue = null; // wird nicht mehr benötigt
                    }
                }
            }

            // Returns the filled table, which is also already registered in displayedObjectTable
            // under the element's ID.
            return pT;
        }
        /// <summary>
        /// iteriert die zu erzeugenden Objekte durch und übergibt in einem erzeugten PropertyTable die Informationen an das Grid
        /// </summary>
        /// <param name="cElement"></param>
        private void IterateAllProperties(ConfigurableElement cElement)
        {
            // Moves the single tracked subscription: the previously registered element is detached
            // before the current one is attached, so in a multi-selection only the last element
            // listed stays subscribed here.
            if (this.lastRegisteredObject != null)
            {
                this.lastRegisteredObject.PropertyChanged -= this.cElement_PropertyChanged;
            }
            this.lastRegisteredObject = cElement;
            this.lastRegisteredObject.PropertyChanged += this.cElement_PropertyChanged;
            

            PropertyTable pT = new PropertyTable();
            // The table is registered before it is filled; it is the same object, so the rows
            // added below are visible through the map.
            if(!displayedObjectTable.ContainsKey(cElement.ID))
                displayedObjectTable.Add(cElement.ID, pT);
            pT.Entity = cElement;
            
            ArrayList propInfoList = new ArrayList();
            propInfoList = PropertyAccessor.GetAllProperties(cElement);
            string key = null;
            foreach (System.Reflection.PropertyInfo propInfo in propInfoList)
            {
                key = propInfo.Name;
                
                PropertySpec prSpec = PropertyDictionary.getPropertySpec(cElement, propInfo);
                if (prSpec != null)
                {
                    Type type = Type.GetType(prSpec.TypeName);
                    // A user's MemberOf and a group's Rights are not shown as one cell but
                    // expanded into one boolean row per enum value by manageUserManamgement.
                    if ((cElement is User && prSpec.Key.Equals("MemberOf")) ||
                        ((cElement is UserGroup && prSpec.Key.Equals("Rights"))))
                    {
                        manageUserManamgement(cElement, prSpec,pT);
                    }
                    else if (type.Name.Equals("PropertyTable"))
                    {
                        // MeasuringPointsInSlots gets its own nested slot table; other nested
                        // specs are expanded recursively when their DefaultValue holds an element.
                        if(prSpec.Key == "MeasuringPointsInSlots")
                        {
                            manageMeasuringPointsInSlots(cElement, prSpec, pT);
                        }
                        else if ( (ConfigurableElement)prSpec.DefaultValue != null)
                        {
                        // falls es sich um ein Property Table handelt durchlaufe das Objekt rekursiv
                        
                            PropertyTable tmpPT = IterateAllSubProperties((ConfigurableElement)prSpec.DefaultValue);
                            pT.Properties.Insert(prSpec.Index, prSpec);
                            pT[key] = tmpPT;
                        }
                    }
                    else if (type.Name.Equals(typeof(LocalizedText).Name) || type.Name.Equals(typeof(IRawMessageConfig).Name))
                    {
                        // Each language row appears only when the dictionary defines a spec for
                        // that suffixed name, so one language can be shown without the other.
                        PropertySpec tempPropSpec = PropertyDictionary.getPropertySpec(cElement.GetType(), propInfo.Name + ".DE");
                        if (tempPropSpec != null)
                        {
                            key = propInfo.Name + ".DE";
                            string str;
                            if (type.Name.Equals(typeof(LocalizedText).Name))
                            {
                                str = ((LocalizedText)prSpec.DefaultValue).GetText(new CultureInfo("DE"));
                            }
                            else
                            {
                                str = ((IRawMessageConfig)prSpec.DefaultValue).GetText(new CultureInfo("DE"));
                            }
                            pT.Properties.Insert(tempPropSpec.Index, tempPropSpec);
                            pT[key] = str;
                        }

                        tempPropSpec = PropertyDictionary.getPropertySpec(cElement.GetType(), propInfo.Name + ".EN");
                        if (tempPropSpec != null)
                        {
                            key = propInfo.Name + ".EN";
                            string str;
                            if (type.Name.Equals(typeof(LocalizedText).Name))
                            {
                                str = ((LocalizedText)prSpec.DefaultValue).GetText(new CultureInfo("EN"));
                            }
                            else
                            {
                                str = ((IRawMessageConfig)prSpec.DefaultValue).GetText(new CultureInfo("EN"));
                            }
                            pT.Properties.Insert(tempPropSpec.Index, tempPropSpec);
                            pT[key] = str;
                        }
                    }
                    else
                    {
                        // transformiere die Spaltennamen und die Inhalte

                        pT.Properties.Insert(prSpec.Index, prSpec);
                        PropertyDictionary.getLocalizedValue(propInfo.PropertyType, prSpec);
                        pT[key] = prSpec.DefaultValue;
                    }
                    // Cleared for every branch, so the dictionary spec holds no reference to the
                    // displayed value once the cell has it.
                    prSpec.DefaultValue = null; // wird nicht mehr benötigt
                }
            }
            // Only top-level tables go into elementList; nested tables reach the grid through
            // their parent cell.
            elementList.Add(pT);
        }

        /// <summary>
        /// erzeugt eine Property Table
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public PropertyTable createPropertyTable(Object element)
        {
            // Builds a standalone table for one element with a one-level nested expansion. The
            // table is not put into displayedObjectTable or elementList, so change events do not
            // rewrite its cells.
            ArrayList propInfoList = new ArrayList();
            PropertyTable pt = new PropertyTable();
            ConfigurableElement org = null;
            if(element is ConfigurableElement)
            {
                org = element as ConfigurableElement;
            }
            else
            {
                 // A non-element argument must be a TreeNode whose Tag is a BaseNode; its Data is
                 // used, and null Data makes the method return null.
                 org = ((BaseNode)((TreeNode)element).Tag).Data;
            }

            if(org == null)
                return null;

            // The subscription is recorded in createdTableEntities so Dispose can remove it.
            org.PropertyChanged += this.cElement_PropertyChanged;
            createdTableEntities.Add(org);
            
            pt.Entity = org;
            propInfoList = PropertyAccessor.GetAllProperties(org);
            String key = null;
            foreach(System.Reflection.PropertyInfo propInfo in propInfoList)
            {
                key = propInfo.Name;
                
                PropertySpec prSpec = PropertyDictionary.getPropertySpec(org,  propInfo);
                try
                {
                    if (prSpec != null)
                    {

                        Type type = Type.GetType(prSpec.TypeName);
                        if (type.Name.Equals("PropertyTable"))
                        {
                            #region  Propertytable
                            
                            Console.WriteLine(type.FullName);
                            // falls es sich um ein Property Table handelt durchlaufe das Objekt rekursiv
                            PropertyTable tmpPT = new PropertyTable();
                            tmpPT.Entity = (Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement)prSpec.DefaultValue;
                            PropertyDictionary.getPropertySpec( (Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement)prSpec.DefaultValue, propInfo);
                            ArrayList propInfoSubList = new ArrayList();
                            propInfoSubList = PropertyAccessor.GetAllProperties(tmpPT.Entity);
                            // Nested properties are expanded only one level, and their values are
                            // copied without localization.
                            foreach(System.Reflection.PropertyInfo propInfoSub in propInfoSubList)
                            {
                                string subKey = propInfoSub.Name;
                                PropertySpec prSubSpec = PropertyDictionary.getPropertySpec( (Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement)prSpec.DefaultValue,propInfoSub);
                                if (prSubSpec != null)
                                {
                                    tmpPT.Properties.Add(prSubSpec);
                                    tmpPT[subKey] = prSubSpec.DefaultValue;
                                    
                                }

                            }
                            // Add appends rows in reflection order, unlike Insert at Index in
                            // IterateAllProperties.
                            pt.Properties.Add(prSpec);
                            pt[key] = tmpPT;
                            #endregion
                        }
                        else
                        {
                            // transformiere die Spaltennamen und die Inhalte
                            pt.Properties.Add(prSpec);
                            pt[key] = prSpec.DefaultValue;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure on one property is passed to ExceptionService and the loop
                    // continues with the next property, so the table may come back partly filled.
                    ExceptionService.HandleException(e);
                }
            }
            return pt;
        }

        private void cElement_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            #region debug
            Console.WriteLine("Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs wird wieder gefeuert.");
            #endregion
            // The sender's ID selects the table; events from elements without a registered table
            // are ignored.
            ConfigurableElement org = (ConfigurableElement)sender;
            // prüfe ob der Eintrag überhaupt vorhanden ist
            if (this.displayedObjectTable.ContainsKey(org.ID))
            {
                PropertyTable pT = (PropertyTable)this.displayedObjectTable[org.ID];
                Object str = null;
                if (pT[e.propertyName] != e.NewValue)
                {
                    if(e.NewValue!=null && e.NewValue.GetType().Equals(typeof(LocalizedText)))
                    {
                        // The main cell shows the text for the parent of the current culture, so
                        // de-DE reads the de text; the .DE and .EN rows are updated as well.
                        CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture.Parent;
                        str = ((LocalizedText)e.NewValue).GetText(culture);
                        pT[e.propertyName + ".DE"] = ((LocalizedText)e.NewValue).GetText(new CultureInfo("DE"));
                        pT[e.propertyName + ".EN"] = ((LocalizedText)e.NewValue).GetText(new CultureInfo("EN"));
                    }
                    else if (e.NewValue != null)
                    {
                        // Other non-null values go through the same localization as the initial
                        // build; a null NewValue writes null into the cell.
                        str = PropertyDictionary.getLocalizedValue(e.NewValue.GetType(), e.NewValue);

                    }
                    pT[e.propertyName] = str;
                    // After the cell is written, dependent rows may change their read-only state,
                    // and Refresh makes the grid redraw both.
                    this.impactOn(pT, e);
                    this.propertyGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// Adds one row per enum value whose name has a spec on User or UserGroup; the row shows
        /// the localized form of a bool. For example, a UserGroupEnum value with integer 3 shows
        /// true exactly when the user's MemberOf dictionary has key 3.
        /// </summary>
        private void manageUserManamgement(ConfigurableElement userObject,PropertySpec spec , PropertyTable ppt )
        {
            if (userObject is User)
            {
                User user = (User)userObject;

                    Array values = Enum.GetValues(typeof(UserGroupEnum));
                IDictionary<int, UserGroup> memberOf = user.MemberOf;
                PropertySpec prSpec;
                bool value;
                foreach (UserGroupEnum val in values)
                {
                    prSpec = PropertyDictionary.getPropertySpec(typeof(User), val.ToString());
                    if (prSpec != null)
                    {
                        ppt.Properties.Insert(prSpec.Index, prSpec);
                        // Membership is tested by the enum's integer value as a dictionary key, so
                        // enum values and dictionary keys must share the same numbering.
                        value = memberOf.ContainsKey((int)val);
                        ppt[prSpec.Key] = PropertyDictionary.getLocalizedValue(typeof(bool), value);
                    }
                }
            }
            else if(userObject is UserGroup)
            {
            
                UserGroup group = (UserGroup)userObject;

                Array values = Enum.GetValues(typeof(UserRightEnum));
                IDictionary<int , UserRight> rights = group.Rights;
                PropertySpec prSpec;
                bool value;
                foreach (UserRightEnum val in values)
                {
                    prSpec = PropertyDictionary.getPropertySpec(typeof(UserGroup), val.ToString());
                    if (prSpec != null)
                    {
                        ppt.Properties.Insert(prSpec.Index, prSpec);
                        value = rights.ContainsKey((int)val);
                        ppt[prSpec.Key] = PropertyDictionary.getLocalizedValue(typeof(bool), value);
                    }
                }
            }
            
        
        }

        /// <summary>
        /// For elements other than PLC, it adds a nested table with one row per
        /// MeasuringPointSlotEnum value that has a spec, showing the measuring point in that slot
        /// or leaving the cell empty.
        /// </summary>
        private void manageMeasuringPointsInSlots(ConfigurableElement cElement, PropertySpec spec, PropertyTable ppt)
        {
            string extension = "_InSlots";

            if (!(cElement is PLC))
            {


                PropertyTable measurementPointSlotTable = new PropertyTable();
                measurementPointSlotTable.Entity = cElement;
                ppt.Properties.Insert(spec.Index, spec);
                ppt[spec.Key] = measurementPointSlotTable;

                // The _InSlots suffix keeps the slot table apart from the element's own entry in
                // the shared ID map; an element with ID 17 is stored under "17_InSlots".
                if (!displayedObjectTable.ContainsKey(cElement.ID + extension))
                    displayedObjectTable.Add(cElement.ID + extension, measurementPointSlotTable);

                Array values = Enum.GetValues(typeof(MeasuringPointSlotEnum));

                PropertySpec prSpec;
                MeasuringPoint mPt;
                foreach (MeasuringPointSlotEnum val in values)
                {
                    prSpec = PropertyDictionary.getPropertySpec(cElement.GetType(), val.ToString());
                    if (prSpec != null)
                    {
                        measurementPointSlotTable.Properties.Insert(prSpec.Index, prSpec);
                        // Assumes that every non-PLC element reaching this point is a Device.
                        mPt = ((Device)cElement).GetMeasuringPointInSlot(val);
                        if (mPt !=null)
                        {
                            measurementPointSlotTable[prSpec.Key] = mPt;
                        }
                    }
                }
            
            
            
            }
        }

        /// <summary>
        /// Changing SubstituteValueType makes the SubstituteValueFixed row editable only when the
        /// new value is SubstitueValue; any other value adds ReadOnlyAttribute.Yes.
        /// </summary>
        private void impactOn(PropertyTable propTable, PropertyChangedEventArgs e)
        {
            PropertySpec prSpec = null;

            if(e.propertyName.Equals("SubstituteValueType"))
            {
                // A negative index means the table has no SubstituteValueFixed row, and nothing is
                // changed.
                int index = propTable.Properties.IndexOf("SubstituteValueFixed");
                if (index >= 0)
                {
                    prSpec = propTable.Properties[index];
                }
                if (prSpec != null)
                {
                    if (e.NewValue.Equals(SubstituteValueTypeEnum.SubstitueValue))
                    {
                        prSpec.Attributes.Add(System.ComponentModel.ReadOnlyAttribute.No);
                    }
                    else
                    {
                        prSpec.Attributes.Add(System.ComponentModel.ReadOnlyAttribute.Yes);

                    }
                }
            }

        }
        #endregion
#region GUI
        private void uiCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // Null arguments come from the constructor and select the default categorized order.
            if(e==null)
            {
                this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.True;
                this.propertyGrid.PropertySort = PropertySort.Categorized;
                return;

            }
            // Only cmdSort selects alphabetical order; any other command key, including
            // cmdCategory, selects categorized order, and both toggle buttons are set so exactly
            // one is checked.
            if (e.Command.Key == "cmdSort")
            {
                this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.True;
                this.propertyGrid.PropertySort = PropertySort.Alphabetical;
            }
            else
            {
                this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.True;
                this.propertyGrid.PropertySort = PropertySort.Categorized;
            }
        }
        #endregion


        #region InitGUI
        /// <summary>
        /// Disposes designer components, then detaches this view from every element subscribed
        /// through createPropertyTable and clears that list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                foreach (ConfigurableElement created in createdTableEntities)
                    created.PropertyChanged -= this.cElement_PropertyChanged;
                createdTableEntities.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: uiCommandManager owns the top toolbar with the category and sort
        /// toggles, whose clicks go to uiCommandManager_CommandClick. mainCommandManager owns a
        /// menu bar with cmdEdit set to merge its items. Both share tempImageList, and the grid's
        /// NoSort order is replaced by the constructor's default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropView));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdCategory1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCategory");
            this.cmdSort1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSort");
            this.cmdCategory = new Janus.Windows.UI.CommandBars.UICommand("cmdCategory");
            this.cmdSort = new Janus.Windows.UI.CommandBars.UICommand("cmdSort");
            this.tempImageList = new System.Windows.Forms.ImageList(this.components);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.mainCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.uiRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.TopRebar2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.BackColor = System.Drawing.Color.White;
            this.propertyGrid.CategoryForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(122)))));
            this.propertyGrid.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid.CommandsForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(122)))));
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.HelpBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
            this.propertyGrid.HelpForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(122)))));
            this.propertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.ViewBackColor = System.Drawing.Color.White;
            this.propertyGrid.ViewForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(122)))));
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            this.uiCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.uiCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCategory,
            this.cmdSort});
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.Id = new System.Guid("0aa05d9f-86d6-433e-b6dc-9aef030e3b25");
            this.uiCommandManager.ImageList = this.tempImageList;
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.uiCommandManager, "uiCommandManager");
            this.uiCommandManager.TopRebar = this.TopRebar2;
            this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // uiCommandBar2
            // 
            this.uiCommandBar2.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.CommandManager = this.uiCommandManager;
            this.uiCommandBar2.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCategory1,
            this.cmdSort1});
            this.uiCommandBar2.FullRow = true;
            this.uiCommandBar2.Key = "CommandBar1";
            resources.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
            this.uiCommandBar2.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // cmdCategory1
            // 
            this.cmdCategory1.Key = "cmdCategory";
            this.cmdCategory1.Name = "cmdCategory1";
            resources.ApplyResources(this.cmdCategory1, "cmdCategory1");
            // 
            // cmdSort1
            // 
            this.cmdSort1.Key = "cmdSort";
            this.cmdSort1.Name = "cmdSort1";
            resources.ApplyResources(this.cmdSort1, "cmdSort1");
            // 
            // cmdCategory
            // 
            this.cmdCategory.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdCategory.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            resources.ApplyResources(this.cmdCategory, "cmdCategory");
            this.cmdCategory.Key = "cmdCategory";
            this.cmdCategory.Name = "cmdCategory";
            // 
            // cmdSort
            // 
            this.cmdSort.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdSort.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            resources.ApplyResources(this.cmdSort, "cmdSort");
            this.cmdSort.Key = "cmdSort";
            this.cmdSort.Name = "cmdSort";
            // 
            // tempImageList
            // 
            resources.ApplyResources(this.tempImageList, "tempImageList");
            this.tempImageList.Images.SetKeyName(0, "");
            this.tempImageList.Images.SetKeyName(1, "Copy.bmp");
            this.tempImageList.Images.SetKeyName(2, "Cut.bmp");
            this.tempImageList.Images.SetKeyName(3, "Delete.bmp");
            this.tempImageList.Images.SetKeyName(4, "Paste.bmp");
            this.tempImageList.Images.SetKeyName(5, "Help_Contents.bmp");
            this.tempImageList.Images.SetKeyName(6, "Properties_AlphabeticalAscending.bmp");
            this.tempImageList.Images.SetKeyName(7, "Properties_Categorized.bmp");
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar2
            // 
            this.TopRebar2.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.TopRebar2.CommandManager = this.uiCommandManager;
            this.TopRebar2.Controls.Add(this.uiCommandBar2);
            resources.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            // 
            // mainCommandManager
            // 
            this.mainCommandManager.BottomRebar = this.BottomRebar1;
            this.mainCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.mainCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit});
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.Id = new System.Guid("05b00362-f60b-455a-8b21-1eba728273e9");
            this.mainCommandManager.ImageList = this.tempImageList;
            this.mainCommandManager.LeftRebar = this.uiRebar1;
            this.mainCommandManager.RightRebar = this.uiRebar2;
            this.mainCommandManager.TopRebar = this.TopRebar1;
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.uiCommandBar1.CommandManager = this.mainCommandManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit1});
            resources.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Key = "MainMenu";
            this.uiCommandBar1.Name = "uiCommandBar1";
            // 
            // cmdEdit1
            // 
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Key = "cmdEdit";
            resources.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.MergeType = Janus.Windows.UI.CommandBars.CommandMergeType.MergeItems;
            this.cmdEdit.Name = "cmdEdit";
            // 
            // uiRebar1
            // 
            this.uiRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.uiRebar1, "uiRebar1");
            this.uiRebar1.Name = "uiRebar1";
            // 
            // uiRebar2
            // 
            this.uiRebar2.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.uiRebar2, "uiRebar2");
            this.uiRebar2.Name = "uiRebar2";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.TopRebar1.CommandManager = this.mainCommandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // PropView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.TopRebar1);
            this.Name = "PropView";
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
            this.TopRebar2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
  #endregion
    }

}
