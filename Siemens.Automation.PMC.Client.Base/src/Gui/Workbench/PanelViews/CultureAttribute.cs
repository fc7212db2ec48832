using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Attribut für die Sprache.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class CultureAttribute:Attribute
	{
        /// <summary>
        /// Constructor für die Cultur.
        /// </summary>
        public CultureAttribute(System.Globalization.CultureInfo cultureInfo, string propertyName)
		{
			// AllowMultiple lets one property carry an attribute per culture, each naming its own
			// target property.
			this.cultureInfo= cultureInfo;
			this.propertyName= propertyName;
		}
        /// <summary>
        /// CultureInfo.
        /// </summary>
		public System.Globalization.CultureInfo CultureInfo
		{
			get{return this.cultureInfo; }
		}
        /// <summary>
        /// Propertyname.
        /// </summary>
		public string PropertyName
		{
			get{return this.propertyName; }
		}
        /// <summary>
        /// CultureInfo.
        /// </summary>
		private System.Globalization.CultureInfo cultureInfo;
        /// <summary>
        /// Propertyname
        /// </summary>
		private string propertyName;
	}
}
