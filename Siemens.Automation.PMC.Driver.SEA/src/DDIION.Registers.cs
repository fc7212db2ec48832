using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// The ION register table in its plainest working form (not a real device's): named rows for
	/// the registers the driver's code names by number, every other index the code's own "Not
	/// available" numeric register. Each register gets its own ION handle, 0x6000 + index, in
	/// module 0.
	/// </summary>
	public partial class DDIION : DDI
	{
		private const ushort ionByInstance = 0x01;
		private const ushort ionByRefType = 0x02;
		private const int HandleBase = 0x6000;

		/// <summary>Registers of the ION information download.</summary>
		private enum DevReg
		{
			ION_IONInfoDownloaded = 26137,
			ION_DataInComplete = 26138,
			ION_Modules = 26139,
			ION_InputHandles = 26140,
			ION_OutputHandles = 26141,
			ION_SetupHandles = 26142,
			ION_AggSetCtr = 26143,
			MD_LastErr = 26144
		}

		/// <summary>ION methods of a request.</summary>
		private enum PktMethod : ushort
		{
			Get = 1,
			GetInIONInfoMgr = 2,
			GetInIONInfoOut = 3,
			GetInIONInfoMapInfo = 20,
			Set = 22
		}

		/// <summary>Port modes: Offline is the port's demo mode.</summary>
		private enum Mode
		{
			Online = 0,
			Offline = 1
		}

		/// <summary>Phases of the waveform calls.</summary>
		private static class PHASE
		{
			public const int NONE = 0, A = 1, B = 2, C = 3, AB = 4, BC = 5, AC = 6, ABC = 7, NEUTRAL = 8;
		}

		public static void InitStaticRegInfo()
		{
			if (RegInfos == null) RegInfos = new RegInfoList(26146);
			InitStaticReg("Model", "Model", 2757, 32, (ushort)DataTypes.TDString_ION, RegCategories.REG_CONFIG);
			InitStaticReg("Serial Number", "Serial", 2765, 32, (ushort)DataTypes.TDString_ION, RegCategories.REG_CONFIG);
			for (int r = 2772; r <= 2777; r++)
				InitStaticReg("Device Info " + (r - 2771), "Info" + r, r, 4, 10, RegCategories.REG_CONFIG);
			for (int r = 2779; r <= 2787; r++)
				InitStaticReg("Device Text " + (r - 2778), "Text" + r, r, 32, (ushort)DataTypes.TDString_ION, RegCategories.REG_CONFIG);
			InitStaticReg("Log Directory", "LogDir", 2860, 8, (ushort)DataTypes.TMgr_ION, RegCategories.REG_CONFIG);
			for (int k = 0; k < 8; k++)
				InitStaticReg("Waveform " + k, "Wave" + k, 25997 + 7 * k, 4100, (ushort)DataTypes.TWave_ION, RegCategories.REG_WAVEFORM);
			InitStaticReg("ION Info Downloaded", "IONInfo", (int)DevReg.ION_IONInfoDownloaded, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Data In Complete", "IONDataIn", (int)DevReg.ION_DataInComplete, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Modules", "IONModules", (int)DevReg.ION_Modules, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Input Handles", "IONInputs", (int)DevReg.ION_InputHandles, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Output Handles", "IONOutputs", (int)DevReg.ION_OutputHandles, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Setup Handles", "IONSetups", (int)DevReg.ION_SetupHandles, 2, 2, RegCategories.REG_CONFIG);
			InitStaticReg("ION Aggregate Setup Counter", "IONAggSet", (int)DevReg.ION_AggSetCtr, 4, 5, RegCategories.REG_CONFIG);
			InitStaticReg("Last Error", "LastErr", (int)DevReg.MD_LastErr, 256, (ushort)DataTypes.TDString_ION, RegCategories.REG_NA);
			InitStaticReg("Device Name", "DevName", 26145, 32, (ushort)DataTypes.TDString_ION, RegCategories.REG_NA);
			for (int r = 0; r < RegInfos.Length; r++)
				InitStaticReg("Not available", "R" + r, r, 4, 10, RegCategories.REG_UNDEF);
		}

		private void InitRegPktInfo()
		{
			RegPktInfos = new RegPktInfoList(NumRegs);
			InitRegPktInfo(0, 10000);
		}

		private void InitRegPktInfo2()
		{
			InitRegPktInfo(10000, 20000);
		}

		private void InitRegPktInfo3()
		{
			InitRegPktInfo(20000, NumRegs);
		}

		private void InitRegPktInfo(int First, int End)
		{
			for (int r = First; r < End; r++)
				RegPktInfos[r] = new IONRegPktInfo((ushort)(HandleBase + r), 0, (byte)RegInfos[r].Type);
		}
	}
}
