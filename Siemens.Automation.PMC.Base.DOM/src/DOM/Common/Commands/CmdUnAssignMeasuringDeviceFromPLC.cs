/*
 * Undoable command that detaches a measuring device from a PLC. The constructor records the
 * configuration strings of both objects. Execute asks the PLC to unassign the device; UnExecute
 * asks it to reassign the device and then writes both recorded strings back.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdUnAssignMeasuringDeviceFromPLC : CommandBase
    {
        private MeasuringDevice mdToBeUnAssigned;
        private string mdConfiguration;
        private PLC plc;
        private String plcConfiguration;

        private static ResourceText typeName = new ResourceText( "CmdUnAssignMeasuringDeviceFromPLCTypeName" );

        public CmdUnAssignMeasuringDeviceFromPLC(PLC plc, MeasuringDevice mdToBeUnAssigned, object navigationObject )
            : base( navigationObject )
        {
            // A null PLC or device throws ArgumentNullException before anything is recorded.
            if( plc == null )
                throw new ArgumentNullException( "plc" );

            if( mdToBeUnAssigned == null )
                throw new ArgumentNullException( "mdToBeUnAssigned" );

            this.mdToBeUnAssigned = mdToBeUnAssigned;
            this.mdConfiguration = mdToBeUnAssigned.Configuration;
            this.plc = plc;
            this.plcConfiguration = plc.Configuration;
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            plc.UnassignMeasuringDevice( mdToBeUnAssigned );
        }

        protected override void UnExecute()
        {
            // Both configurations are restored after reassigning, so whatever
            // AssignMeasuringDevice writes into them is replaced by the values captured when the
            // command was built.
            plc.AssignMeasuringDevice( mdToBeUnAssigned );
            plc.Configuration = plcConfiguration;
            mdToBeUnAssigned.Configuration = mdConfiguration;
        }

        public override string ToString()
        {
            return "'Unassign measuringdevice " + mdToBeUnAssigned.ToString() + " from device " + plc.ToString();
        }
    }
}
