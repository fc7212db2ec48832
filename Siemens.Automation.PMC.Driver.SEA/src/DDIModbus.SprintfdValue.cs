/*
 * Formats a register's double value into text for the Modbus driver by overriding the DDI
 * formatting hook, which passes every register type to the base implementation.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Driver.SEA
{
        public partial class DDIModbus : DDI
        {
                public override void SprintfdValue(Register R, double V, out string Buf)
                {
                        //default invalid
                        Buf = "Invalid type";
                        // Only the default branch exists, so each register type reaches the base
                        // formatter.
                        switch( R.Info.Type )
                        {
                                default:
                                {
                                        base.SprintfdValue(R, V, out Buf);
                                        break;
                                }
                        }
                }
        }
}
