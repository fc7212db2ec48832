/*
 * Holds the colour and dash pattern used to draw one curve, as a serializable object whose
 * properties can be changed after construction.
 */
using System;
using System.Drawing.Drawing2D;

namespace Siemens.Automation.PMC.Base.Reporting.Datatypes
{
	/// <summary>
	/// Bundles the most important style attributes
	/// of a curve in a class
	/// </summary>
    [Serializable]
	public class CurveStyle
	{
		/// <summary>
		/// Stays black unless a constructor or the setter supplies another colour.
		/// </summary>
		private System.Drawing.Color theColor = System.Drawing.Color.Black;
		
		public System.Drawing.Color TheColor {
			get {
				return theColor;
			}
			set {
				theColor = value;
			}
		}
		
		/// <summary>
		/// When no constructor sets it, this keeps the enum's default value, DashStyle.Solid.
		/// </summary>
		private System.Drawing.Drawing2D.DashStyle theDashStyle;
		
		public System.Drawing.Drawing2D.DashStyle TheDashStyle {
			get {
				return theDashStyle;
			}
			set {
				theDashStyle = value;
			}
		}
		
		public CurveStyle()
		{
		}

        public CurveStyle(System.Drawing.Color inColor)
        {
            theColor = inColor;
        }

        /// <summary>
        /// Chains to the colour constructor first, so both values end up set.
        /// </summary>
        public CurveStyle(System.Drawing.Color inColor, DashStyle dashStyle)
            : this(inColor)
        {
            theDashStyle = dashStyle;
        }
	}
}
