/*
 * Holds a mutable pair of DateTime bounds, From and Till, which can be set directly, through the
 * properties or from tick counts; no order between the two bounds is checked.
 */
using System;

namespace Siemens.Automation.PMC.Controls.CalendarLine
{
    public class TimeRange
    {
        private DateTime m_From;
        private DateTime m_Till;

        public DateTime From
        {
            get { return m_From; }
            set { m_From = value; }
        }
        public DateTime Till
        {
            get { return m_Till; }
            set { m_Till = value; }
        }

        public TimeRange()
        {
        }

        public TimeRange(DateTime from, DateTime till)
        {
            m_From = from;
            m_Till = till;
        }

        /// <summary>
        /// Each tick count goes to the DateTime(long) constructor, so both values must lie within
        /// the DateTime tick range or construction throws.
        /// </summary>
        public TimeRange(long fromTicks, long tillTicks)
        {
            m_From = new DateTime(fromTicks);
            m_Till = new DateTime(tillTicks);
        }
    }
}
