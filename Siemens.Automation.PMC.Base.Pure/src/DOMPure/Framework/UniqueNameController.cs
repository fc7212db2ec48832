using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	/// <summary>
	/// The class supports unique names for configurable elements.
	/// </summary>
	[DataContract(Name = "UniqueNameController")]
	class UniqueNameController : ILifecycle
	{
		/// <summary>
		/// Contains all monitored entities. In the pattern Key (string): Name of the entity; Value (ConfigurableElement): Entity.
		/// </summary>
		[DataMember(Name = "UniqueNameControllerMonitoredElements")]
		private Dictionary<string, ConfigurableElement> monitoredElements = new Dictionary<string, ConfigurableElement>(1000);

		public UniqueNameController()
		{
		}

		/// <summary>
		/// Adds a entity to monitor. If the name of the given entity is 
		/// already in use, the name will be changed in a unique name.
		/// </summary>
		/// <param name="entity">The configurable element to supervise.</param>
		/// <exception cref="ArgumentNullException">Missing entity or missing name of the entity.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The entity is already monitored.</exception>
		public void AddEntity(ConfigurableElement entity)
		{
			if(entity == null)
				throw new ArgumentNullException("entity");

			if(String.IsNullOrEmpty(entity.Name))
				throw new ArgumentNullException("entity.Name");

			// An entity already monitored under any name is rejected, not renamed.
			if(this.monitoredElements.ContainsValue(entity))
				throw new ArgumentOutOfRangeException(entity.ToString());

			// The unique name is chosen and assigned before the handlers are attached, so this
			// controller's own handlers never see this rename.
			string newName = entity.Name;
			int index = 0;
			while(this.monitoredElements.ContainsKey(newName))
			{
				// The suffix is always built from the original name. For example, with "Pump" and
				// "Pump (0)" taken, the result is "Pump (1)".
				newName = entity.Name + " (" + (index ++) + ")";
			}
			// set name, if needed
			if(entity.Name != newName)
				entity.Name = newName;

			// actually add entity
			this.monitoredElements.Add(entity.Name, entity);
			// Data checking/adjustion... Event subscribtion
			entity.NameChanging += OnEntityNameChanging;
			entity.NameChanged += OnEntityNameChanged;

			// Compiled only in DEBUG builds because of the Conditional attribute; release builds
			// drop these calls.
			CheckConsistency();
		}

		/// <summary>
		/// Removes an entity from monitoring.
		/// </summary>
		/// <param name="entity">The entity to to supervise.</param>
		/// <exception cref="ArgumentException">Missing entity.</exception>
		public void RemoveEntity(ConfigurableElement entity)
		{
			if(entity == null)
				throw new ArgumentException("entity");

			// An entity that is not monitored is ignored without an error.
			if(this.monitoredElements.ContainsKey(entity.Name) &&
			   this.monitoredElements.ContainsValue(entity))
			{
				this.monitoredElements.Remove(entity.Name);
				entity.NameChanging -= OnEntityNameChanging;
				entity.NameChanged -= OnEntityNameChanged;
			}

			CheckConsistency();
		}

		/// <summary>
		/// Removes all entities from monitoring.
		/// </summary>
		public void RemoveAllEntities()
		{
			// Unsubscribing does not modify the dictionary, so iterating Values is allowed here;
			// Clear runs only after the loop.
			foreach(ConfigurableElement entity in monitoredElements.Values)
			{
				entity.NameChanging -= OnEntityNameChanging;
				entity.NameChanged -= OnEntityNameChanged;
			}
			this.monitoredElements.Clear();
		}

		/// <summary>
		/// Returns the corresponding entity for an entityName.
		/// </summary>
		/// <param name="entityName">The name of the entity.</param>
		/// <returns>The entity, or null, if the name doesn't exist.</returns>
		public ConfigurableElement GetEntityByName(string entityName)
		{
			ConfigurableElement result = null;
			// Returns null for an unknown name. A null name makes the dictionary throw
			// ArgumentNullException.
			this.monitoredElements.TryGetValue(entityName, out result);
			return result;
		}

		/// <summary>
		/// Called, if the name of a entity was changed.
		/// </summary>
		/// <param name="sender">The ConfigurableElement, whose name was changed.</param>
		/// <param name="args">Conatains old and new Names.</param>
		private void OnEntityNameChanged(object sender, NameChangedEventArgs args)
		{
			ConfigurableElement entity = sender as ConfigurableElement;

			// Re-keys the entry under the new name so that each key keeps equal to its entity's
			// Name.
			if(this.monitoredElements.ContainsKey(args.OldName) &&
			   this.monitoredElements.ContainsValue(entity))
			{
				this.monitoredElements.Remove(args.OldName);
				this.monitoredElements.Add(args.NewName, entity);
			}

			CheckConsistency();
		}

		/// <summary>
		/// Called, if the name of an entity will be changed.
		/// </summary>
		/// <param name="sender">The entity, whose name should be changed.</param>
		/// <param name="args">Conatains old and new Name, and a cancel-flag.</param>
		private void OnEntityNameChanging(object sender, NameChangingEventArgs args)
		{
			ConfigurableElement entity = sender as ConfigurableElement;
			
			// Vetoes a rename to a name held by another entity. Renaming to a name the sender
			// already holds is allowed.
			if(this.monitoredElements.ContainsKey(args.NewName))
				if(!object.ReferenceEquals(sender, this.monitoredElements[args.NewName]))
				args.Cancel = true;
		}

		/// <summary>
		/// Checks the consistency of the collection.
		/// </summary>
		[Conditional("DEBUG")]
		private void CheckConsistency()
		{
			//check consistency inside monitored elements
			foreach(KeyValuePair<string, ConfigurableElement> item in this.monitoredElements)
			{
				Debug.Assert(item.Key == item.Value.Name, "The collection is inconsistent", "Key: '" + item.Key + "' is not the same as the name: '" + item.Value.Name + "' of the entity: " + item.Value.ToString());
			}
		}


		#region ILifecycle Members

		/// <summary>
		/// Attaches the handlers again for every loaded element. Each call adds another
		/// subscription, so it must run once per load.
		/// </summary>
		public  void  OnLoad(ProjectBase prj)
		{
 			//reconnect events
			foreach (ConfigurableElement ce in monitoredElements.Values)
			{
				ce.NameChanging += OnEntityNameChanging;
				ce.NameChanged += OnEntityNameChanged;
			}
		}

		#endregion
	}
}
