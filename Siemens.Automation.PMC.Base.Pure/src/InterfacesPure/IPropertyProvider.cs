using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// A provider to manage a dictionary that holds all the configuration
    /// values of a device or device module. There are methods to act on configured
    /// values and methods to enumerate the available values. Internally all preswitched valued are
    /// mapped in the format of the prototypes. In order to have effect those preswitches
    /// have to be commited in the DCOM Service (DriverRuntime)
    /// </summary>
    public interface IPropertyProvider
    {
        /// <summary>
        /// Count of parameters in this set
        /// </summary>
        int ParameterCount { get; }

        /// <summary>
        /// Count of categories that have a minimum of one
        /// parameter in their scope.
        /// </summary>
        int CategoryCount { get; }

        CultureInfo CultureInfo
        {
            set;
            get;
        }

        /// <summary>
        /// Gets or sets the reference to the parameter set. This is meant to be the basis
        /// for the current property set.
        /// </summary>
        ParameterSet ParameterSet { get; set; }

        /// <summary>
        /// Gets the complete parameter object at the given name.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <returns>parameter</returns>
        Property GetParameter(string name);

        /// <summary>
        /// Checks if a parameter is in the parameter set and if it can be accessed to
        /// be configured.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="parameter">parameter</param>
        /// <returns>true, if parameter is accessible.</returns>
        bool TryGetParameter(string name, out Property parameter);

        /// <summary>
        /// Returns the enumerator Enumerator to iterate through the Parameters directory.
        /// 
        /// </summary>
        /// <param name="category">string representing the name of the different categories,
        ///  'HideCategory' has a special meaning because it ignores the category field completely</param>
        /// <returns>
        /// A custom enumerator to iterate through the Parameters. If the InfoProvider implements this method and 
        /// an invalid string parameter is passed an empty collection is returned.
        /// </returns>
        IEnumerator<Property> GetParametersByCategory(string category);

        /// <summary>
        /// Returns all the parameter from the parameter set.
        /// </summary>
        /// <returns>enumerator</returns>
        IEnumerator<Property> GetParameters();

        /// <summary>
        /// Gets a collection of available configuration categories.
        /// </summary>
        /// <returns>A collection of categories, where the key is the category name (unlocalized) and the 
        /// value is the in-app-resource key.</returns>
        IDictionary<string, string> GetCategories();

        /// <summary>
        /// For the given category name, the method returns
        /// the amount of parameter in that category.
        /// </summary>
        /// <param name="category">the category</param>
        int GetParameterCountByCategory(string category);

        /// <summary>
        /// Gets the online help for the category that can be shown to the user
        /// to help him with configuring the parameters in that category.
        /// </summary>
        /// <param name="category">e.g. General etc.</param>
        OnlineHelpInfo OnlineHelp(string category);

        /// <summary>
        /// Gets or sets a dictionary of parameter objects (copies).
        /// </summary>
        IDictionary<string, Property> Parameters  { get; set; }
        
        /// <summary>
        /// Sets the parameter to the set value.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="val">value of the parameter</param>
        void SetParameter(string name, string val);

        /// <summary>
        /// Sets the value of a parameter using a custom error handler.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="val">value of the paramter</param>
        /// <param name="errorHandler">the handler to use.</param>
        void SetParameter(string name, string val, IPropertyProviderErrorHandler errorHandler);

        /// <summary>
        /// Sets the value of a parameter.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="val">value of the parameter</param>
        void SetParameter(string name, object val);

        /// <summary>
        /// Sets the value of a parameter using a custom error handler.
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="val">value of the paramter</param>
        /// <param name="errorHandler">the handler to use.</param>
        void SetParameter(string name, object val, IPropertyProviderErrorHandler errorHandler);

        event EventHandler<ParameterProviderChangedEventArgs> ConfigurationChanged;

        event EventHandler<NameChangedEventArgs> NameChanged;
        event EventHandler<NameChangingEventArgs> NameChanging;
   }
}
