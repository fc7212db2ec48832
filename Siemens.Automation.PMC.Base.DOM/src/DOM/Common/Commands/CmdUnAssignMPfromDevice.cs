/*
 * Undoable command that detaches a measuring point from a device. The constructor snapshots the
 * point's and the device's configuration strings and the point's device-dependent messages.
 * Execute drops the messages and unassigns the point; UnExecute reassigns it and writes the
 * snapshots back. The snapshot is taken when the command is built, so undo restores the state of
 * that moment, not of the moment Execute ran.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdUnAssignMPFromDevice : CommandBase
    {
        private MeasuringPoint mpToBeUnAssigned;
        private int idFromProvider;
        private string mpConfiguration;
        private Device device;
        private string deviceConfiguration;
        /// <summary>
        /// A list of its own, filled by AddRange, so later changes to the collection the point
        /// returns do not alter this snapshot.
        /// </summary>
        private List<Message> deviceDependentMessages = new List<Message>();

        private static ResourceText typeName = new ResourceText( "CmdUnAssignMPFromDeviceTypeName" );

        public CmdUnAssignMPFromDevice( Device device, MeasuringPoint mpToBeUnAssigned, object navigationObject )
            : base( navigationObject )
        {
            // Both arguments are checked before any of their state is read.
            if( device == null )
                throw new ArgumentNullException( "device" );

            if( mpToBeUnAssigned == null )
                throw new ArgumentNullException( "mpToBeUnAssigned" );

            this.mpToBeUnAssigned = mpToBeUnAssigned;
            this.idFromProvider = mpToBeUnAssigned.IDFromProvider;
            this.mpConfiguration = mpToBeUnAssigned.Configuration;
            this.device = device;
            this.deviceConfiguration = device.Configuration;
            this.deviceDependentMessages.AddRange( mpToBeUnAssigned.DeviceDependentMessages );
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            mpToBeUnAssigned.RemoveDeviceDependentMessages();
            device.UnassignMeasuringPoint( mpToBeUnAssigned );
        }

        protected override void UnExecute()
        {
            // The point's configuration is restored before reassigning, and the device's
            // configuration and the messages after it, so the reassignment neither overwrites the
            // device's nor sees the old messages.
            mpToBeUnAssigned.Configuration = mpConfiguration;
            device.AssignMeasuringPoint( mpToBeUnAssigned );
            device.Configuration = deviceConfiguration;
            // The point is given this list instance itself, so from here on the point and the
            // command share one list.
            mpToBeUnAssigned.DeviceDependentMessages = this.deviceDependentMessages;
        }

        public override string ToString()
        {
            return "'Unassign measuringpoint " + mpToBeUnAssigned.ToString() + " from device " + device.ToString();
        }
    }
}
