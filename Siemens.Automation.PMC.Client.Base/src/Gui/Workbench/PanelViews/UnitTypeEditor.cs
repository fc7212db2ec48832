/*
 * Provides the dropdown editor for a property that stores a unit ID. EditValue finds the entity
 * behind the grid row and takes its Medium. It lists the units that suit the entity's kind in a
 * ListBox, which it shows through the Windows Forms editor service. A selection fires the
 * SelectedValueChanged handler, which closes the dropdown through the service kept in the
 * editorService field, so EditValue must set that field before it opens the list. The chosen
 * unit's ID is returned; otherwise the incoming value is kept.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes;
using System.Collections;

using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class UnitTypeEditor : UITypeEditor
    {
        /// <summary>
        /// EditValue sets this on each call and the selection handler reads it, so the handler
        /// always acts on the service from the most recent edit.
        /// </summary>
        IWindowsFormsEditorService editorService;
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context the base edit style applies, so no dropdown is offered.
            if (context != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Returns the old value when nothing was picked, when no medium can be found, or when no
        /// editor service is available, so the property is then left unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Medium mediumInstance = null;
            Unit selectedUnit = null;

            if (context != null && provider != null)
            {
                //get the editor service
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (editorService != null)
                {
                    // get the instance of class from the property descriptor
                    ConfigurableElement element = null;

                    // if its the measuringpointtypes list view editor too
                    if (context.Instance is Object[])
                    {
                        // With a multi-selection only the first selected row's entity is used to
                        // find the medium.
                        PropertyTable propTbl = (PropertyTable)((Object[])context.Instance)[0];
                        element = propTbl.Entity;
                    }
                    else
                    {
                        element = ((PropertyTable)context.Instance).Entity;
                    }

                    // Only measuring points, supplier agreements and units yield a Medium here;
                    // any other entity leaves mediumInstance null and the value unchanged.
                    MeasuringPointBase mess = element as MeasuringPointBase;
                    if (mess != null)
                    {
                        // the MeassurePoint instance has a managed type property Medium
                        mediumInstance = mess.Medium;
                    }
                    else if (element is SupplierAgreement)
                    {
                        SupplierAgreement agreement = element as SupplierAgreement;
                        if (agreement != null)
                        {
                            mediumInstance = agreement.Medium;
                        }
                    }
                    else if ( element is Unit)
                    {
                        Unit unit=element as Unit;
                        mediumInstance=unit.Medium;
                    }
                    if (mediumInstance != null)
                    {
                        ArrayList units = new ArrayList();

                        // The offered list depends on the entity kind: a manual measuring point or
                        // supplier agreement gets work units, a capacity unit gets work base
                        // units, a work unit gets capacity units, and anything else gets all units
                        // of the medium.
                        if (mess is ManualMeasuringPoint)
                        {
                            ReadOnlyCollection<WorkUnit> workUnits = null;
                            workUnits = mediumInstance.GetWorkUnits();
                            units = new ArrayList(workUnits.Count);
                            // Each work unit is wrapped so the ListBox shows readable text through
                            // UnitWrapper.ToString.
                            foreach (Unit unt in workUnits)
                            {
                                UnitWrapper wrapper = new UnitWrapper(unt);
                                units.Add(wrapper);
                            }
                        }
                        else if (element is CapacityUnit)
                        {
                            ReadOnlyCollection<WorkUnit> workUnits = null;
                            // A capacity unit is offered only the medium's work base units, not
                            // every work unit.
                            workUnits = mediumInstance.WorkBaseUnits;
                            units = new ArrayList(workUnits.Count);
                            foreach (Unit unt in workUnits)
                            {
                                UnitWrapper wrapper = new UnitWrapper(unt);
                                units.Add(wrapper);
                            }
                        }
                        else if (element is WorkUnit)
                        {
                            ReadOnlyCollection<CapacityUnit> capUnits = null;
                            capUnits = mediumInstance.GetCapacityUnits();
                            units = new ArrayList(capUnits.Count);
                            foreach (Unit unt in capUnits)
                            {
                                UnitWrapper wrapper = new UnitWrapper(unt);
                                units.Add(wrapper);
                            }
                        }
                        else if (element is SupplierAgreement)
                        {
                            ReadOnlyCollection<WorkUnit> workUnits = null;
                            workUnits = mediumInstance.GetWorkUnits();
                            units = new ArrayList(workUnits.Count);
                            foreach (Unit unt in workUnits)
                            {
                                UnitWrapper wrapper = new UnitWrapper(unt);
                                units.Add(wrapper);
                            }
                        }
                        else
                        {
                            ReadOnlyCollection<Unit> allUnits = null;
                            allUnits = mediumInstance.GetUnits();
                            units = new ArrayList(allUnits.Count);
                            foreach (Unit unt in allUnits)
                            {
                                UnitWrapper wrapper = new UnitWrapper(unt);
                                units.Add(wrapper);
                            }
                        }
                        // DropDownControl blocks until the dropdown closes, so SelectedItem is
                        // read after it returns and before the ListBox is disposed.
                        ListBox lb = new ListBox();
                        lb.Items.AddRange(units.ToArray());
                        // Without this handler a click would not close the dropdown, and EditValue
                        // would keep waiting in DropDownControl.
                        lb.SelectedValueChanged += new System.EventHandler(cbo_SelectedValueChanged);
                        //Open the Dropdown Control
                        editorService.DropDownControl(lb);
                        //UI users select from the dropdown
                        UnitWrapper LBUnit=(UnitWrapper)lb.SelectedItem;
                        lb.Dispose();
                        // A null item means the list was dismissed without a pick, so the incoming
                        // value is returned unchanged.
                        if (LBUnit != null)
                        {
                            // Get the selected object (if any)
                            selectedUnit = LBUnit.Unit;
                        }

                    }
                }
            }

            // The property holds the unit's ID rather than the Unit object itself.
            if (selectedUnit != null)
            {
                //return the ID of the selected unit
                return selectedUnit.ID;
            }
            return value;
        }
        /// <summary>
        /// Any selection change closes the dropdown, which ends the waiting DropDownControl call in
        /// EditValue.
        /// </summary>
        private void cbo_SelectedValueChanged(object sender, EventArgs e)
        {
            if (editorService != null)
            {
                editorService.CloseDropDown();
            }
        }
        #region UnitWrapper Class
        /// <summary>
        /// Wraps a Unit so the ListBox shows its name, or its ID when the name is null, while
        /// EditValue can still reach the Unit itself.
        /// </summary>
        private class UnitWrapper
        {
            public Unit Unit;
            #region Constructor
            public UnitWrapper(Unit unit)
            {
                Unit = unit;
            }
            #endregion
            #region Public methods
            public override string ToString()
            {
                string retVal = null;
                // Only a null name falls back to the ID; an empty name is shown as empty text.
                if (Unit.Name == null)
                {
                    retVal = Unit.ID.ToString();
                }
                else
                {
                    retVal = Unit.Name;
                }
                return retVal;
            }
            #endregion
        }
        #endregion
    }
}
