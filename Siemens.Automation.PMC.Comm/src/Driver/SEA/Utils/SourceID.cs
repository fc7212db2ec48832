/*
 * Identifies an originating component as a single-bit long value, so several sources can be
 * combined in one mask.
 */
namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
	public enum SourceID : long
	{
		AlarmMgr = 1L,
		MinMaxMgr = 2L,
		LogMgr = 4L,
		ASPX = 8L,
		DBMgr = 16L,
		DeviceMgr = 32L,
		SnapshotMgr = 64L,
		DiagramEditor = 128L,
		VirtualDeviceMgr = 256L,
		RealTimeMgr = 512L,
		NotificationMgr = 1024L,
		DDEMgr = 2048L,
		SvcAdmin = 4096L,
		GraphicsMgr = 8192L,
		ScheduleMgr = 16384L
	}
}
