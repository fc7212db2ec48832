namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	using System;

	using System.Reflection;
	using System.Collections;

	/// <summary>
	/// This class is a rule whose validation is done by a delegate.
	/// </summary>
	/// <remarks>
	/// The propertyname is assigned to a DelegateValidate delegate, which represents the 
	/// validation method. This delegate is than called in the validation
	/// rule procedure.
	/// </remarks>
	[Serializable()]
	public class DelegateRule : Rule
	{
		#region constructor(s)

		/// <summary>
		/// Initializes a new instance of the DelegateRule class.
		/// </summary>
		/// <param name="brokenDescription">The description to use when the rule is broken.</param>
		/// <param name="ruleDelegate">The method to call if validation is neccessary.</param>
		public DelegateRule(
			string propertyName,
			string brokenDescription, 
			DelegateValidate ruleDelegate,
            string cachedDescription,
            RuleSeverity severity)
			: base(propertyName, brokenDescription, cachedDescription, severity)
		{
			// A null delegate is not rejected here and would fail only when ValidateRule is
			// called.
			this.RuleDelegate = ruleDelegate;			
		}
        
        public DelegateRule(
            string propertyName,
            string brokenDescription,
            DelegateValidate ruleDelegate,
            string cachedDescription)
            : this(propertyName, brokenDescription, ruleDelegate, cachedDescription, RuleSeverity.Error)
        {
        }
        
        /// <summary>
        /// The internal overloads pass an empty cached description, and the first one uses Error
        /// severity.
        /// </summary>
        internal DelegateRule(
            string propertyName,
            string brokenDescription,
            DelegateValidate ruleDelegate)
            : this(propertyName, brokenDescription, ruleDelegate, string.Empty, RuleSeverity.Error)
        {
        }

        internal DelegateRule(
            string propertyName,
            string brokenDescription,
            DelegateValidate ruleDelegate,
            RuleSeverity severity)
            : this(propertyName, brokenDescription, ruleDelegate, string.Empty, severity)
        {
        }
		#endregion

		#region properties
		protected virtual DelegateValidate RuleDelegate
		{
			get
			{
				return this.ruleDelegate;
			}
			set
			{
				this.ruleDelegate = value;
			}
		}
		#endregion

		#region methods

		/// <summary>
		/// If the validation function returns true, the rule validation
		/// returns true too. Otherwise, false is returned.
		/// </summary>
		/// <remarks>
		/// Uses the previously passed delegate to check the rule.
		/// </remarks>
		public override bool ValidateRule(object businnesObject)
		{
			// A true result means the rule holds; exceptions from the delegate propagate to the
			// caller.
			return this.RuleDelegate(businnesObject);
		}

		#endregion
		private DelegateValidate ruleDelegate;
	}

	/// <summary>
	/// This class is used to invoke properties using
	/// reflection.
	/// </summary>
	public class PropertyAccessor
	{
		#region fields

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
		#region methods

		/// <overloads>
		/// Sets the specified value to the object's property with the given name.
		/// </overloads>
		/// <summary>
		/// Sets the specified value to the object's property with the given name.
		/// </summary>
		/// <param name="target">The object to modify.</param>
		/// <param name="propertyName">The property to set.</param>
		/// <param name="value">The value to set.</param>
		public static void SetValue(object target, string propertyName, object value)
		{
		    try
		    {
		        // A null target, an unknown property name (info is null) or a type mismatch is
		        // logged at Info level and then rethrown to the caller.
		        Type targetType = target.GetType();

		        // GetProperty throws AmbiguousMatchException if several properties share the name,
		        // for example when an indexer overloads it.
		        PropertyInfo info = targetType.GetProperty(propertyName);
		        info.SetValue(target, value, null);
		    }
		    catch(Exception e)
		    {
                logger.Info(e.Message.ToString());
                throw;
                
            }
            
		}
        
        /// <summary>
        /// This method returns for a given target object the value of a desired property
        /// </summary>
        /// <param name="target">The target object which as the desired property</param>
        /// <param name="propertyName">The name of the property e.g. Name, Description, etc.</param>
        /// <returns>The object which is the value of the property</returns>
        public static object GetValue(object target, string propertyName)
		{
            object value = null;
            // Unlike SetValue, failures here are logged and swallowed, so null is returned for
            // both a missing property and a real null value.
            try
            {
                Type targetType = target.GetType();
                PropertyInfo info = targetType.GetProperty(propertyName);

                value = info.GetValue(target, null);
            }
            catch(Exception e)
            {
                logger.Info(e.Message.ToString());
                
            }
            return value;
		}

		/// <overloads>
		/// Gets an ArrayList of instances of the type PropertyInfo corresponding
        /// to the count of properties in the target parameter object.
        /// </overloads>
        /// <summary>
        /// This method returns an arraylist containing all properties of a given target object.
        /// </summary>
        /// <param name="target">An object fo ConfigurableElement.</param>
        /// <returns>An ArrayList containing all properties of the target object.</returns>
		public static ArrayList GetAllProperties(ConfigurableElement target)
		{
			ArrayList propertiesList = new ArrayList();
			System.Type info = target.GetType();

            // Only public instance properties are returned, inherited ones included.
            foreach (PropertyInfo pinfo in info.GetProperties())
            {
                propertiesList.Add(pinfo);
            }

			return propertiesList;
		}

		#endregion
	}
}
