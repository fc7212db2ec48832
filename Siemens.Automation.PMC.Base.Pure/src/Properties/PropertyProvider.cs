using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The error a parameter provider reports to its error handler.
	/// </summary>
	public enum ParameterErrorEnum
	{
		undefined,
		parameterNotFound,
		nameUsedAlready,
		parameterExistsAlready,
		nameNullOrEmpty,
		nameTooLong,
		nameContainsInvalidCharacters
	}

	/// <summary>
	/// Base of the parameter providers: the parameters of one configuration, read from the
	/// parameter set of its kind and kept by their name.
	/// </summary>
	[DataContract(Name = "PropertyProvider")]
	[KnownType(typeof(Property))]
	public abstract class PropertyProvider : IPropertyProvider
	{
		private const string NameParameter = "Name";

		[DataMember(Name = "Properties")]
		protected IDictionary<string, Property> m_Properties = new Dictionary<string, Property>();

		private IDictionary<string, string> categories = new Dictionary<string, string>();

		private CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

		protected PropertyProvider()
		{
		}

		/// <summary>
		/// The root of the property tree the parameters come from.
		/// </summary>
		protected PropertyRoot PropertyRoot { get; set; }

		public ParameterSet ParameterSet { get; set; }

		/// <summary>
		/// Reads the parameter set of the provider.
		/// </summary>
		protected abstract void Initialize();

		/// <summary>
		/// The path of the parameter set file of the given name: an XML file beside the assembly of
		/// the provider.
		/// </summary>
		protected string InitializeParameterSet(string parameterSetName)
		{
			string directory = Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
			return Path.Combine(directory, parameterSetName + ".xml");
		}

		/// <summary>
		/// Checks the dependencies between the parameters after a change.
		/// </summary>
		protected virtual void Checker()
		{
		}

		protected virtual void NotifyError(string name, object val, IPropertyProviderErrorHandler errorHandler, ParameterErrorEnum error)
		{
			if (errorHandler != null)
				errorHandler.Notify(error + ": " + name);
		}

		/// <summary>
		/// Collects the categories of the parameters.
		/// </summary>
		protected void RebuildCategoryList()
		{
			categories.Clear();
			foreach (Property property in m_Properties.Values)
			{
				if (!string.IsNullOrEmpty(property.CategoryText) && !categories.ContainsKey(property.CategoryText))
					categories.Add(property.CategoryText, property.CategoryText);
			}
		}

		public int ParameterCount
		{
			get { return m_Properties.Count; }
		}

		public int CategoryCount
		{
			get { return categories.Count; }
		}

		public virtual CultureInfo CultureInfo
		{
			get { return cultureInfo; }
			set { cultureInfo = value; }
		}

		public IDictionary<string, Property> Parameters
		{
			get { return m_Properties; }
			set { m_Properties = value; }
		}

		/// <summary>
		/// The parameter of the name; a name the provider does not hold throws KeyNotFoundException
		/// (the providers' checkers skip the checks of parameters their set lacks by it).
		/// </summary>
		public Property GetParameter(string name)
		{
			return m_Properties[name];
		}

		public bool TryGetParameter(string name, out Property parameter)
		{
			return m_Properties.TryGetValue(name, out parameter);
		}

		public IEnumerator<Property> GetParametersByCategory(string category)
		{
			foreach (Property property in m_Properties.Values)
			{
				if (property.CategoryText == category)
					yield return property;
			}
		}

		public IEnumerator<Property> GetParameters()
		{
			return m_Properties.Values.GetEnumerator();
		}

		public IDictionary<string, string> GetCategories()
		{
			return categories;
		}

		public int GetParameterCountByCategory(string category)
		{
			int count = 0;
			foreach (Property property in m_Properties.Values)
			{
				if (property.CategoryText == category)
					count++;
			}
			return count;
		}

		public virtual OnlineHelpInfo OnlineHelp(string category)
		{
			return new OnlineHelpInfo();
		}

		public void SetParameter(string name, string val)
		{
			SetParameter(name, val, null);
		}

		public void SetParameter(string name, string val, IPropertyProviderErrorHandler errorHandler)
		{
			Property parameter;
			if (!TryGetParameter(name, out parameter))
			{
				NotifyError(name, val, errorHandler, ParameterErrorEnum.parameterNotFound);
				return;
			}
			string errMsg;
			object value = parameter.ConvertFromString(val, out errMsg);
			if (errMsg != null)
			{
				if (errorHandler != null)
					errorHandler.Notify(errMsg);
				return;
			}
			SetParameter(name, value, errorHandler);
		}

		public void SetParameter(string name, object val)
		{
			SetParameter(name, val, null);
		}

		public void SetParameter(string name, object val, IPropertyProviderErrorHandler errorHandler)
		{
			Property parameter;
			if (!TryGetParameter(name, out parameter))
			{
				NotifyError(name, val, errorHandler, ParameterErrorEnum.parameterNotFound);
				return;
			}
			if (name == NameParameter)
			{
				string oldName = Convert.ToString(parameter.Value);
				string newName = Convert.ToString(val);
				if (string.IsNullOrEmpty(newName))
				{
					NotifyError(name, val, errorHandler, ParameterErrorEnum.nameNullOrEmpty);
					return;
				}
				if (NameChanging != null)
				{
					NameChangingEventArgs changing = new NameChangingEventArgs(oldName, newName);
					NameChanging(this, changing);
					if (changing.Cancel)
					{
						NotifyError(name, val, errorHandler, ParameterErrorEnum.nameUsedAlready);
						return;
					}
				}
				parameter.Value = val;
				if (NameChanged != null)
					NameChanged(this, new NameChangedEventArgs(oldName, newName));
			}
			else
			{
				parameter.Value = val;
			}
			Checker();
			OnConfigurationChanged(new ParameterProviderChangedEventArgs(true));
		}

		protected void OnConfigurationChanged(ParameterProviderChangedEventArgs e)
		{
			if (ConfigurationChanged != null)
				ConfigurationChanged(this, e);
		}

		public event EventHandler<ParameterProviderChangedEventArgs> ConfigurationChanged;

		public event EventHandler<NameChangedEventArgs> NameChanged;

		public event EventHandler<NameChangingEventArgs> NameChanging;
	}
}
