/*
 * Declares a delegate for a native call that fills a caller-supplied UInt16 buffer, plus enums for
 * EPA API error codes and bus baud-rate codes; the baud codes skip 5 and 9.
 */
using System;
using System.Runtime.InteropServices;
using Siemens.Common.Trace;

namespace CommunicationSettings.CPUtils
{
	internal delegate uint GetS7DOSVersionDelegate64([In, Out, MarshalAs(UnmanagedType.LPArray)] UInt16[] buffer);

	#region Enums

	public enum EpaApiErrCode
	{
		PGSP_OK = 0x00000000,
	}

	public enum BaudRateEnum
	{
		BAUD_9_6 = 0,
		BAUD_19_2 = 1,
		BAUD_93_75 = 2,
		BAUD_187_5 = 3,
		BAUD_500 = 4,
		BAUD_750 = 6,
		BAUD_1_5_M = 7,
		BAUD_3_M = 8,
		BAUD_6_M = 10,
		BAUD_12_M = 11,
		BAUD_45_45 = 12,
		BAUD_INVALID = 13,
	}

	#endregion

}
