/*
 * A report property holding a display text, with change notification and a cloning path that
 * subclasses can reuse.
 */
using Siemens.Automation.PMC.Utils;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Controls.Reports
{
    public class ReportPropertyText : ReportPropertyTextBase
    {
        private string m_Text;

        [Browsable(true)]
        [LocalizedDisplayName("Text")]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                // Setting an equal value raises no change notification.
                if (value == m_Text)
                {
                    return;
                }

                m_Text = value;
                OnPropertyChanged("Text");
            }
        }

        public override object Clone()
        {
            return Clone(new ReportPropertyText());
        }

        /// <summary>
        /// Copies base state, then Text, into the supplied instance, so a subclass can pass its own
        /// new object and extend the copy.
        /// </summary>
        protected object Clone(ReportPropertyText reportProperty)
        {
            base.Clone(reportProperty);
            reportProperty.Text = this.Text;

            return reportProperty;
        }
    }
}
