namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This filter returns a match if the node is a specific type
    /// </summary>
    public class FilterForType : IConfigurableElementFilter
    {
        /// <summary>
        /// The list is copied from the constructor argument, so later changes to the caller's list
        /// do not affect the filter.
        /// </summary>
        private List<Type> types = new List<Type>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterForType"/> class.
        /// </summary>
        /// <param name="types">The types.</param>
        public FilterForType( IList<Type> types )
        {
            // AddRange throws ArgumentNullException for a null list. An empty list gives a filter
            // that never matches.
            this.types.AddRange( types );
        }

        /// <summary>
        /// Returns true if the node is any of the configured types
        /// </summary>
        public bool IsMatch( ConfigurableElement configurableElement )
        {
            // A null element is rejected, even when no types are configured.
            if ( configurableElement == null )
            {
                throw new ArgumentNullException( "configurableElement" );
            }

            // The first type that the element stands for ends the search, so the order of the
            // types and any duplicates do not change the result.
            foreach ( Type type in types )
            {
                if ( configurableElement.DoesStandFor( type ) )
                {
                    return true;
                }
            }

            return false;
        }
    }
}
