using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using log4net;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Super class for all entities that have business rules
	/// </summary>
	[Serializable]
	public abstract class BusinessObject
	{
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private BrokenRules brokenRules;

		/// <summary>
		/// at the moment every business object should have at least one rule
		/// therefor there is a abstract method in BusinessObject<para/>
		/// in the constructor of BusinessObject this method will be called
		/// </summary>
		[NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected RulesList rulesToCheck = new RulesList();

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public BusinessObject()
		{
			// Created before the rule hooks run, so overrides that touch BrokenRules during
			// construction see a live instance.
			brokenRules = new BrokenRules( this );
			// Type rules are added before instance rules, so the list is always ordered type rules
			// first.
			AddTypeRules( rulesToCheck );
			AddInstanceRules( rulesToCheck );
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="from"></param>
		public BusinessObject(BusinessObject from) : this() { }
		#endregion

		#region methods

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Both fields are NonSerialized and come back null after deserialization, so they are
			// rebuilt here the same way the constructor builds them.
			rulesToCheck = new RulesList();
			brokenRules = new BrokenRules( this );

			AddTypeRules( rulesToCheck );
			AddInstanceRules( rulesToCheck );
		}

		#region usage of dynamic rules lists
		/// <summary>
		/// Add the to check rules during creation of this object.<para/>
		/// e.g.: <br/>
		/// <code>
		/// rulesToCheck.Add(MyAwsomeRule, "Name");
		/// </code>
		/// </summary>
		/// <param name="rulesToCheck"></param>
		/// <remarks>
		/// when the instance inherrits from ConfigurableElement. This method will not be called. <para/>
		/// use AddTypeRules instead
		/// </remarks>
		protected virtual void AddInstanceRules(RulesList rulesToCheck)
		{
		}

		/// <summary>
		/// Override this method for specific type rules.<para/>
		/// e.g.: <br/>
		/// <code>
		/// rulesToCheck.Add(MyAwsomeRule, "Name");
		/// </code>
		/// </summary>
		/// <param name="rulesToCheck"></param>
		protected virtual void AddTypeRules(RulesList rulesToCheck)
		{
		}
		#endregion

		/// <summary>
		/// force object to check its rules
		/// </summary>
		public void CheckRules()
		{
			CheckRules( false );
		}

		/// <summary>
		/// force object to check its rules and forces the change event
		/// </summary>
		/// <param name="forceEvent"></param>
		public void CheckRules(Boolean forceEvent)
		{
			// Member objects are checked first, so their broken rules are current before this
			// object synchronizes its own.
			foreach( BusinessObject businessObject in brokenRules.MemberBusinessObjects )
			{
				businessObject.CheckRules( forceEvent );
			}

			// An empty property name means every rule in rulesToCheck is evaluated.
			brokenRules.Synchronize( this.GetBrokenRules(), forceEvent );
		}

		public BrokenRules BrokenRules
		{
			get { return this.brokenRules; }
		}
		#endregion

        #region validation

        /// <summary>
        /// Get a collection of the rules that are broken.
        /// </summary>
        /// <returns></returns>
        protected ReadOnlyCollection<Rule> GetBrokenRules()
        {
            return GetBrokenRules(String.Empty);
        }

        /// <summary>
        /// Get a collection of the rules that are broken.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This implementation only returns rules associated with the supplied
        /// property.
        /// </remarks>
        protected ReadOnlyCollection<Rule> GetBrokenRules( String property )
        {
            // determine all possible rules
            List<Rule> rulesToCheckForProperty = new List<Rule>();

            // A rule matches when its PropertyName equals the given property, or always when the
            // property is empty.
            foreach (Rule checkRule in this.rulesToCheck)
                if (checkRule.PropertyName == property || property == String.Empty)
                {
                    // ValidateRule returns true when the rule holds, so a false result marks the
                    // rule as broken.
                    Boolean ruleBroken = !checkRule.ValidateRule( this );
                    if (ruleBroken)
                        rulesToCheckForProperty.Add( checkRule );
                }


            return rulesToCheckForProperty.AsReadOnly();
        }
        #endregion

        #region LOGGING
        private static readonly ILog logger = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        #endregion

    }
}
