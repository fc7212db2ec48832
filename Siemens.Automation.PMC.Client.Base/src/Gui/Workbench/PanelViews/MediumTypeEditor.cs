/*
 * Lets the user pick a Medium from a drop-down in a property grid, and shows a medium's name as
 * the property's text. EditValue gets the edited entity from the PropertyTable in
 * context.Instance, lists every Medium in that entity's project, and returns the chosen medium's
 * ID, or the old value when nothing is chosen. Choosing a list item closes the drop-down through
 * the editorService field, which EditValue sets before it shows the list. MediumConverter turns
 * the Medium held by several entity kinds into its name.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class MediumTypeEditor : UITypeEditor
	{

		/// <summary>
		/// Kept in a field so that cbo_SelectedValueChanged can close the drop-down; each EditValue
		/// call sets it again.
		/// </summary>
		private IWindowsFormsEditorService editorService;
		
	    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Without a context the base class decides the style.
			if (context != null)
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle(context);
		}

	    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
            Medium ret = null;
            if (context != null && provider != null)
            {
                // If the host gives no editor service, no list is shown and the value comes back
                // unchanged.
                editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
                if (editorService != null)
                {
                    ConfigurableElement elem = null;
                    // When several objects are selected, Instance is an array, and only the first
                    // PropertyTable's entity supplies the project's media.
                    if (context.Instance is object[])
                    {
                        PropertyTable pt = (PropertyTable)((object[])context.Instance)[0];
                        elem = pt.Entity;
                    }
                    else
                    {
                        elem = ((PropertyTable)context.Instance).Entity;
                    }

                    IDictionary<int, Medium> mediumList = elem.Project.MediumList;
                    // The wrappers let the ListBox show each Name through ToString while still
                    // holding the Medium itself.
                    ArrayList wrapperList = new ArrayList(mediumList.Values.Count);

                    foreach (Medium medium in mediumList.Values)
                    {
                        wrapperList.Add(new MediumWrapper(medium));
                    }

                    ListBox listBox = new ListBox();
                    listBox.Items.AddRange(wrapperList.ToArray());
                    listBox.SelectedValueChanged += cbo_SelectedValueChanged;

                    // DropDownControl does not return until the drop-down closes, so the selection
                    // is read only after the user has picked or dismissed the list.
                    editorService.DropDownControl(listBox);

                    // If the drop-down closes with nothing selected, the old value is kept.
                    MediumWrapper wrap = (MediumWrapper)listBox.SelectedItem;
                    // The handler is removed before the ListBox is disposed.
                    listBox.SelectedValueChanged -= cbo_SelectedValueChanged;
                    listBox.Dispose();
                    if (wrap != null)
                        ret = wrap.medium;
                }
            }

            // The property takes the medium's ID, not the Medium object.
            if (ret != null)
                return ret.ID;
            return value;
		}

		private void cbo_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (editorService != null)
				editorService.CloseDropDown();
		}

		class MediumWrapper
		{
			public Medium medium;
			public MediumWrapper(Medium medium)
			{
				this.medium = medium;
			}
		    public override string ToString()
		    {
		        return medium.Name;
		    }
		}
	}

   
    /// <summary>
    /// Turns the medium behind the property into its name for display.
    /// </summary>
    public class MediumConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
		{
			// Returning false means the value can't be typed in as text, only picked from the
			// drop-down.
			return false;
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			object ret = null;
			ConfigurableElement elem = null;
			if (context.Instance is object[])
			{
				PropertyTable pt = (PropertyTable)((object[])context.Instance)[0];
				elem = pt.Entity;
			}
			else
			{
				elem = ((PropertyTable)context.Instance).Entity;
			}
			
			// Without an entity the base conversion is used; an entity of a kind not listed below
			// gives null.
			if (elem != null)
			{
				if (elem is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase)
				{
					Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase mp = (Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase)elem;
					Medium medium = mp.Medium;
					// An unset medium leaves the result null.
					if (medium != null)
						ret = medium.Name;
				}
				else if (elem is Siemens.Automation.PMC.Base.DOM.CostCenters.SupplierAgreement)
				{
					Medium medium = ((Siemens.Automation.PMC.Base.DOM.CostCenters.SupplierAgreement)elem).Medium;
					if (medium != null)
						ret = medium.Name;
				}
				else if (elem is Siemens.Automation.PMC.Base.DOM.CostCenters.MediumLink)
				{
					Medium medium = ((Siemens.Automation.PMC.Base.DOM.CostCenters.MediumLink)elem).Medium;
					ret = medium.Name;
				}
				else if (elem is Siemens.Automation.PMC.Base.DOM.CostCenters.SupplyAgreementLink)
				{
					Medium medium = ((Siemens.Automation.PMC.Base.DOM.CostCenters.SupplyAgreementLink)elem).Medium;
					ret = medium.Name;
				}
				else if (elem is Siemens.Automation.PMC.Base.DOM.CostCenters.MeasuringPointBaseLink)
				{
					Medium medium = ((Siemens.Automation.PMC.Base.DOM.CostCenters.MeasuringPointBaseLink)elem).Medium;
					ret = medium.Name;
				}
			}
			else
			{
				ret = base.ConvertTo(context, culture, value, destinationType);
			}
			return ret;
		}

    }

}
