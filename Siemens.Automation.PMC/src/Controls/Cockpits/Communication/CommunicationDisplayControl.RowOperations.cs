namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    #region Using directives
    using DevExpress.Utils;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using log4net;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    #endregion

    public partial class CommunicationDisplayControl : DisplayControl
    {
        //**************************************************************************
        // Attributes
        //**************************************************************************
        #region Private attributes

        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// Extended row operation to init a device paramter.
        /// </summary>
        private class InitDeviceParamterResetFieldsOperation : RowOperation
        {
            /// <summary>
            /// The property grid control
            /// </summary>
            private readonly PropertyGridControl m_PropertyGridControl;

            /// <summary>
            /// The reset values dictionary
            /// </summary>
            private readonly Dictionary<string, object> m_ResetValues;

            /// <summary>
            /// Function to execute for each row of the devicetype configuration
            /// property grid.
            /// </summary>
            /// <param name="row">The row to be executed</param>
            public override void Execute(BaseRow row)
            {
                // Rows that have no property behind them, such as category rows, come back as null
                // and are skipped by every operation in this file.
                PropertyGridProperty property
                  = GetProperty(m_PropertyGridControl, row);
                if (property == null)
                { return; }

                // Only the first value seen for a name is kept, so if two rows share a property
                // name, the later row's value never becomes its reset value.
                if (!m_ResetValues.ContainsKey(property.Name))
                {
                    m_ResetValues.Add(property.Name, property.Value);
                }
            }

            /// <summary>
            /// Parms constructor.
            /// </summary>
            /// <param name="propertyGridControl">The property grid control.</param>
            /// <param name="resetValues">The reset values container dictionary.</param>
            public InitDeviceParamterResetFieldsOperation(
              PropertyGridControl propertyGridControl,
              Dictionary<string, object> resetValues)
            {
                m_PropertyGridControl = propertyGridControl;
                m_ResetValues = resetValues;
                // The shared dictionary is emptied when the operation is built, so values captured
                // for an earlier source do not survive into the next one.
                m_ResetValues.Clear();
            }
        }

        /// <summary>
        /// Extended row operation to check for modified values.
        /// </summary>
        private class CheckModifiedOperation : RowOperation
        {
            /// <summary>
            /// The property grid control.
            /// </summary>
            private readonly PropertyGridControl m_PropertyGridControl;

            /// <summary>
            /// The reset values container dictionary.
            /// </summary>
            private readonly Dictionary<string, object> m_ResetValues;

            /// <summary>
            /// Number of modified
            /// </summary>
            public int ModifiedCount { get; private set; }

            /// <summary>
            /// Parms constructor.
            /// </summary>
            /// <param name="propertyGridControl">The property grid control.</param>
            /// <param name="resetValues">The reset values container dictionary.</param>
            public CheckModifiedOperation(
              PropertyGridControl propertyGridControl,
              Dictionary<string, object> resetValues)
            {
                m_PropertyGridControl = propertyGridControl;
                m_ResetValues = resetValues;
            }

            /// <summary>
            /// Function to execute for each row of the devicetype configuration
            /// property grid.
            /// </summary>
            /// <param name="row">The row to be executed</param>
            public override void Execute(BaseRow row)
            {
                PropertyGridProperty property
                  = GetProperty(m_PropertyGridControl, row);
                // A property with no entry in the reset values is left as it is: its font is not
                // changed and it is not counted.
                if (property == null
                    || !m_ResetValues.ContainsKey(property.Name))
                { return; }

                // A null current or stored value counts as modified only when the other one is not
                // null. Boxed numbers compare by type as well as value, so an int 1 and a long 1
                // count as different.
                if (!object.Equals(property.Value, m_ResetValues[property.Name]))
                {
                    // A new Font is built only when the style must change, because Appearance.Font
                    // can't have its style changed in place. The family and size are kept and only
                    // the style switches between bold and regular.
                    if (row.Appearance.Font.Style != FontStyle.Bold)
                    {
                        row.Appearance.Font = new Font(
                          row.Appearance.Font.FontFamily,
                          row.Appearance.Font.Size,
                          FontStyle.Bold);
                    }
                    // The count only grows, so a fresh operation is needed for each check.
                    // Otherwise rows from an earlier pass are counted again.
                    ModifiedCount += 1;
                }
                else if (row.Appearance.Font.Style != FontStyle.Regular)
                {
                    row.Appearance.Font = new Font(
                      row.Appearance.Font.FontFamily,
                      row.Appearance.Font.Size,
                      FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Extended row operation to reset fields.
        /// </summary>
        private class ResetOperation : RowOperation
        {
            /// <summary>
            /// The property grid control.
            /// </summary>
            private readonly PropertyGridControl m_PropertyGridControl;

            /// <summary>
            /// The reset values container dictionary.
            /// </summary>
            private readonly Dictionary<string, object> m_ResetValues;

            /// <summary>
            /// Parms constructor.
            /// </summary>
            /// <param name="propertyGridControl">The property grid control.</param>
            /// <param name="resetValues">The reset values container dictionary.</param>
            public ResetOperation(
              PropertyGridControl propertyGridControl,
              Dictionary<string, object> resetValues)
            {
                m_PropertyGridControl = propertyGridControl;
                m_ResetValues = resetValues;
            }

            /// <summary>
            /// Function to execute for each row of the devicetype configuration
            /// property grid.
            /// </summary>
            /// <param name="row">The row to be executed</param>
            public override void Execute(BaseRow row)
            {
                PropertyGridProperty property
                  = GetProperty(m_PropertyGridControl, row);
                if (property == null)
                { return; }

                // The dictionary indexer throws KeyNotFoundException for any property that was not
                // captured when the reset values were first recorded. The value is written to the
                // object returned by GetSource(), not to the row.
                property.SetValue(
                  m_PropertyGridControl.GetSource(), m_ResetValues[property.Name]);
            }
        }

        /// <summary>
        /// Collects rows by the property's own IsModified flag rather than by comparing against the
        /// stored reset values, so the result can differ from the count kept by
        /// CheckModifiedOperation.
        /// </summary>
        internal class GetModifiedRowsOperation : RowOperation
        {
            private readonly PropertyGridControl m_PropertyGridControl;

            public GetModifiedRowsOperation(PropertyGridControl propertyGridControl)
            {
                // The list starts out empty, so if no row is modified the caller gets an empty
                // list, not null.
                ModifiedRows = new List<BaseRow>();
                m_PropertyGridControl = propertyGridControl;
            }

            public List<BaseRow> ModifiedRows { get; private set; }

            public override void Execute(BaseRow row)
            {
                PropertyGridProperty property =
                    GetProperty(m_PropertyGridControl, row);
                if (property == null)
                {
                    return;
                }

                if (property.IsModified)
                {
                    ModifiedRows.Add(row);
                }
            }
        }

        /// <summary>
        /// One report entry. SubSection stays null when an entry sits directly under its section.
        /// Value is untyped and is passed on exactly as it was set.
        /// </summary>
        public class CockpitCommunicationReportData
        {
            private string section;
            private string subSection;
            private string name;
            private object value;

            public CockpitCommunicationReportData()
            {
                SubSection = null;
            }

            public string Section { get { return section; } set { section = value; } }

            public string SubSection { get { return subSection; } set { subSection = value; } }

            public string Name { get { return name; } set { name = value; } }

            public object Value { get { return value; } set { this.value = value; } }
        }
    }
}
