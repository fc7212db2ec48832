/*
 * Re-localizes the controls and components held in an object's fields, with the texts for the
 * current culture read from that object's resources. Do builds a ComponentResourceManager for the
 * source's runtime type and walks its instance fields, skipping null values, a few excluded types
 * and fields marked with DontApplyResourcesAttribute. Most values get the standard ApplyResources
 * by field name. Several editor types first rebuild item lists, keep their current value or set
 * texts from extra keys. For the generic branch, Do then calls a parameterless ApplyResources and
 * a ChangeCulture(CultureInfo) on the value by reflection, if it has them.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraScheduler;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Marks a field so ApplyResources do not apply to this element.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public class DontApplyResourcesAttribute : System.Attribute
    {
    }

    /// <summary>
    /// This class should be used to handle the resources from a control
    /// </summary>
    public class ApplyResources
    {
    
        /// <summary>
        /// Used only to record a failed generic ApplyResources call, which is then swallowed.
        /// </summary>
        protected readonly static log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The object whose fields are localized; its runtime type also selects which embedded
        /// resources are read.
        /// </summary>
        private readonly object m_Source;

        /// <summary>
        /// The source must not be null, because Do calls GetType on it.
        /// </summary>
        public ApplyResources(object source)
        {
            m_Source = source;
        }

        /// <summary>
        /// Should be used to apply resources
        /// </summary>
        /// <param name="activeCulture">The active Culture</param>
        public void Do(CultureInfo activeCulture)
        {
            // The lookups below pass no culture, so GetString, GetObject and ApplyResources read
            // the current UI culture; activeCulture itself only reaches the ChangeCulture calls.
            ComponentResourceManager resources = new ComponentResourceManager(m_Source.GetType());
            // A field marked with DontApplyResourcesAttribute is skipped entirely, including the
            // reflective ApplyResources and ChangeCulture calls.
            foreach (FieldInfo field in m_Source.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(x => x.IsDefined(typeof(DontApplyResourcesAttribute)) == false))
            {
                object value = field.GetValue(m_Source);
                // Workspace controls, resource managers and tabbed views are never touched, not
                // even by the reflective calls.
                if (value != null &&
                    !(value is WorkspaceControl) &&
                    !(value is ComponentResourceManager) &&
                    !(value is TabbedView))
                {
                    // The item list is rebuilt from resources, and the old item count bounds how
                    // many keys are read. The selection is saved first because clearing the items
                    // resets it. This branch never makes the reflective calls.
                    if (value is ComboBoxEdit)
                    {
                        int spsIndex = ((ComboBoxEdit)value).SelectedIndex;
                        int spsItems = ((ComboBoxEdit)value).Properties.Items.Count;

                        ((ComboBoxEdit)value).Properties.Items.Clear();
                        // The first item's key has no numeric suffix and uses the control's Name,
                        // not the field name. Example: Name "cbMode" reads
                        // "cbMode.Properties.Items".
                        var spsItemsResource = resources.GetString(((ComboBoxEdit)value).Name + ".Properties.Items");
                        if (spsItemsResource != null)
                        {
                            ((ComboBoxEdit)value).Properties.Items.Add(spsItemsResource);
                        }
                        // The loop starts at 1 because item 0 used the unsuffixed key. Three old
                        // items read Items, Items1 and Items2; a missing key drops that item, so
                        // the list can shrink.
                        for (int i = 1; i < spsItems; i++)
                        {
                            spsItemsResource = resources.GetString(((ComboBoxEdit)value).Name + ".Properties.Items" + i);
                            if (spsItemsResource != null)
                            {
                                ((ComboBoxEdit)value).Properties.Items.Add(spsItemsResource);
                            }
                        }
                        // This applies the remaining properties by field name, after the list has
                        // been rebuilt and before the old index is restored.
                        resources.ApplyResources(value, field.Name);
                        ((ComboBoxEdit)value).SelectedIndex = spsIndex;
                    } 
                    else
                    {
                        // These two checks do not exclude each other or the chain below. A missing
                        // caption key sets the text to null.
                        if (value is CheckEdit)
                        {
                            ((CheckEdit)value).Text = resources.GetString(((CheckEdit)value).Name + ".Properties.Caption");
                        }
                        // Every checked combo box reads the same unprefixed "SelectAll" key.
                        if (value is CheckedComboBoxEdit)
                        {
                            ((CheckedComboBoxEdit)value).Properties.SelectAllItemCaption = resources.GetString("SelectAll");
                        }
                        // The list is rebuilt only when the first item key exists. Each item takes
                        // three consecutive keys: description, value and image index.
                        if (value is RepositoryItemImageComboBox && 
                            (resources.GetString(((RepositoryItemImageComboBox)value).Name + ".Items"))!= null)
                        {
                            string pppvName = ((RepositoryItemImageComboBox)value).Name;
                            int pppvIndex = ((RepositoryItemImageComboBox)value).Items.Count;

                            ((RepositoryItemImageComboBox)value).Items.Clear();
                            // An empty list stays empty. Item 0 reads the unsuffixed key plus
                            // Items1 and Items2.
                            if(pppvIndex>0)
                            {
                                ((RepositoryItemImageComboBox)value).Items.Add(new ImageComboBoxItem(
                                    resources.GetString(pppvName + ".Items"),
                                    resources.GetObject(pppvName + ".Items1"),
                                    (int)resources.GetObject(pppvName + ".Items2")));
                            }
                            // Item i reads keys 3i, 3i+1 and 3i+2. Example: i=2 reads Items6,
                            // Items7 and Items8. Each image index is unboxed as int.
                            for (int i = 1; i < pppvIndex; i++)
                            {
                                ((RepositoryItemImageComboBox)value).Items.Add(new ImageComboBoxItem(
                                    resources.GetString(pppvName + ".Items" + i * 3),
                                    resources.GetObject(pppvName + ".Items" + (i * 3 + 1)),
                                    (int)resources.GetObject(pppvName + ".Items" + (i * 3 + 2))));
                            }
                            resources.ApplyResources(value, field.Name);
                        }
                        else if (value is SpinEdit)
                        {
                            // ApplyResources would reset Value to the value stored in the
                            // resources, so the user's current value is kept and written back.
                            decimal ApplySpinEditValue = ((SpinEdit)value).Value;
                            resources.ApplyResources(value, field.Name);
                            ((SpinEdit)value).Value = ApplySpinEditValue;

                        }
                        else if( (value is SiemensFloatSpinControl)==false &&
                                (value is ImageCollection) ==false)
                        {
                            // The current position is kept across ApplyResources. Label i reads
                            // "trackBarLabel" + (i+1) + ".Label", so the first label reads
                            // trackBarLabel1.Label whatever the field's name.
                            if(value is TrackBarControl)
                            {
                                int spsTBValue = ((TrackBarControl)value).Value;
                                resources.ApplyResources(field.GetValue(m_Source), field.Name);
                                for(int i = 0; i < ((TrackBarControl)value).Properties.Labels.Count; i++)
                                {
                                    ((TrackBarControl)value).Properties.Labels[i].Label = resources.GetString("trackBarLabel" + (i + 1) + ".Label");
                                }
                                ((TrackBarControl)value).Value = spsTBValue;
                            }
                            else
                            {
                                // A failure here is logged without details and swallowed, so the
                                // loop goes on with the remaining fields.
                                try
                                { 
                                    resources.ApplyResources(field.GetValue(m_Source), field.Name);
                                }
                                catch(Exception)
                                {
                                    logger.Error("Error: Apply resources");
                                }
                            }

                            // Retrieve MethodInfo from the unknown object instance
                            Call(value, "ApplyResources");
                            
                            // Only a public method named ChangeCulture with a single parameter of
                            // the culture's runtime type is found; without it, nothing happens.
                            this.Call(value, "ChangeCulture", activeCulture);


                            // Category resources sit under the field name plus ".Categories", then
                            // ".Categories1" and onward. The live category count bounds the
                            // indexes tried.
                            if (value is BarManager)
                            {
                                // Index 0 uses the unsuffixed key, which is why the loop below
                                // starts at 1.
                                this.DoOnBarManagerCategory(resources, (BarManager)value, field.Name + ".Categories");
                                for (int i = 1; i < ((BarManager)value).Categories.Count; i++)
                                {
                                    this.DoOnBarManagerCategory(resources, (BarManager)value, field.Name + ".Categories" + i);
                                }
                            }
                            else
                            {
                                // The Today caption comes from the shared project resources, not
                                // from the source's own resources.
                                if (value is DateNavigator)
                                {
                                    ((DateNavigator)value).TodayButton.Text = Resource.Today;
                                }
                                // The grid is initialized and its data source re-read after its
                                // resources changed.
                                if(value is GridControl)
                                {
                                    ((GridControl)value).ForceInitialize();
                                    ((GridControl)value).RefreshDataSource();
                                }
                                if (value is SiemensToolTip)
                                {
                                    // Only entries already registered in the tooltip are
                                    // revisited; controls with no tooltip entry get none here.
                                    foreach (KeyValuePair<object, ToolTipData> ctrlTTData in ((SiemensToolTip)value).ToolTip.toolTipsData)
                                    {
                                        // Entries without content are skipped, so localization
                                        // never adds tooltip text that was absent.
                                        if (ctrlTTData.Value.Content != null)
                                        {
                                            //do we have a toolTipDescription for the control in the resources?
                                            object ctrlorTSI = ctrlTTData.Key;                                
                                            // Keys other than Control or ToolStripItem are left
                                            // unchanged.
                                            if (ctrlorTSI != null)
                                            {
                                                string ctlOrTsiName;
                                                // Controls and tool strip items look up both
                                                // texts by their own name.
                                                if (ctrlorTSI is Control)
                                                {
                                                    ctlOrTsiName = (ctrlorTSI as Control).Name;
                                                    ((SiemensToolTip)value).SetSiemensToolTipContent((ctrlorTSI as Control), resources.GetString(ctlOrTsiName + ".SiemensToolTipContent"));
                                                    ((SiemensToolTip)value).SetSiemensToolTipTitle((ctrlorTSI as Control), resources.GetString(ctlOrTsiName + ".SiemensToolTipTitle"));
                                                }
                                                else if (ctrlorTSI is ToolStripItem)
                                                {
                                                    ctlOrTsiName = (ctrlorTSI as ToolStripItem).Name;
                                                    ((SiemensToolTip)value).SetToolStripItemToolTipContent((ctrlorTSI as ToolStripItem), resources.GetString(ctlOrTsiName + ".ToolStripItemToolTipContent"));
                                                    ((SiemensToolTip)value).SetToolStripItemToolTipTitle((ctrlorTSI as ToolStripItem), resources.GetString(ctlOrTsiName + ".ToolStripItemToolTipTitle"));

                                                }
                                            }
                                        }
                                    }
                                }
                                // Unlike CheckEdit, which uses the control's Name, the toggle
                                // texts are keyed by the field name.
                                if(value is ToggleSwitch)
                                {
                                    ((ToggleSwitch)value).Properties.OffText = resources.GetString(field.Name + ".Properties.OffText");
                                    ((ToggleSwitch)value).Properties.OnText = resources.GetString(field.Name + ".Properties.OnText");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a public or non-public instance method by name and invokes it with no arguments; a
        /// type without the method is skipped silently. If the type has several methods of that
        /// name, GetMethod throws AmbiguousMatchException.
        /// </summary>
        private static void Call(object v, string name)
        {

            // Retrieve MethodInfo from the unknown object instance
            MethodInfo methodInfo = v.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            // Check if there is such a method and call it with no parameters
            if (methodInfo != null)
            {
                // A null argument array only matches a method without parameters; a method with
                // parameters throws TargetParameterCountException at Invoke.
                methodInfo.Invoke(v, null);
            }

        }

        /// <summary>
        /// Unlike the two-argument overload, this one searches public methods only, matched by name
        /// and by the culture's runtime type as the single parameter.
        /// </summary>
        private void Call(object v, string name, CultureInfo activeCulture)
        {
            // Retrieve MethodInfo from the unknown object instance
            MethodInfo methodInfo = v.GetType().GetMethod(name, new Type[] { activeCulture.GetType() });

            // Check if there is such a method taking the culture
            if (methodInfo != null)
            {
                // activeCulture is passed as the only argument.
                methodInfo.Invoke(v, new object[] { activeCulture });
            }
        }

        /// <summary>
        /// Renames a live bar category to the name stored in the resources under the given key,
        /// matching the two by Guid.
        /// </summary>
        private void DoOnBarManagerCategory(ComponentResourceManager resources, BarManager barManager, string categoryNameInResources)
        {
            // A resource that is not a BarManagerCategory makes this cast throw
            // InvalidCastException; a missing key yields null and nothing changes.
            BarManagerCategory category = (BarManagerCategory)resources.GetObject(categoryNameInResources);
            if (category != null)
            {
                // A category with no matching Guid in the bar manager is ignored.
                BarManagerCategory barManagerCategory = barManager.GetBarCategory(category.Guid);
                if (barManagerCategory != null)
                {
                    // Only the name is copied; the live category object and its items stay in
                    // place.
                    barManagerCategory.Name = category.Name;
                }
            }
        }
    }
}
