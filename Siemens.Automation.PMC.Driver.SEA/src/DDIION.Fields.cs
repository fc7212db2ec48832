using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Diagnostics;
using System.Collections;
using System.Reflection.Emit;
using System.Security.Permissions;
using Microsoft.Win32;

using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.SEA
{
		public partial class DDIION: DDI
	{
		private const Int32 MaxTimers  = 20;
		private const Int32 MaxSSLogs	= 50;

		static DDIION()
		{
			// Runs once per AppDomain before the first use of DDIION, so RegInfos is filled before
			// any instance calls InitReg.
			InitStaticRegInfo();
		}

		#region logging
		bool LoggingEnabled(string EnvVarName)
		{
		    // Always false, whatever variable name is passed.
		    return false;
		}

		public void AppendLog(string LogName, string Message)
		{
			// LogName is not used; every message goes to the driver log at ALWAYS level as an
			// Error entry.
			LogWriteEntry(DDI.LogLevel.ALWAYS, Message, EventLogEntryType.Error, 3);
		}
			#endregion
		#region Register Stuff

		// Truly Static
		public static RegInfoList RegInfos;

		// Dynamic

		[NonSerialized()] // used by 8nn DI only
		public RegPktInfoList RegPktInfos;

		// 8nn DDI only
		private Boolean UseNextEvent;
		private UInt64 NextEvent;	// on entry to protocol task, next event -- if first time, zero

		#region intialization of static regInfo properties ..........
		// Initialization
		public static void InitStaticReg
		   (string Name, string DDEName, int R, UInt16 Size, UInt16 Type, RegCategories Cat)
		{
			// Only the first definition for a register index is kept; later calls for the same R
			// are ignored, so an entry set earlier by dynamic init is not overwritten.
			if (RegInfos[R] == null)
			{
				// Register not already initialized (see dynamic reg init)

				RegisterInfo Info = new RegisterInfo(Name, DDEName, Size, Type, Cat);
				RegInfos[R] = Info;
			}
		}


		// Initialization
		public void InitReg(int R)
		{
			// Requires RegInfos[R] to have been filled by static init before this runs.
			Register Reg = new Register(RegInfos[R], this);
			Regs[R] = Reg;
			// RegID is set after the register is stored in Regs, so it matches the slot index R.
			Reg.RegID = R;
		}
		#endregion
		#endregion
      #region PAD

      public int PW;          // last PW given to this DDI
      public Boolean PWEn;   // true if PW given to this DDE at sysinit (DDEVALUE 3)

      #endregion

# region Additional for 840D

		// We need bigger buffers than normally allocated.
		// IONInfo is used for reading config and incoming events.
		[ NonSerialized()]
		public DDIION.IONCfg IONInfo = new DDIION.IONCfg(	);

		/// <summary>
		/// Frame packet size; parsing stops at this offset.
		/// </summary>
		const int MAXFRAMEPKT = 4116;

      // We need bigger buffers than normally allocated.
      // IONInfo is used for writing config.
      [NonSerialized()]
      public DDIION.IONCfgRW IONInfoRW = new DDIION.IONCfgRW();
		#endregion

      #region Additional for 810 
	  UInt16 ParsingHandle = 0xFFFF;                                // handle
	  /// <summary>
	  /// Flags combined with bitwise OR, so both parsing methods are selected.
	  /// </summary>
	  UInt16 ParsingMethod = ionByInstance | ionByRefType; // method
      #endregion

      #region Variables
      #region Constants and Defines

      // ****************************************************************************
      // HMI ION 8N0 specific defines (other constants defined next section)
      // ****************************************************************************

      // Types from hmiion8N0EventLiblist.xsd.
      // Should be aligned with order as defined there as is done below.
      // PMC is using std tables now.
      const int IONTYPE_Undef					= 0;
      const int IONTYPE_Address				= 1;
      const int IONTYPE_Boolean				= 2;
      const int IONTYPE_Calendar				= 3;
      const int IONTYPE_Enumerated				= 4;
      const int IONTYPE_EventLog				= 5;
      const int IONTYPE_Event				= 6;
      const int IONTYPE_Log					= 7;
      const int IONTYPE_NumericArray			= 8;
      const int IONTYPE_NumericBounded			= 9;
      const int IONTYPE_Numeric				= 10;
      const int IONTYPE_Pulse				= 11;
	   const int IONTYPE_Schema				= 12;
      const int IONTYPE_String				= 13;
      const int IONTYPE_Any					= 14;
      const int IONTYPE_AnyButPulse			= 15;
      const int IONTYPE_NumOrBool			= 16;
      const int IONTYPE_Profile				= 17;
	  const int IONTYPE_StringArray			= 18;
	  const int IONTYPE_CorrectionData		= 19;

      // Max counts for HMI ION 8N0
      public  const Int32 MAX_MGRS	 = 100;
      public  const Int32 MAX_MODS	 = 1200;
      const Int32 MAX_MINMAX_ION = 110;
      public  const int NUM_ION_REGS_PER_WAVE	= 7;
	  const Int32 DEMO_MOD_CNT	= 1; // i.e. removed demo restriction
      #endregion

	  /// <summary>
	  /// Indexed per snapshot log, 0 to MaxSSLogs - 1.
	  /// </summary>
	  private uint[]   SSActualOldest = new uint[MaxSSLogs];
	  private bool[]   SSActualOldestSet = new bool[MaxSSLogs];
	  private Int32[]	SSLogTimerNum;
	  private ArrayList[]	SSRecNs = new ArrayList[MaxSSLogs];
	  public int	LastPhaseRead = 2;
	  #endregion


	}
}
