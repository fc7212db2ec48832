/*
 * Backs a property grid for one configurable element. Values shown are read from an internal
 * hashtable, and each edit becomes a command that runs through the active project's command
 * manager. The constructor takes the project container that is active at that moment, and Entity
 * must be set before edits arrive, or edits are only logged. After a command succeeds, the new
 * value is stored in the hashtable so that later reads return it. Release clears the hashtable and
 * releases any values that are themselves PropertyTable instances.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{

	/// <summary>
	///     Property collection that turns edited property values of a
	///     configurable element into commands of the active project.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	public class PropertyTable : PropertyCollection
	{

		/// <summary>
		///     Holds the values of our property collection.
		///     It is used to store values between property selections.
		/// </summary>
		private Hashtable propValues;

		///<summary>Holds the active project container</summary>
		private ProjectContainer activeProjectContainer;

		///<summary>Holds the element whose properties are shown</summary>
		private ConfigurableElement entity;

		#region Constructor / Destructor
		///<summary>Creates a new default PropertyTable</summary>
		public PropertyTable()
		{
			// The workbench main form must already exist here. Its active project container is
			// read once and is not refreshed later.
			MainForm mainForm = WorkbenchSingleton.Instance.WorkbenchView;
			propValues = new Hashtable();
			this.activeProjectContainer = mainForm.ActiveProjectContainer;
		}

		/// <summary>
		/// Method that releases all currently used resources
		/// </summary>
		public void Release()
		{
			// Values that are nested PropertyTable instances are released recursively before this
			// table is cleared.
			foreach (Object objectAsDictionaryEntry in propValues)
			{
				if (objectAsDictionaryEntry is DictionaryEntry)
				{
					PropertyTable propertyTable = ((DictionaryEntry)objectAsDictionaryEntry).Value as PropertyTable;
					if (propertyTable != null)
					{
						propertyTable.Release();
					}
				}
			}
			propValues.Clear();
			this.entity = null;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PropertyTable()
		{
			// The finalizer runs the same cleanup as an explicit Release call.
			Release();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Shows activeProjectContainer
		/// </summary>
		public ProjectContainer ActiveProjectContainer
		{
			get { return this.activeProjectContainer; }
		}

		/// <summary>
		/// Shows entity
		/// </summary>
		public ConfigurableElement Entity
		{
			get { return entity; }
			set { entity = value; }
		}
		#endregion

		#region Indexer
		/// <summary>
		/// Indexer 
		/// </summary>
		public object this[string key]
		{
			// A Hashtable returns null for a missing key instead of throwing, and the setter adds
			// a new key or overwrites an existing one.
			get { return propValues[key]; }
			set { propValues[key] = value; }
		}
		#endregion

		#region Callbacks
		/// <summary>
		///     Gets called when the value of a property is required.
		///     Can force a value to be returned from a data store or
		///     other source.
		/// </summary>
		protected override void OnGetValue(PropertySpecEventArgs e)
		{
			// Set the value from our wrapper to PropValues
			e.Value = propValues[e.Property.Key];
			// Call base
			base.OnGetValue(e);
		}

		/// <summary>
		///     Gives us a chance to tell the user if a value is not valid 
		///     or should not be saved via OnSetValue.
		/// </summary>
		protected override void OnSetValue(PropertySpecEventArgs e)
		{
			// If no branch below assigns a command, nothing is executed and the edited value is
			// not stored.
			Siemens.Automation.PMC.Base.DOM.Framework.CommandBase cmd = null;
			// Without an entity no command has a target, so the edit is dropped and only a warning
			// is logged.
			if (entity == null)
			{
				if (e.Property == null)
				{
					logger.Warn("PropertyTable doesn't have an entity PropertyKey. No command can be executed");
				}
				else
				{
					logger.Warn("PropertyTable doesn't have an entity PropertyKey = <" + e.Property.Key + ">. No command can be executed");
				}
				return;
			}

			#region Try (Producing CommandBase)
			try
			{
                // Enum.IsDefined with a string matches member names case-sensitively. A key that
                // equals a MeasuringPointSlotEnum name goes to slot management before the user
                // checks run.
                if (Enum.IsDefined(typeof(MeasuringPointSlotEnum), e.Property.Key))
                {
                    cmd = CommandFactory.getCommandForSlotManagement(this.activeProjectContainer, entity, e.Property.Key, e.Value, e.Property.PreviousValue);
                }
                else if (this.entity is User || this.entity is UserGroup)
                {
                    cmd = CommandFactory.getCommandForUserManagement(this.activeProjectContainer, entity, e.Property.Key, e.Value, e.Property.PreviousValue);
                }
                else
                {
                    // Medium and unit editors supply an integer ID, which must be a boxed int for
                    // the cast below to succeed.
                    if ((e.Property.EditorTypeName != null) &&
                    (e.Property.EditorTypeName.Equals(typeof(MediumTypeEditor).AssemblyQualifiedName) || e.Property.EditorTypeName.Equals(typeof(UnitTypeEditor).AssemblyQualifiedName)))
                    {
                        // If the medium tree is null, no node has the ID, or the node carries no
                        // data, cmd stays null and the edit is not applied.
                        if (this.entity.Project.MediumTree != null)
                        {
                            // Search the medium tree for the node with the selected ID
                            // and take the medium from its Data field
                            BaseNode resultNode =
                                this.entity.Project.MediumTree
                                .GetNodeWithDataID((int)(e.Value));
                            if (resultNode != null)
                            {
                                // The stored value becomes the medium object itself instead of its
                                // ID.
                                e.Value = resultNode.Data;
                                if (e.Value != null)
                                {
                                    cmd = CommandFactory.getUpdateCommand(this.activeProjectContainer.Project, entity, e.Property.Key, e.Value, e.Property.PreviousValue);
                                }
                            }
                        }
                    }
                    else if ((e.Property.EditorTypeName != null) &&
                        (e.Property.EditorTypeName.Equals(typeof(MessageCategoryEditor).AssemblyQualifiedName)))
                    {
                        // The configured categories are searched by ID. If none matches, e.Value
                        // keeps the raw ID and the update command is still built with it.
                        MessageCategories mc = entity.Project.MessageCategories;
                        ReadOnlyDictionary<int, MessageCategory> readOnlyDict = mc.ConfiguredMessageCategories;
                        foreach (MessageCategory item in readOnlyDict.Values)
                        {
                            if (((ConfigurableElement)item).ID == (int)e.Value)
                            {
                                e.Value = item;
                                break;
                            }
                        }
                        cmd = CommandFactory.getUpdateCommand(this.activeProjectContainer.Project, entity, e.Property.Key, e.Value, e.Property.PreviousValue);
                    }
                    else
                    {
                        // All other properties pass the edited value on unchanged.
                        cmd = CommandFactory.getUpdateCommand(this.activeProjectContainer.Project, entity, e.Property.Key, e.Value, e.Property.PreviousValue);
                    }
                }
                
			}
			catch (Exception er)
			{
				// A failure while building the command is reported and then rethrown, so the
				// caller sees it and nothing is executed.
				ExceptionService.HandleException(er);
				throw;
			}
			#endregion
			
            #region Try (Executing CommandBase)
			if (cmd != null)
			{
				try
				{
					// The steps after this call in the try block run only if the command executes
					// without throwing.
					activeProjectContainer.Project.CommandManager.ExecuteCommand(cmd);
                    if ((e.Property.EditorTypeName != null) &&
                        (e.Property.EditorTypeName.Equals(typeof(MediumTypeEditor).AssemblyQualifiedName)))
                    {
                        // After a medium change, an entity that is not yet downloaded and not
                        // referenced by a link gets its Unit reset to a NullWorkUnit. Unit editor
                        // changes skip this step.
                        if (entity is MeasuringPointBase)
                        {
                            if ((!entity.Downloaded) &&
                                (!entity.IsUsedByType(typeof(MeasuringPointBaseLink))))
                            {
                                ((MeasuringPointBase)entity).Unit = new NullWorkUnit();
                            }
                        }
                        else if ((entity is SupplierAgreement) &&
                            (!entity.Downloaded) &&
                            (!entity.IsUsedByType(typeof(SupplyAgreementLink))))
                        {
                            (entity as SupplierAgreement).Unit = new NullWorkUnit();
                        }
                    }
					// The value is stored only after success, so a failed edit leaves the earlier
					// value in place. For medium and category edits the stored value is the
					// resolved object, not the ID.
					propValues[e.Property.Key] = e.Value;
					// Refresh our properties
					base.OnSetValue(e);
				}
				catch (TargetInvocationException er)
				{
					// For a wrapped exception, the inner exception type decides the message. A
					// duplicate-name error inserts the rejected value into the resource text's
					// placeholder.
					if (er.InnerException is EntityNameException)
					{
						String message = Siemens.Automation.PMC.Properties.Resources.expDuplicateObjectName;
						String formattedException = String.Format(message, e.Value);
						ExceptionService.HandleException(er.InnerException);
						ExceptionService.Show(formattedException);
					}
					else if (er.InnerException is PMCException)
					{
						// Other product exceptions show their own message text.
						ExceptionService.Show(er.InnerException.Message);
					}
					else
					{
                        // Any other inner exception gets the generic invalid-property message,
                        // with the inner message as details when an inner exception exists.
                        string messBrachet = null;
                        if (er.InnerException != null)
                        {
                            messBrachet = er.InnerException.Message;
                        }

                        string mess = Siemens.Automation.PMC.Properties.Resources.expPropertyIsNotValid;
                        string formattedException = String.Format(mess);

                        if (messBrachet != null)
                        {
                            ExceptionService.ShowMessageAndDetails(formattedException, messBrachet, er.InnerException, false);
                        }
                        else
                        {
                            ExceptionService.Show(formattedException);
                        }
					}
				}
				catch (PMCException er)
				{
					// A PMCException thrown directly shows its message. Exceptions of other types
					// are not caught here and propagate to the caller.
					ExceptionService.Show(er.Message);
				}
			}
			#endregion
		}

		#endregion Callbacks

		#region fields

		/// <summary>
		/// One log4net logger is shared by all instances and is named after the declaring type.
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion fields
	}
}
