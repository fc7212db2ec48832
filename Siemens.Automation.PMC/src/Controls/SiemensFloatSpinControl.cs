using System;
using System.Globalization;
using System.Linq;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Spin editor of a double with unit. The value spins by Step between Minimum and Maximum, or,
    /// once SetItems gave a list of allowed values, from one allowed value to the next. IsValid tells whether the typed value is allowed;
    /// validated, the editor brings it into its limits.
    /// </summary>
    public class SiemensFloatSpinControl : SpinEdit
    {
        private double[] m_Items;

        public SiemensFloatSpinControl()
        {
            Step = 1D;
            IsValid = true;
            Spin += OnSpin;
            EditValueChanged += (s, e) => IsValid = CheckValue(EditValueReal);
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public double Step { get; set; }

        public string Unit { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// The allowed values; null allows every value between Minimum and Maximum.
        /// </summary>
        public double[] Items
        {
            get { return m_Items; }
            set { m_Items = value; }
        }

        public double EditValueReal
        {
            get { return EditValue == null ? 0D : Convert.ToDouble(EditValue, CultureInfo.CurrentCulture); }
            set { EditValue = (decimal)value; }
        }

        public void SetItems(string[] texts, double[] values)
        {
            m_Items = values;
            if (values != null && values.Length > 0 && !values.Contains(EditValueReal))
            {
                EditValueReal = values.OrderBy(x => Math.Abs(x - EditValueReal)).First();
            }
        }

        /// <summary>
        /// Validated, a typed value outside the limits goes back into them (to the nearest allowed value), and the field shows its value
        /// again (an emptied one too), before the Validated handlers take it. A value set by code stays until then.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            if (!CheckValue(EditValueReal))
            {
                EditValueReal = m_Items != null && m_Items.Length > 0 ? m_Items.OrderBy(x => Math.Abs(x - EditValueReal)).First() : Math.Min(Maximum, Math.Max(Minimum, EditValueReal));
            }
            RefreshEditValue();
            base.OnValidated(e);
        }

        private bool CheckValue(double value)
        {
            if (m_Items != null && m_Items.Length > 0)
            {
                return m_Items.Contains(value);
            }
            return value >= Minimum && value <= Maximum;
        }

        private void OnSpin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            double value = EditValueReal;
            if (m_Items != null && m_Items.Length > 0)
            {
                var ordered = m_Items.OrderBy(x => x).ToArray();
                double next = e.IsSpinUp ? ordered.FirstOrDefault(x => x > value) : ordered.LastOrDefault(x => x < value);
                EditValueReal = e.IsSpinUp ? (next > value ? next : ordered.Last()) : (next < value ? next : ordered.First());
            }
            else
            {
                EditValueReal = Math.Min(Maximum, Math.Max(Minimum, value + (e.IsSpinUp ? Step : -Step)));
            }
            e.Handled = true;
        }
    }
}
