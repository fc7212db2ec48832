namespace Siemens.Automation.PMC.Driver.SEA
{
	using System;
	using System.Data.SqlClient;
	using System.Diagnostics;
	using System.Windows.Forms;

	using log4net;
	using Siemens.Automation.PMC.Driver.SEA;
	using Siemens.Automation.PMC.Driver.SEA.DAL;
	using Siemens.Automation.PMC.Driver.SEA.Utils;

	/// <summary>
	/// Summary description for DDIQuad4.
	/// </summary>
	public partial class DDIQuad4 : DDI
	{
		/// <summary>
		/// Shared by every instance of this class, so setting Nameable here affects all quad-4
		/// devices, not only this one.
		/// </summary>
		static public RegInfoList RegInfos;
		//---------------------------------------------------------------------
		/// <summary>	Initialize the register info list to static default values. 
		/// Check for custom register info if using AEM DB. </summary>
        void InitRegInfo()
		{
			try
			{
				InitStaticRegInfo();

					Registers registers = null;
				    ClientSecPerms csp = null;

				if (UseAEM_DB)
				{
					// query list of registers which can be named by AEM and store them as nameable in reginfo list
					csp = new ClientSecPerms();
					registers = new Registers();
					SqlDataReader rdr = registers.GetNameableRegisterList(csp, DevID);
					try
					{

					while (rdr.Read())
					{
						int reg = rdr.GetInt32(0);
						// Marks the shared default entry rather than this device's register, so it
						// must run before the InitReg loop copies the defaults into Regs.
						RegInfos[reg].Nameable = true;
					}
					}
					finally
					{
					rdr.Close();			
					}
				} //if UseAEM_DB

				// initialize all registers individually for quad-4 cabinet 
				for (int i=0; i<NumRegs; i++)
				{
					InitReg(i);
				}
		
				if (UseAEM_DB)
				{
					// check for custom names, scale and offset values set by the user
					SqlDataReader rdr = registers.GetCustomRegisterList(csp, DevID);
					try
					{

					while (rdr.Read())
					{
						int reg;
						string name;
						float scale, offset;
						reg = rdr.GetInt32(0);
						name = rdr.GetString(1);
						scale = rdr.GetFloat(2);
						offset = rdr.GetFloat(3);

						// Copy the shared default entry so the custom name reaches only this
						// device's register and leaves RegInfos unchanged.
						RegisterInfo rinfoEntry = new RegisterInfo(RegInfos[reg]);
						rinfoEntry.Name = name;
						Regs[reg].Info = rinfoEntry;
						Regs[reg].Scale = scale;
						Regs[reg].Offset = offset;
					}
					}
					finally
					{
					rdr.Close();
					}
				} //if UseAEM_DB
			}
			catch(Exception xcp)
			{
				// Any failure, including a bad register number from the database, ends
				// initialization here; registers after the failure keep their defaults.
				this.LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + xcp.Message, EventLogEntryType.Error);
				for (int i=0; i<NumRegs; i++)
					if (Regs[i] == null)
						InitReg(i);
			}
		}

	}
}
