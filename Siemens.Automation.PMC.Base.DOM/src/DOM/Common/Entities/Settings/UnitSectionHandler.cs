/*
 * Configuration section that exposes its unit entries, through UnitCollection, as the section's
 * default collection.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    internal class UnitSectionHandler : ConfigurationSection
    {
        public UnitSectionHandler()
        { 
        }

       /// <summary>
       /// An empty name together with IsDefaultCollection lets entries sit directly inside the
       /// section element.
       /// </summary>
       [ConfigurationProperty("", IsDefaultCollection = true)]
        public UnitCollection UnitCollection
        {
            get { return (UnitCollection)this[""]; }
        }

       public static string SECTIONNAME = "Unit";
   }
}
