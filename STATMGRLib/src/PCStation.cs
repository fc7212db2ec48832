using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComImport]
	[Guid("A1BFDF30-F4D2-11D3-9140-00105AAFF783")]
	[CoClass(typeof(PCStationClass))]
	public interface PCStation : IStatMgrCmp, _IStatMgrPrxEvents_Event
	{
	}
}
