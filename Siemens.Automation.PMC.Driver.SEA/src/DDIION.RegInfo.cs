/*
 * Builds the device's registers: with UseAEM_DB set, it flags nameable registers from the
 * database, creates every register through InitReg, then applies database names, scales and
 * offsets; an exception is logged and any register still unset is created with defaults.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using System.Data.SqlClient;
namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIION : DDI
    {
		private void InitRegInfo()
		{
			try
			{
				// Both stay null without UseAEM_DB; the second query reuses them under the same
				// flag.
				Registers r = null;
				ClientSecPerms sec = null;

				if (UseAEM_DB)
				{
					sec = new ClientSecPerms();
					r = new Registers();
					using (System.Data.SqlClient.SqlDataReader reader = r.GetNameableRegisterList(sec, this.DevID))
					{
					while (reader.Read())
					{
						int iRADDR = reader.GetInt32(0);
						// A register address from the database that is out of range is skipped.
						if (iRADDR >= 0 && iRADDR < this.NumRegs)
							RegInfos[iRADDR].Nameable = true;
					}
					reader.Close();
					}
				}

				for (int i = 0; i < this.NumRegs; i++)
				{
					InitReg(i);
				}

				// Runs after the InitReg loop because it writes into the Regs entries that loop
				// creates.
				if (UseAEM_DB)
				{
					using (System.Data.SqlClient.SqlDataReader reader = r.GetCustomRegisterList(sec, this.DevID))
					{
					while (reader.Read())
					{
						int iRADDR = reader.GetInt32(0);
						String strRNAME = reader.GetString(1);
						float fRSCALE = reader.GetFloat(2);
						float fROFFSET = reader.GetFloat(3);

						// The name goes on this new object, leaving RegInfos[iRADDR] itself
						// unchanged.
						RegisterInfo new_info = new RegisterInfo(RegInfos[iRADDR]);
						new_info.Name = strRNAME; // only the name
						this.Regs[iRADDR].Info = new_info;
						this.Regs[iRADDR].Scale = fRSCALE;
						this.Regs[iRADDR].Offset = fROFFSET;
					}
					reader.Close();
					}

				}
			}
			catch (Exception ex)
			{
				// Failures are only logged; registers not created yet are then created with the defaults.
				LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
				// Only null entries are created, so registers set up before the failure keep their
				// values.
				for (int i = 0; i < this.NumRegs; i++)
					if (Regs[i] == null)
						InitReg(i);
			}
		}
	}
}
