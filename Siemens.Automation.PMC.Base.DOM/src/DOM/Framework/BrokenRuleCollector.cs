using System;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Collects broken rules of all objects in a project.
    /// </summary>
    [Serializable]
    public class BrokenRuleCollector
    {
        #region Events

        /// <summary>
        /// This event is fired when the BrokenRules of objects changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<BrokenRulesChangedEventArgs> BrokenRulesChanged;

        #endregion

        #region Member variables

        /// <summary>
        /// Holds one BrokenRules object per registered entity; GetBrokenRules walks it in
        /// registration order.
        /// </summary>
        private List<BrokenRules> brokenRulesList = new List<BrokenRules>();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public BrokenRuleCollector()
        {
        }

        /// <summary>
        /// Adds an entity (object) to the list of entities to be checked.
        /// The rules of the entity are checked and in the future any change of the rules of objects in the entity cause broken rules to be recalculated.
        /// </summary>
        /// <param name="entity">entity to be added.</param>
        public void AddEntity(ConfigurableElement entity)
        {
            // Formulas and messages are skipped, so they are never checked or reported on their
            // own; a formula's rules are checked through its owning measuring point.
            if (entity is EntityFormula || entity is Common.Entities.Message)
            {
                return;
            }

            //Add event for rules changed, add entity to list of broken rules object
            var brokenRules = entity.BrokenRules;
            // There is no duplicate check: adding the same entity twice subscribes twice, so each
            // of its changes is forwarded twice.
            this.brokenRulesList.Add(brokenRules);
            brokenRules.BrokenRulesChanged += this.OnBrokenRulesChanged;

            //Check the rules to get the broken rules for the added entity
            //setting forceCheck to avoid using any cached results of broken rules
            entity.CheckRules(true);
        }
        /// <summary>
        /// Removed an entity (object) from the list of entities that is checked fro broken rules.
        /// </summary>
        /// <param name="entity">entity to removed.</param>
        public void RemoveEntity(ConfigurableElement entity)
        {
            // Entities that were never added, including formulas and messages, are ignored here.
            if (this.brokenRulesList.Contains(entity.BrokenRules))
            {
                BrokenRules brokenRules = this.brokenRulesList[this.brokenRulesList.IndexOf(entity.BrokenRules)];
                // Remove broken rules raised on delete
                List<BrokenRule> oldRulesList = new List<BrokenRule>(brokenRules.GetBrokenRules());
                // A change event with no new rules and all current rules listed as old lets
                // listeners drop this entity's messages before it leaves the list.
                BrokenRulesChangedEventArgs ar = new BrokenRulesChangedEventArgs(new List<BrokenRule>(), oldRulesList);
                FireBrokenRulesChangedEvent(ar);

                // The handler is detached before the entity is removed, so later rule changes on a
                // deleted entity are no longer forwarded.
                brokenRules.BrokenRulesChanged -= this.OnBrokenRulesChanged;
                this.brokenRulesList.Remove(brokenRules);
            }
        }

        /// <summary>
        /// Catch the broken rules events from the BrokenRules objects
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="ar">Arguments of the event.</param>
        public void OnBrokenRulesChanged(Object sender, BrokenRulesChangedEventArgs ar)
        {
            this.FireBrokenRulesChangedEvent(ar);
        }

        protected void FireBrokenRulesChangedEvent(BrokenRulesChangedEventArgs ar)
        {
            // The delegate is copied to a local first, so a handler that unsubscribes during the
            // null check cannot cause a null call.
            EventHandler<BrokenRulesChangedEventArgs> eventHandler = this.BrokenRulesChanged;
            if (eventHandler != null)
            {
                eventHandler(this, ar);
            }
        }

        /// <summary>
        /// Returns all broken rules of the managed objects.
        /// </summary>
        /// <returns>A list of broken rules.</returns>
        public ReadOnlyCollection<BrokenRule> GetBrokenRules()
        {
            List<BrokenRule> elements = new List<BrokenRule>();
            foreach (BrokenRules brokenRules in this.brokenRulesList)
            {
                // The result is a snapshot; later rule changes do not show up in the returned
                // collection.
                elements.AddRange(brokenRules.GetBrokenRules());
            }

            return elements.AsReadOnly();
        }

        /// <summary>
        /// The list is not restored after deserialization; it is reset to empty, so entities must
        /// be added again to be tracked.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // reinitiate de unserialized stuff
            this.brokenRulesList = new List<BrokenRules>();
        }
    }
}
