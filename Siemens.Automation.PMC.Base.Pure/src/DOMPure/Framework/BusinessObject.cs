using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Base for objects that check a list of business rules and publish broken ones through
    /// BrokenRules.
    /// </summary>
    [KnownType(typeof(ConfigurableElement))]
    [KnownType(typeof(Naming))]
    [DataContract(Name = "BusinessObject")]
    public
    abstract class
        BusinessObject
    {
        private static readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // BusinessObject will be cloned without brockenRules as this
        // will cause errors when fiering events in rule objects. 
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private BrokenRules brokenRules;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected RulesList rulesToCheck = new RulesList();

        public BusinessObject()
        {
            // brokenRules must exist before the virtual Add*Rules calls, which run before the
            // derived constructors, so overrides must not rely on derived fields.
            brokenRules = new BrokenRules(this);
            AddTypeRules(rulesToCheck);
            AddInstanceRules(rulesToCheck);
        }

        /// <summary>
        /// Wird für die ImplClone() Methode gebraucht
        /// </summary>
        public BusinessObject(BusinessObject from)
            : this()
        {
        }

        // call const since they are not called on derialization
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // DataContract deserialization skips constructors, so the fields are rebuilt here;
            // without this, rulesToCheck and brokenRules would stay null.
            rulesToCheck = new RulesList();
            brokenRules = new BrokenRules(this);
            AddTypeRules(rulesToCheck);
            AddInstanceRules(rulesToCheck);
        }

        protected virtual void AddInstanceRules(RulesList rulesToCheck)
        {
            // rules to check for broken rules go here 
        }

        protected virtual void AddTypeRules(RulesList rulesToCheck)
        {
            // rules to check for broken rules go here        
        }

        // Fires events in BrokenRulesHandler
        public void CheckRules()
        {
            CheckRules(false);
        }
        /// <summary>
        /// Member objects are checked first, so their state is current before this object's own
        /// broken rules are synchronized.
        /// </summary>
        public void CheckRules(bool forceEvent)
        {
            foreach (BusinessObject business in brokenRules.MemberBusinessObjects)
                business.CheckRules(forceEvent);

            brokenRules.Synchronize(GetBrokenRules(), forceEvent);
        }

        /// <summary>
        /// Get reference to the brokenRules collection for direct data access
        /// </summary>
        /// <returns>brokenRules</returns>
        public BrokenRules BrokenRules
        {
            get { return brokenRules; }
        }

        protected ReadOnlyCollection<Rule> GetBrokenRules()
        {
            return GetBrokenRules(string.Empty);
        }

        /// <summary>
        /// An empty property name means every rule is validated; otherwise only rules for that
        /// property.
        /// </summary>
        protected ReadOnlyCollection<Rule> GetBrokenRules(string property)
        {
            List<Rule> items = new List<Rule>();
            foreach (Rule item in rulesToCheck)
            {
                if (item.PropertyName == property || property == string.Empty)
                {
                    bool valid = item.ValidateRule(this);
                    if (!valid)
                    {
                        items.Add(item);
                    }
                }
            }
            return items.AsReadOnly();
        }
    }
}
