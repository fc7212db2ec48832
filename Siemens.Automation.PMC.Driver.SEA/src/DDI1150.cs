/*
 * Builds register data for DDI1150: InitStaticReg fills a shared RegInfos slot, and InitReg then
 * wraps that slot in a per-instance Register, so InitStaticReg runs first for each index.
 */
using System;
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
		#endregion

		#region  public static data
		#endregion



		#endregion

		#region  public static routine

		/// <summary>
		/// A repeated call for the same R keeps the first RegisterInfo and ignores the new
		/// arguments.
		/// </summary>
		public static void InitStaticReg(string Name, string DDEName, int R, ushort Size,
			ushort Type, RegCategories Cat)
		{
			// Only perform once per register
			if (RegInfos[R] == null)
			{
				RegisterInfo theRI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
				RegInfos[R] = theRI;
			}
		}
		#endregion

		#region public routine
		public void InitReg(int R)
		{
			Register theR = new Register(RegInfos[R], this);
			this.Regs[R] = theR;
			// The Register also records its own index R.
			theR.RegID = R;
		}
		#endregion

	}
}
