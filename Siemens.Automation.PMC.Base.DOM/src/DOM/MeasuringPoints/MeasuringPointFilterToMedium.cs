/*
 * Filters configurable elements down to measuring points of allowed types that use one particular
 * medium instance. The constructor checks that every listed type is MeasuringPointBase or derives
 * from it, then hands the list to FilterForType. IsMatch runs that type filter first and only then
 * compares media.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// A filter keeping only matching measuring points.
    /// Generic ConfigurableElements are discarded.
    /// </summary>
    public class MeasuringPointFilterToMedium : IConfigurableElementFilter
    {
        private FilterForType mpTypeFilter;
        private Medium medium;
        public MeasuringPointFilterToMedium(IList<Type> types, Medium medium)
        {
            if(types == null)
            {
                throw new ArgumentNullException("types");
            }
            if(medium == null)
            {
                throw new ArgumentNullException("medium");
            }
            // An empty list passes this loop, and the first wrong type stops construction with
            // ArgumentOutOfRangeException.
            foreach (Type type in types)
            {
                if (type != typeof(MeasuringPointBase) && !type.IsSubclassOf(typeof(MeasuringPointBase)))
                {
                    throw new ArgumentOutOfRangeException(type + " is not a subclass of " + typeof(MeasuringPointBase).ToString());
                }
            }
            this.mpTypeFilter = new FilterForType(types);
            this.medium = medium;
        }

        #region IConfigurableElementFilter Members
        /// <summary>
        /// checks whether the configurableElement matches
        /// </summary>
        /// <param name="configurableElement">the element beeing checked</param>
        /// <returns>true if matching, false otherwise</returns>
        public bool IsMatch(ConfigurableElement configurableElement)
        {
            if(configurableElement == null)
            {
                throw new ArgumentNullException("configurableElement");
            }
            if(!this.mpTypeFilter.IsMatch(configurableElement))
            {
                return false;
            }
            MeasuringPointBase mp = configurableElement as MeasuringPointBase;
            // Elements that passed the type filter but are not measuring points are discarded
            // here.
            if(mp == null)
            {
                return false;
            }
            // Compared by reference, not by ID or PMCEquals, so a medium copy with the same ID
            // does not match, and a point with no medium never matches the non-null filter medium.
            if(ReferenceEquals(mp.Medium, medium))
            {
                return true;
            }
            return false;
        }
        #endregion IConfigurableElementFilter Members
    }
}
