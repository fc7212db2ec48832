using System;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DataTypes;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase.DebugTypes;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase.INIFile;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase.Work;
using Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase.Work.SourceOfExecution;
using  Siemens.Automation.PMC.SQAProductSpecific.DriverCommon.DriverBase.TextOperation;
using System.Security.Permissions;
using Siemens.Automation.PMC.Driver.SEA;



namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// personal class DDI1150 from DDI
    /// </summary>
	[Serializable()]
	public partial class DDI1150: DDI
	{
		#region private data

		#region private constants
		private const int OUTBUFSIZE = 1000;
		private const int CONFIGMESSAGECOUNT = 62;
		#endregion

		#region  public static data
		/// <summary>
		/// Shared by every DDI1150 instance; each register description is stored once here and read
		/// by InitReg in every instance.
		/// </summary>
		public static RegInfoList RegInfos;
		public static RegPktInfoList RegPktInfos;
		public static PktInfoList PktInfos;
		#endregion



		#endregion

		#region  public static routine

		/// <summary>
		/// Must run before InitReg for the same index R, or InitReg builds a Register from a null
		/// description.
		/// </summary>
		public static void InitStaticReg(string Name, string DDEName, int R, ushort Size,
			ushort Type, RegCategories Cat)
		{
			// Only perform once per register
			if (RegInfos[R] == null)
			{
				// Later calls with the same R keep the first description, so a differing Name,
				// Size or Type is ignored.
				RegisterInfo theRI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
				RegInfos[R] = theRI;
			}
		}
		#endregion

		#region public routine
		/// <summary>
		/// Each call makes a new Register for this instance, replacing any object already held at
		/// R.
		/// </summary>
		public void InitReg(int R)
		{
			Register theR = new Register(RegInfos[R], this);
			this.Regs[R] = theR;
			// Set after the store so the register carries the same index it is kept under in Regs.
			theR.RegID = R;
		}
		#endregion

	}
}
