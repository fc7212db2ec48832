using Siemens.Automation.PMC.Base.Driver;
using System;
using System.Runtime.Remoting;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// This class is derived from the DDI class, and declares
	/// the excplicite interface of the DDI. This Class is used
	/// when the DDI comes in analyzing mode (Debug window etc...). When the DDI
	/// is running online, it uses the Special_DDI class.
	/// </summary>
	public partial class DDIAnal : DDI
	{

		//All the registers used by this Special DDI
	
		// This variable is used by the Auto intialize of the Register
		private int LastTypeUsed;

		// This method is used in the definition of the Info of the Driver in order to Initialize the Registers
		public static void InitStaticReg(string Name,string DDEName,int R,ushort Size, ushort Type,RegCategories Cat)
		{
			// First call for an index wins: a later call with the same R leaves the existing
			// description unchanged, so duplicate definitions are ignored.
			if(RegInfos[R] == null)
			{
				RegisterInfo ThisInfo = new RegisterInfo(Name,DDEName,Size,Type,Cat);
				RegInfos[R] = ThisInfo;
			}
		}
		// This method is used for Initialize the Register
		public void InitReg(int R)
		{
			// Every call builds a fresh Register and replaces whatever Regs[R] held before;
			// RegInfos[R] should already be filled by InitStaticReg.
			Register NewReg = new Register(RegInfos[R],this);
			Regs[R] = NewReg;
			// RegID is set to the table index so the register knows its own slot.
			NewReg.RegID = R;
		}

	}
}
