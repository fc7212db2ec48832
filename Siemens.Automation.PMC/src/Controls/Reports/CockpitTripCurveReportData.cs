/*
 * Holds the values for one trip curve report: a title, a chart bitmap, setting values kept as
 * strings, a flag and a protection mode value. Every member is a plain auto-property with no
 * checks, so callers may fill it in any order, and anything left unset stays null, false or the
 * enum's zero value.
 */
using System.Drawing;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// The report data class.
    /// </summary>
    public class CockpitTripCurveReportData
    {
        public string MLFB
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// The class only holds this Bitmap reference and never disposes it, so the code that
        /// creates the image must release it.
        /// </summary>
        public Bitmap ChartImage
        {
            get;
            set;
        }

        /// <summary>
        /// These setting values are stored as text, so any number formatting or units must be
        /// applied before they are assigned.
        /// </summary>
        public string In
        {
            get;
            set;
        }

        public string Ir
        {
            get;
            set;
        }

        public string Tr
        {
            get;
            set;
        }

        public string Tc
        {
            get;
            set;
        }

        public string Isd
        {
            get;
            set;
        }

        public string Tsd
        {
            get;
            set;
        }

        public string SCharacteristic
        {
            get;
            set;
        }

        public string LCharacteristic
        {
            get;
            set;
        }

        public string Ii
        {
            get;
            set;
        }

        public string IiARC
        {
            get;
            set;
        }

        public bool MMB300Used
        {
            get;
            set;
        }

        public ProtectionModeEnum MPE
        {
            get;
            set;
        }

    }
}
