/*
 * Keeps a name-to-element index in which each monitored element's name is unique. AddEntity
 * renames a newcomer with a numbered suffix when its name is taken, then subscribes to its
 * NameChanging and NameChanged events. NameChanging cancels a rename onto a name held by another
 * element, and NameChanged moves the index entry to the new key. RemoveEntity and
 * RemoveAllEntities drop entries and unsubscribe, and OnLoad re-attaches the handlers to every
 * indexed element.
 */
using System.Diagnostics;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    using System;
    using Siemens.Automation.PMC.Base.Datatypes.Events;
    using System.Collections.Generic;

    [Serializable]
    internal class UniqueNameController : ILifecycle
    {
        readonly Dictionary<string, ConfigurableElement> monitoredElements = new Dictionary<string, ConfigurableElement>(1000);

        public void AddEntity(ConfigurableElement entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (string.IsNullOrEmpty(entity.Name))
            {
                throw new ArgumentNullException("entity.Name");
            }

            // Adding the same element object twice throws. ContainsValue scans all entries, so
            // this check grows with the index.
            if (this.monitoredElements.ContainsValue(entity))
            {
                throw new ArgumentOutOfRangeException(entity.ToString());
            }

            string newName = entity.Name;
            int suffix = 0;

            // Suffixes start at 0. For example, if "Pump" and "Pump (0)" are taken, the new
            // element becomes "Pump (1)".
            while (this.monitoredElements.ContainsKey(newName))
            {
                newName = entity.Name + " (" + (suffix++) + ")";
            }

            // The handlers are attached only below, so this rename does not go through
            // OnEntityNameChanging or OnEntityNameChanged.
            if (entity.Name != newName)
            {
                entity.Name = newName;
            }

            this.monitoredElements.Add(entity.Name, entity);

            entity.NameChanging += OnEntityNameChanging;
            entity.NameChanged += OnEntityNameChanged;
        }

        /// <summary>
        /// Does nothing unless the element's current name is a key and the element is in the index.
        /// </summary>
        public void RemoveEntity(ConfigurableElement entity)
        {
            if (entity == null)
            {
                throw new ArgumentException("entity");
            }

            if (this.monitoredElements.ContainsKey(entity.Name)
                && this.monitoredElements.ContainsValue(entity))
            {
                this.monitoredElements.Remove(entity.Name);

                entity.NameChanging -= OnEntityNameChanging;
                entity.NameChanged -= OnEntityNameChanged;
            }
        }

        public void RemoveAllEntities()
        {
            foreach (ConfigurableElement element in this.monitoredElements.Values)
            {
                element.NameChanging -= OnEntityNameChanging;
                element.NameChanged -= OnEntityNameChanged;
            }

            this.monitoredElements.Clear();
        }

        /// <summary>
        /// Returns null when no element has that name.
        /// </summary>
        public ConfigurableElement GetEntityByName(string entityName)
        {
            ConfigurableElement element = null;
            this.monitoredElements.TryGetValue(entityName, out element);
            return element;
        }

        /// <summary>
        /// Moves the entry from the old key to the new one. Add would throw on an existing key,
        /// which OnEntityNameChanging prevents by refusing taken names.
        /// </summary>
        private void OnEntityNameChanged(object sender, NameChangedEventArgs args)
        {
            ConfigurableElement toChange = sender as ConfigurableElement;

            if (this.monitoredElements.ContainsKey(args.OldName)
                && this.monitoredElements.ContainsValue(toChange))
            {
                this.monitoredElements.Remove(args.OldName);
                this.monitoredElements.Add(args.NewName, toChange);
            }
        }

        /// <summary>
        /// Cancels only when the new name belongs to a different element; renaming an element to
        /// its own name passes.
        /// </summary>
        private void OnEntityNameChanging(object sender, NameChangingEventArgs args)
        {
            if (this.monitoredElements.ContainsKey(args.NewName) 
                && !ReferenceEquals(sender, this.monitoredElements[args.NewName]))
            {
                ((System.ComponentModel.CancelEventArgs)args).Cancel = true;
            }
        }

        /// <summary>
        /// Compiled out unless DEBUG is defined. It asserts that every key still equals its
        /// element's current name.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckConsistency()
        {
            foreach (KeyValuePair<string, ConfigurableElement> entry in monitoredElements)
            {
                Debug.Assert(entry.Key == entry.Value.Name, "Entry must be equal to the name of the element");
            }
        }

        #region ILifecycle Members

        /// <summary>
        /// Re-attaches the name handlers to every indexed element after a project load.
        /// </summary>
        public void OnLoad(Common.Entities.ProjectBase prj)
        {
            foreach (ConfigurableElement element in this.monitoredElements.Values)
            {
                element.NameChanging += OnEntityNameChanging;
                element.NameChanged += OnEntityNameChanged;
            }
        }

        #endregion
    }
}
