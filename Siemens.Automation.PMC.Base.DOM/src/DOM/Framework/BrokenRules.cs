/*
 * Tracks the validation rules currently broken on one business object and on the business objects
 * attached to it as members. Each change is reported through BrokenRulesChanged with lists of
 * added and removed entries. Synchronize reconciles own rules against the full list of currently
 * broken rules. Member rules arrive through each member's own event and are rewrapped so the
 * parent appears as their owner. Members are attached with AddMemberBrokenRules and detached with
 * RemoveMemberBrokenRules, which reports all of the member's rules as removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Summary description for BrokenRules.
    /// </summary>
    [Serializable]
    public sealed class BrokenRules
    {
        private BusinessObject parent;

        /// <summary>
        /// Own broken rules keyed by rule, so each rule appears at most once.
        /// </summary>
        private Dictionary<Rule, BrokenRule> ownBrokenRules =
            new Dictionary<Rule, BrokenRule>();

        /// <summary>
        /// For each member, maps the member's broken rule to the wrapper created for the parent.
        /// The wrapper is what the parent's listeners see.
        /// </summary>
        private Dictionary<BusinessObject, Dictionary<BrokenRule, BrokenRule>> memberBrokenBules =
            new Dictionary<BusinessObject, Dictionary<BrokenRule, BrokenRule>>();

        public BrokenRules(BusinessObject parent)
        {
            this.parent = parent;
        }

        private event EventHandler<BrokenRulesChangedEventArgs> _brokenRulesChanged;
        /// <summary>
        /// Subscriptions are changed under a lock on this instance.
        /// </summary>
        public event EventHandler<BrokenRulesChangedEventArgs> BrokenRulesChanged
        {
            add
            {
                lock (this)
                {
                    this._brokenRulesChanged +=
                        value;
                }
            }
            remove
            {
                lock (this)
                {
                    this._brokenRulesChanged -=
                        value;
                }
            }
        }
        /// <summary>
        /// The parent, not this collection, is passed as sender.
        /// </summary>
        private void FireBrokenRulesChangedEvent(
            List<BrokenRule> brokenRulessAdded,
            List<BrokenRule> brokenRulessRemoved)
        {
            if (this._brokenRulesChanged != null)
            {
                this._brokenRulesChanged(
                    this.parent,
                    new BrokenRulesChangedEventArgs(
                    brokenRulessAdded,
                    brokenRulessRemoved));
            }
        }

        public ICollection<BusinessObject> MemberBusinessObjects
        {
            get
            {
                List<BusinessObject> businessObjects = new List<BusinessObject>();
                foreach (BusinessObject b in this.memberBrokenBules.Keys)
                {
                    businessObjects.Add(b);
                }
                return businessObjects;
            }
        }

        internal void RemoveMemberBrokenRules(BusinessObject obj)
        {
            if (obj == null)
            {
                return;
            }
            if (this.memberBrokenBules.ContainsKey(obj) == false)
            {
                return;
            }

            obj.BrokenRules._brokenRulesChanged -=
                new EventHandler<BrokenRulesChangedEventArgs>(OnMemberBrokenRulesChanged);

            Dictionary<BrokenRule, BrokenRule> currentBrokenRules =
                this.memberBrokenBules[obj];

            // Listeners are told only when the member had broken rules, and the added list stays
            // empty.
            if (currentBrokenRules.Count > 0)
            {
                List<BrokenRule> brokenRulesAdded = new List<BrokenRule>();
                List<BrokenRule> brokenRulesRemoved = new List<BrokenRule>();
                foreach (KeyValuePair<BrokenRule, BrokenRule> br in currentBrokenRules)
                {
                    brokenRulesRemoved.Add(br.Value);
                }
                this.FireBrokenRulesChangedEvent(brokenRulesAdded, brokenRulesRemoved);
            }

            this.memberBrokenBules.Remove(obj);
        }
        internal void AddMemberBrokenRules(BusinessObject obj)
        {
            Dictionary<BrokenRule, BrokenRule> currentBrokenRules =
                new Dictionary<BrokenRule, BrokenRule>();

            // Dictionary.Add throws ArgumentException if the member is already attached.
            this.memberBrokenBules.Add(obj, currentBrokenRules);

            obj.BrokenRules._brokenRulesChanged +=
                new EventHandler<BrokenRulesChangedEventArgs>(OnMemberBrokenRulesChanged);

            // Checks the member's rules after subscribing, so the events it fires reach
            // OnMemberBrokenRulesChanged and fill the dictionary created above.
            obj.CheckRules(true);
        }

        private void SynchronizeMemberBrokenRules(
            BusinessObject obj,
            ReadOnlyCollection<BrokenRule> rulesToBeAdded,
            ReadOnlyCollection<BrokenRule> rulesToBeRemoved)
        {
            // Nothing is looked up or fired when both lists are empty.
            if (rulesToBeAdded.Count > 0 || rulesToBeRemoved.Count > 0)
            {
                Dictionary<BrokenRule, BrokenRule> currentBrokenRules =
                    this.memberBrokenBules[obj];

                List<BrokenRule> brokenRulesAdded = new List<BrokenRule>();
                List<BrokenRule> brokenRulesRemoved = new List<BrokenRule>();

                BrokenRule br;

                foreach (BrokenRule ra in rulesToBeAdded)
                {
                    // Rules already known are skipped, so duplicates sent by a forced event are
                    // not wrapped twice.
                    if (currentBrokenRules.ContainsKey(ra) == false)
                    {
                        br = new BrokenRule(this.parent, ra.Rule, ra);
                        currentBrokenRules.Add(ra, br);
                        brokenRulesAdded.Add(br);
                    }
                }

                foreach (BrokenRule rr in rulesToBeRemoved)
                {
                    // Removed rules are looked up with the indexer, so each one must have been
                    // recorded earlier.
                    brokenRulesRemoved.Add(currentBrokenRules[rr]);
                    currentBrokenRules.Remove(rr);
                }

                this.FireBrokenRulesChangedEvent(brokenRulesAdded, brokenRulesRemoved);
            }
        }

        //this event method should be private, but then it is no longer
        //part of the event contract
        public void OnMemberBrokenRulesChanged(
            Object sender,
            BrokenRulesChangedEventArgs ar)
        {
            // The sender is cast to BusinessObject; it is the member whose rules changed.
            this.SynchronizeMemberBrokenRules(
                (BusinessObject)sender,
                ar.BrokenRulessAdded,
                ar.BrokenRulessRemoved);
        }

        private void Add(Rule rule)
        {
            this.ownBrokenRules.Add(rule, new BrokenRule(this.parent, rule));
        }
        private void Remove(Rule rule)
        {
            this.ownBrokenRules.Remove(rule);
        }
        private void Clear()
        {
            this.ownBrokenRules.Clear();
        }
        /// <summary>
        /// Replaces the own rules with fresh BrokenRule entries without firing any event.
        /// </summary>
        private void Set(ReadOnlyCollection<Rule> rules)
        {
            this.Clear();
            foreach (Rule rule in rules)
            {
                this.Add(rule);
            }
        }

        /// <summary>
        /// Own rules come first, followed by each member's wrappers.
        /// </summary>
        private void GetBrokenRules(out List<BrokenRule> brokenRules)
        {
            brokenRules = new List<BrokenRule>();
            foreach (BrokenRule ownBrokenRule in this.ownBrokenRules.Values)
            {
                brokenRules.Add(ownBrokenRule);
            }

            foreach (Dictionary<BrokenRule, BrokenRule> brokenRuless in
                this.memberBrokenBules.Values)
            {
                foreach (BrokenRule br in brokenRuless.Values)
                {
                    brokenRules.Add(br);
                }
            }
        }
        public ReadOnlyCollection<BrokenRule> GetBrokenRules()
        {
            List<BrokenRule> brokenRules;
            this.GetBrokenRules(out brokenRules);
            return brokenRules.AsReadOnly();
        }

        /// <summary>
        /// Compares the given rules, which are the currently broken ones, with ownBrokenRules.
        /// Missing rules are added as new entries, stale ones are removed, and one event reports
        /// both. Example: holding {A, B} and given {B, C} yields added [C] and removed [A]; given
        /// {A, B}, nothing fires unless forceEvent is set.
        /// </summary>
        internal void Synchronize(
            ReadOnlyCollection<Rule> rules,
            bool forceEvent)
        {
            List<BrokenRule> brokenRulesAdded = new List<BrokenRule>();
            List<BrokenRule> brokenRulesRemoved = new List<BrokenRule>();

            //this is needed as I can't otherwise be sure that the
            //user is notified of the current broken rule. This means that
            //I might send duplicates, but that should be okay
            if (forceEvent == true)
            {
                // With forceEvent, all current own and member rules are first sent as added. The
                // list is then cleared for the reconciliation below.
                this.GetBrokenRules(out brokenRulesAdded);
                this.FireBrokenRulesChangedEvent(brokenRulesAdded, brokenRulesRemoved);
                brokenRulesAdded.Clear();
            }
            List<Rule> rulesToBeAdded = new List<Rule>();
            foreach (Rule r in rules)
            {
                if (this.ownBrokenRules.ContainsKey(r) == false)
                {
                    rulesToBeAdded.Add(r);
                }
            }

            List<Rule> rulesToBeRemoved = new List<Rule>();
            foreach (KeyValuePair<Rule, BrokenRule> kvp in this.ownBrokenRules)
            {
                // Contains on the read-only collection scans it linearly for each held rule.
                if (rules.Contains(kvp.Key) == false)
                {
                    rulesToBeRemoved.Add(kvp.Key);
                }
            }

            if (rulesToBeAdded.Count > 0 || rulesToBeRemoved.Count > 0)
            {
                BrokenRule br;
                foreach (Rule r in rulesToBeAdded)
                {
                    br = new BrokenRule(this.parent, r);
                    brokenRulesAdded.Add(br);
                    this.ownBrokenRules.Add(r, br);
                }

                foreach (Rule r in rulesToBeRemoved)
                {
                    brokenRulesRemoved.Add(this.ownBrokenRules[r]);
                    this.ownBrokenRules.Remove(r);
                }
                this.FireBrokenRulesChangedEvent(brokenRulesAdded, brokenRulesRemoved);
            }
        }
    }
}
