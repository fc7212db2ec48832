/*
 * Bundles the changes caused by a device configuration change into one undoable tree-model
 * command. The constructor reads the event flags and prepares child commands up front. It builds a
 * property update for the new configuration value when UpdateConfiguration is set. It also builds
 * one clone-and-create-node command per raw measuring point of the device configuration when
 * CreateDefaultMeasuringPoints is set. Execute runs these children in that order and records each
 * one for rollback, and UnExecute removes the cloned measuring points before undoing the property
 * update.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdUpdateDeviceConfiguration : CmdTreeModel
    {
        #region Fields

        static ResourceText typeName = new ResourceText("CmdUpdateDeviceConfiguration");

        /// <summary>
        /// Stays null unless the event flags request UpdateConfiguration; Execute and UnExecute
        /// check for null before using it.
        /// </summary>
        private CmdUpdateProperty cmdUpdateConfigurationString;

        private Device device;

        /// <summary>
        /// Filled in the constructor with one entry per raw measuring point. It stays empty when
        /// default measuring points are not requested or the raw set is empty, and the Execute and
        /// UnExecute loops then do nothing.
        /// </summary>
        private List<CmdCloneElementAndCreateNode> cmdCloneDefaultMPs = new List<CmdCloneElementAndCreateNode>();

        #endregion
        #region Constructors

        public CmdUpdateDeviceConfiguration(ProjectBase projectBase, Device device,
            DeviceConfigurationChangedEventArgs deviceConfigurationChangeEventArgs,
            TreeModel treeModel, BaseNode destinationParentNode,
            object navigationObject) : base(treeModel, true, navigationObject)
        {
            if (projectBase == null)
                throw new ArgumentNullException("projectBase");
            if (device == null)
                throw new ArgumentNullException("device");
            if (deviceConfigurationChangeEventArgs == null)
                throw new ArgumentNullException("deviceConfigurationChangeEventArgs");
            if (treeModel == null)
                throw new ArgumentNullException("treeModel");
            if (destinationParentNode == null)
                throw new ArgumentNullException("destinationParentNode");

            this.device = device;

            // Flags is a bit set: masking with one flag and comparing to zero tests that single
            // bit, so one event can request both the property update and the default measuring
            // points.
            if ((deviceConfigurationChangeEventArgs.Flags & DeviceConfigurationChangedFlags.UpdateConfiguration) != 0)
                this.cmdUpdateConfigurationString = CmdUpdateProperty.Create(projectBase, device,
                    deviceConfigurationChangeEventArgs.propertyName,
                    deviceConfigurationChangeEventArgs.NewValue,
                    deviceConfigurationChangeEventArgs.OldValue,
                    navigationObject);

            // Both conditions must hold: the flag asks for defaults, and the device configuration
            // must define at least one raw measuring point, otherwise no clone commands are built
            // at all.
            if ((deviceConfigurationChangeEventArgs.Flags & DeviceConfigurationChangedFlags.CreateDefaultMeasuringPoints) != 0 &&
                device.DeviceConfig.RawMeasuringPoints.Count > 0)
            {
                // A device that already has assigned measuring points makes the whole constructor
                // throw, so no partially built command is returned.
                if (device.AssignedMeasuringPoints.Count > 0)
                {
                    // In this case we would have to unassign existing measuring poitns, then remove these measuring
                    // points and then create new dependent measuring points by cloning the newly defined measuring
                    // points.
                    throw new NotSupportedException();
                }

                // Each raw configuration becomes a fresh MeasuringPoint that acts only as a
                // template; the clone command built below is what places a node under
                // destinationParentNode.
                foreach (IRawMeasuringPointConfig rawMeasuringPointConfig in this.device.DeviceConfig.RawMeasuringPoints.Values)
                {
                    MeasuringPoint measuringPoint = new MeasuringPoint(rawMeasuringPointConfig);

                    // if the measuring point is using a unit other than unitless or counter,
                    // it must be resolved to the corresponding objects in the object model.
                    if (rawMeasuringPointConfig.StandardUnit != StandardUnitEnum.Unitless &&
                        rawMeasuringPointConfig.StandardUnit != StandardUnitEnum.Counter)
                    {
                        Medium medium = null;
                        Unit unit = null;

                        // Unitless and Counter points skip this lookup and keep the Medium and
                        // Unit the MeasuringPoint constructor gave them. All other units are
                        // resolved through the project from the standard unit and its prefix.
                        projectBase.GetUnitAndMedium(
                            rawMeasuringPointConfig.StandardUnit, rawMeasuringPointConfig.StandardUnitPrefix,
                            out medium, out unit);

                        measuringPoint.Medium = medium;
                        measuringPoint.Unit = unit;

                        // The measuring point must not be registered as UsedBy element of medium and unit,
                        // so deregister explicitly
                        medium.RemoveUsedByElement(measuringPoint);
                        unit.RemoveUsedByElement(measuringPoint);
                    }

                    // Creating the command does not change the tree yet; nothing is added until
                    // Execute runs it.
                    CmdCloneElementAndCreateNode cmdCloneElementAndCreateNode =
                        CmdCloneElementAndCreateNode.Create(projectBase, treeModel,
                        destinationParentNode, measuringPoint, true, navigationObject);

                    this.cmdCloneDefaultMPs.Add(cmdCloneElementAndCreateNode);
                }
            }
        }

        #endregion
        #region Overrides from CommandBase

        protected override void Execute()
        {
            if (this.cmdUpdateConfigurationString != null)
            {
                this.cmdUpdateConfigurationString.ExecuteCommand();
                // Each child is registered for rollback right after it runs, so the rollback list
                // matches exactly what has already been applied.
                this.AddNewExecutedCommandForRollback(this.cmdUpdateConfigurationString);
            }

            // Create new measuring points from defaults
            foreach (CommandBase cmdCloneDefaultMP in this.cmdCloneDefaultMPs)
            {
                cmdCloneDefaultMP.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdCloneDefaultMP);
            }
        }

        /// <summary>
        /// Undo reverses the order of the two groups: the clones go first, then the property
        /// update. Within the list, the clones are undone in the same order in which they were
        /// created.
        /// </summary>
        protected override void UnExecute()
        {
            // Remove new measuring points from defaults
            foreach (CommandBase cmdCloneDefaultMP in this.cmdCloneDefaultMPs)
            {
                cmdCloneDefaultMP.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdCloneDefaultMP);
            }

            if (this.cmdUpdateConfigurationString != null)
            {
                this.cmdUpdateConfigurationString.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(this.cmdUpdateConfigurationString);
            }
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "Update configuration of device " + device;
        }
        #endregion
    }
}
