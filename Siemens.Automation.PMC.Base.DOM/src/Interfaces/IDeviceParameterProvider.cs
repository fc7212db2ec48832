using System.Collections.Generic;
using System.Globalization;

using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Provider for an IDeviceParameter
	/// </summary>
	public interface IDeviceParameterProvider
	{
		/// <summary>
		/// Amount of parameters
		/// </summary>
		int ParameterCount { get; }
		/// <summary>
		/// Amount of categories
		/// </summary>
		int CategoryCount { get; }
		/// <summary>
		/// The language in which parameter name and description are to be presented
		/// </summary>
		CultureInfo CultureInfo { get; set; }
        /// <summary>
        /// Returns a single parameter
        /// </summary>
        /// <param name="name">
        /// the name of the parameter
        /// </param>
        /// <returns>
        /// the parameter with the given name
        /// </returns>
        IDeviceParameter GetParameter(string name);
 
        /// <summary>
        /// Try to get a single parameter
        /// </summary>
        /// <param name="name">
        /// the name of the parameter
        /// </param>
        /// <param name="parameter">
        /// the found parameter or null
        /// </param>
        /// <returns>
        /// true if found, false otherwise
        /// </returns>
        bool TryGetParameter(string name, out IDeviceParameter parameter);
		/// <summary>
		/// Returns the parameters by categories
		/// </summary>
		/// <returns>the parameters</returns>
		IEnumerator<IDeviceParameter> GetParametersByCategory(string category);
		/// <summary>
		/// Returns the parameters
		/// </summary>
		/// <returns>the parameters</returns>
		IEnumerator<IDeviceParameter> GetParameters();
		/// <summary>
		/// Returns the parameter categories
		/// </summary>
		/// <returns>the categories</returns>
		IDictionary<string, string> GetCategories();
		/// <summary>
		/// Returns the amount of parameters in the given category
		/// </summary>
		/// <param name="category">The category</param>
		/// <returns>The amount of parameters</returns>
		int GetParameterCountByCategory(string category);
		/// <summary>
		/// Provides access to the project specific online help
		/// </summary>
		/// <param name="category">the parameter category</param>
		/// <returns>the online help info</returns>
		OnlineHelpInfo OnlineHelp(string category);
		/// <summary>
		/// Sets the value of the specified parameter. 
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="val">The new value for the parameter as string</param>
		void SetParameter(string name, string val);
		/// <summary>
		/// This overload reports invalid input through the handler instead of leaving it to the
		/// caller.
		/// </summary>
		void SetParameter(string name, string val, IDeviceParameterProviderErrorHandler errorHandler);
		/// <summary>
		/// Sets the value of the specified parameter. 
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="val">The new value for the parameter</param>
		void SetParameter(string name, object val);
		/// <summary>
		/// Same as above for object values: errors go through the handler.
		/// </summary>
		void SetParameter(string name, object val, IDeviceParameterProviderErrorHandler errorHandler);
		/// <summary>
		/// Notifies about configuration changes
		/// </summary>
		event System.EventHandler<ParameterProviderChangedEventArgs> ConfigurationChanged;
		/// <summary>
		/// Raised when the name of the device is changed
		/// </summary>
		event System.EventHandler<NameChangedEventArgs> NameChanged;
		/// <summary>
		/// Raised when the name of the device is changing
		/// </summary>
		event System.EventHandler<NameChangingEventArgs> NameChanging;
	}
}
