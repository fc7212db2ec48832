/*
 * Translates property edits made in the GUI into command objects built from the entity, the
 * property key and the new and previous values, and returns null whenever no command applies.
 * Three entry points cover panel views, measuring point slots and user management, and the user
 * management path reuses getUpdateCommand for User properties that are not group memberships.
 * getUpdateCommand first reads PropertyDictionary metadata to remap the key and culture, then
 * resolves the property by reflection through getPropInfo and picks the command type from the
 * property's type. No state is shared between calls, and everything is derived from the arguments
 * and the project container.
 */
using System;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;
using PropertySpec = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertySpec;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Reflection;
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Client.Base
{
    public static class CommandFactory
    {
        //for all propertyChange events that are inside of PanelViews
        public static CommandBase getUpdateCommand(Project project, ConfigurableElement entity, string propertyKey,
                                                   object newValue, object previousValue)
        {
            CommandBase updateCommand = null;
            // The default culture for localized text is the parent of the thread's culture, so a
            // thread running in de-DE yields the neutral culture de; a CultureAttribute below can
            // replace it.
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture.Parent;
            // Metadata is looked up by the entity's runtime type and the key; a null spec skips
            // all remapping and the key is used as given.
            PropertySpec propSpec = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.
                getPropertySpec(entity.GetType(), propertyKey);
            if (propSpec != null)
            {
                if (propSpec.Attributes != null && propSpec.Attributes.Count > 0)
                {
                    foreach (Attribute attribute in propSpec.Attributes)
                    {
                        // A CultureAttribute redirects the edit to another property and fixes the
                        // culture, and the break ends the scan so that later attributes cannot
                        // override that choice.
                        if (attribute is Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.CultureAttribute)
                        {
                            propertyKey =
                                ((Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.CultureAttribute) attribute).
                                    PropertyName;
                            cultureInfo =
                                ((Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.CultureAttribute) attribute).
                                    CultureInfo;
                            break;
                        }
                        // An EnumAttribute only redirects the key and the loop goes on, so with
                        // several of them the last one seen before any CultureAttribute decides
                        // the key.
                        if (attribute is Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.EnumAttribute)
                        {
                            propertyKey =
                                ((Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.EnumAttribute) attribute).
                                    PropertyName;
                            // The value is not used here, because it is only used in the place,
                            // where it is created (view-layer) and for this layer,
                            // the newValue and previousValue are the same (the enum)
                        }
                    }
                }
            }
            // Reflection lookup on the possibly remapped key; an unknown name gives null and the
            // method then returns null, as it also does for a read-only property.
            PropertyInfo pInfo = getPropInfo(entity, propertyKey);
            if (pInfo != null)
            {
                if (pInfo.CanWrite)
                {
                    // For enum-derived and bool properties, both values are passed through
                    // PropertyDictionary.getRawValue for the property's type before the generic
                    // update command is built.
                    if ((pInfo != null && pInfo.PropertyType.BaseType != null &&
                         pInfo.PropertyType.BaseType.Equals(typeof (Enum))) ||
                        (pInfo.PropertyType.Equals(typeof (bool)) && pInfo != null))
                    {
                        object newRawValue = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(pInfo.PropertyType,
                                                                                                newValue);
                        object previousRawValue = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(pInfo.PropertyType,
                                                                                                previousValue);
                        updateCommand = CmdUpdateProperty.Create(project, entity, propertyKey, newRawValue,
                                                                 previousRawValue, null);
                    }
                    else if (pInfo.PropertyType.Equals(typeof (PMC.Base.DOM.Framework.LocalizedText)))
                    {
                        // LocalizedText properties are updated through the Message's Text with the
                        // culture chosen above, so this branch requires the entity to be a Message
                        // and both values to be strings, or the casts throw InvalidCastException.
                        updateCommand = new CmdUpdateLocalizedText(((Message) entity).Text, cultureInfo,
                                                                   (string) newValue, (string) previousValue, null);
                    }
                    else
                    {
                        // All other writable properties get a CmdUpdateProperty with the values
                        // exactly as passed in.
                        updateCommand = CmdUpdateProperty.Create(project, entity, propertyKey, newValue, previousValue, null);
                    }
                }
            }
            return updateCommand;
        }

        //for all propertyChange events that are inside of SlotManagement
        public static CommandBase getCommandForSlotManagement(ProjectContainer projectContainer,
                                                              ConfigurableElement entity, string propertyKey,
                                                              object newValue, object previousValue)
        {
            CommandBase updateCommand = null;
            // Only a MeasuringPoint as the new value produces a command; anything else returns
            // null.
            if (newValue is MeasuringPoint)
            {
                // A point whose Name equals DBNull.Value's string form marks the slot as being
                // emptied, so the previous point, if there is one, is moved from its current slot
                // to None.
                if (((MeasuringPoint) newValue).Name == System.DBNull.Value.ToString())
                {
                    if (previousValue is MeasuringPoint)
                    {
                        MeasuringPointSlotEnum newSlot = MeasuringPointSlotEnum.None;
                        MeasuringPointSlotEnum oldSlot = ((MeasuringPoint) previousValue).Slot;
                        updateCommand = new CmdUpdateProperty.CmdSetMeasuringPointInSlot(projectContainer.Project,
                                                                                         (MeasuringPoint) previousValue,
                                                                                         propertyKey,
                                                                                         newSlot,
                                                                                         oldSlot,
                                                                                         null);
                    }
                }
                else
                {
                    // When assigning, the key is the slot's enum member name and is parsed
                    // case-sensitively; a key that names no MeasuringPointSlotEnum member makes
                    // Enum.Parse throw ArgumentException.
                    MeasuringPointSlotEnum newSlot =
                        (MeasuringPointSlotEnum)
                        Enum.Parse(typeof (MeasuringPointSlotEnum), propertyKey);
                    // The point's current slot is recorded as the old slot, so the command moves
                    // the point from wherever it is now into the slot named by the key.
                    MeasuringPointSlotEnum oldSlot = ((MeasuringPoint) newValue).Slot;
                    updateCommand = new CmdUpdateProperty.CmdSetMeasuringPointInSlot(projectContainer.Project,
                                                                                     (MeasuringPoint) newValue,
                                                                                     propertyKey,
                                                                                     newSlot,
                                                                                     oldSlot,
                                                                                     null);
                }
            }
            return updateCommand;
        }

        //for all propertyChange events that are inside of UserManagement
        public static CommandBase getCommandForUserManagement(ProjectContainer projectContainer,
                                                              ConfigurableElement entity, string propertyKey,
                                                              object newValue, object previousValue)
        {
            CommandBase updateCommand = null;

            // With a user management configuration present, edits become membership and right
            // commands; without one, only password changes are handled, directly on the server
            // session.
            if (projectContainer.ServerConnectorMng.UserManagementConfiguration != null)
            {
                Gui.Workbench.PanelViews.EnumAttribute eAttribute = null;
                Type entityType = entity.GetType();
                PropertySpec propSpec = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.
                    getPropertySpec(entityType, propertyKey);
                if (propSpec != null)
                {
                    if (propSpec.Attributes != null)
                    {
                        // There is no break here, so if several EnumAttributes are present the
                        // last one wins; its EnumValue is later read either as a group ID or as a
                        // UserRightEnum.
                        foreach (Attribute attribute in propSpec.Attributes)
                        {
                            if (attribute is Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.EnumAttribute)
                            {
                                eAttribute = (Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.EnumAttribute) attribute;
                            }
                        }
                    }
                }

                if (entity is User)
                {
                    UserGroup userGroup = null;
                    if (eAttribute != null)
                    {
                        // EnumValue is cast to int and used as the group ID; if the configuration
                        // finds no such group, the edit is treated as an ordinary User property.
                        userGroup = projectContainer.ServerConnectorMng.UserManagementConfiguration.GetUserGroup(
                            (int) eAttribute.EnumValue);
                    }

                    if (userGroup != null)
                    {
                        // Membership is read from the user's MemberOf keys before deciding, so a
                        // command is issued only when the requested state differs from the current
                        // one.
                        bool isUserOfUserGroup = ((User) entity).MemberOf.ContainsKey(userGroup.ID);
                        newValue = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(typeof (bool), newValue);
                        previousValue =
                            Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(
                                typeof (bool), previousValue);
                        // True while not a member adds, and false while a member removes; true
                        // while already a member, or false while not a member, returns null.
                        if (((bool) newValue) && (!isUserOfUserGroup))
                        {
                            updateCommand = new CmdAddUserToUserGroup(projectContainer.ServerConnectorMng.UserManagementConfiguration,
                                                                      (User) entity, userGroup, null);
                        }
                        else if (!((bool) newValue))
                        {
                            if (isUserOfUserGroup)
                            {
                                updateCommand = new CmdRemoveUserFromUserGroup(projectContainer.ServerConnectorMng.UserManagementConfiguration,
                                                                               (User) entity, userGroup, null);
                            }
                        }
                    }
                    else
                    {
                        // User edits not tied to a group go through the generic panel-view path.
                        updateCommand = getUpdateCommand(projectContainer.Project, entity, propertyKey, newValue,
                                                         previousValue);
                    }
                }
                else if (entity is UserGroup)
                {
                    UserRight userRights = null;
                    if (eAttribute != null)
                    {
                        // The right is built from the enum value; without an EnumAttribute no
                        // right exists and a UserGroup edit yields null, with no generic fallback
                        // as there is for User.
                        userRights = new UserRight((UserRightEnum) eAttribute.EnumValue);
                    }

                    if (userRights != null)
                    {
                        bool isUserRightOfUserGroup =
                            ((UserGroup) entity).Rights.ContainsKey(userRights.ID);
                        newValue = Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(typeof (bool), newValue);
                        previousValue =
                            Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyDictionary.getRawValue(
                                typeof (bool), previousValue);
                        // Same rule as for users: assign only when enabling a right the group
                        // lacks, and unassign only when disabling one it holds.
                        if (((bool) newValue))
                        {
                            if (!isUserRightOfUserGroup)
                            {
                                updateCommand = new CmdAssignUserRightToUserGroup(projectContainer.ServerConnectorMng.UserManagementConfiguration,
                                                                                  userRights, (UserGroup) entity, null);
                            }
                        }
                        else
                        {
                            if (isUserRightOfUserGroup)
                            {
                                updateCommand = new CmdUnAssignUserRightFromUserGroup(projectContainer.ServerConnectorMng.UserManagementConfiguration,
                                                                                      userRights, (UserGroup) entity,
                                                                                      null);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a configuration only a User's Password key is acted on: the change goes
                // straight to the server session, with previousValue as the old and newValue as
                // the new password, and no command is returned.
                if (entity is User && propertyKey == "Password")
                {
                    try
                    {
                        User user = (User) entity;
                        projectContainer.ServerConnectorMng.OnlineServer.ServerConnector.Session.ChangePassword(
                            user.Name, (string) previousValue, (string) newValue);
                    }
                    catch(PasswordNotGoodEnoughException passwordEx)
                    {
                        // A rejected password is reported through ExceptionService and swallowed,
                        // while any other exception from ChangePassword propagates to the caller.
                        ExceptionService.Show(passwordEx.Message);
                    }
                }
            }

            // Null for entity types other than User and UserGroup, for states that would not
            // change, and for the password path.
            return updateCommand;
        }

        //---------------------Helper Methods---------------------
        private static PropertyInfo getPropInfo(object target, string propertyName)
        {
            PropertyInfo propInfo = null;
            Type objType = target.GetType();
            // Type.GetProperty finds a public property by exact name on the runtime type and
            // returns null when none matches, which callers treat as nothing to update.
            propInfo = objType.GetProperty(propertyName);
            return propInfo;
        }
    }
}
