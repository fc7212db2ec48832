/*
 * Declares the managed view of a native station manager COM object, so .NET code can create it
 * with new and call it like an ordinary class. Each method is an extern InternalCall, so the
 * runtime forwards the call to the COM object and marshals arguments as the attributes say:
 * strings as BSTR, object parameters as VARIANT or IUnknown. Components are identified either by
 * name or by the integer id that Login, AddComponent and the Find methods hand back, and most
 * other methods take that id. Events fired by the native object reach managed handlers through the
 * three source interfaces named on the class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	/// <summary>
	/// COM import wrapper for the station manager coclass; every member is implemented natively, so
	/// signatures, order and attributes must match the type library exactly. The
	/// ComSourceInterfaces string lists the three event source interfaces separated by nulls and
	/// ends with a double null, which the runtime needs to find the end of the list.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComSourceInterfaces("STATMGRLib._IStatMgrPrxEvents\0STATMGRLib._IStatMgrCfgEvents\0STATMGRLib._IStatMgrAppEvents\0\0")]
	[Guid("A1BFDF31-F4D2-11D3-9140-00105AAFF783")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PCStationClass : IStatMgrCmp, PCStation, _IStatMgrPrxEvents_Event, ISetupSupport, IStatMgrCfg, IStatMgrCfg2, IStatMgrCmp2, _IStatACEEvents, IStatMgrCfgLocalS7, IStatMgrXdBCfg, IStatMgrCfg3, _IStatMgrCfgEvents_Event, _IStatMgrAppEvents_Event
	{
		/// <summary>
		/// DispIds 1 to 16 come from the dispatch interface; late-bound callers resolve members by
		/// these numbers, so renumbering breaks them even if the names stay.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);

		/// <summary>
		/// Passes a component name and its IUnknown to the native manager. The id written to
		/// plVmdID is what FindComponentByVMDID, CMPLock, RestartCP and the other lVmdID methods
		/// take, while Logout takes the name again.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void Login([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.IUnknown)] object lpunkComponent, out int plVmdID);

		/// <summary>
		/// A null managed string is marshaled as a null BSTR, and what the native side does with it
		/// is not decided here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Logout([MarshalAs(UnmanagedType.BStr)] string bsName);

		/// <summary>
		/// nState and the pnAvailable output of the next method are 16-bit; they must stay short to
		/// match the native signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void NotifySoftBusUse([MarshalAs(UnmanagedType.BStr)] string bsName, short nState);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void GetSoftBusAvailability([MarshalAs(UnmanagedType.BStr)] string bsName, out short pnAvailable);

		/// <summary>
		/// Both results are out parameters, so the caller gets a new runtime callable wrapper for
		/// the IUnknown along with the id. FindComponentByVMDID goes the other way, from id to
		/// object and name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void FindComponentByName([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.IUnknown)] out object lpunkComponent, out int plVmdID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void FindComponentByVMDID(int lVmdID, [MarshalAs(UnmanagedType.IUnknown)] out object lpunkComponent, [MarshalAs(UnmanagedType.BStr)] out string pbsName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void CMPLock(int lVmdID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void CMPUnlock(int lVmdID);

		/// <summary>
		/// pVar comes back as a VARIANT unboxed to whatever managed type the native side chose for
		/// uType, so callers must check its runtime type before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern void GetData([MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);

		/// <summary>
		/// plStatus is ref rather than out, so C# requires the caller to assign it before the call,
		/// and that value is passed in as well as read back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern void GetStatus(ref int plStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern void GetComponentInfo(int lVmdID, [MarshalAs(UnmanagedType.Struct)] out object pVar);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern void RestartCP(int lVmdID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(14)]
		public virtual extern void SetComponentStatus(int lVmdID, int lStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern void SetComponentFlags(int lVmdID, int lFlags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern void ApplicationsUnlockedDialog(int lMessageMode, [MarshalAs(UnmanagedType.BStr)] string bsMsg, uint uType, uint uMode, out int plResult);

		/// <summary>
		/// plVmdID is [In][Out]: the caller's value is sent to the native side and the value
		/// written back replaces it. pbsName returns the name as a BSTR converted to a managed
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [In] [Out] ref int plVmdID, [MarshalAs(UnmanagedType.BStr)] out string pbsName);

		/// <summary>
		/// Same in/out id and returned name as AddComponent, with an extra bsInterfaceParam string
		/// passed along.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddCPComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsInterfaceParam, [In] [Out] ref int plVmdID, [MarshalAs(UnmanagedType.BStr)] out string pbsName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteAllComponents([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteComponent([MarshalAs(UnmanagedType.BStr)] string bsName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ModifyCPComponent([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsParam);

		/// <summary>
		/// Explicit implementation because the public LogEvent already has this signature. A call
		/// made through an ISetupSupport reference reaches this slot, while a call on the class
		/// reference binds to the public method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ISetupSupport.LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ISetupSupport.GetData([MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void UpdateCatalog();

		/// <summary>
		/// Same signature as the public GetData; casting the object to IStatMgrCfg selects this
		/// slot instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IStatMgrCfg.GetData([MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearReport();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IStatMgrCfg.LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);

		/// <summary>
		/// No PreserveSig is set, so a failing HRESULT from the native call is thrown as an
		/// exception. plResult carries any other outcome the native code reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ImportXDB([MarshalAs(UnmanagedType.Struct)] object Var, out int plResult);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ReadRegistryData(uint uType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteCatalogEntry([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RegAddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, int lVmdID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RegDelComponent([MarshalAs(UnmanagedType.BStr)] string bsName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetStationName([MarshalAs(UnmanagedType.BStr)] string bsStationName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IStatMgrCfg.GetStatus(ref int plStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetStatus(int lStatus);

		/// <summary>
		/// lHwnd is a 32-bit int, so any window handle passed here must fit in 32 bits.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ProcessComponentProperties([MarshalAs(UnmanagedType.BStr)] string bsName, int lVmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgAddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsParam, int lVmdID, int lHwnd);

		/// <summary>
		/// Takes the old id to select the component and the new name, parameter and id together, so
		/// the component's identity can change in a single call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgModifyComponent(int lOldVmdID, [MarshalAs(UnmanagedType.BStr)] string bsNewName, [MarshalAs(UnmanagedType.BStr)] string bsNewParam, int lNewVmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgDeleteComponent(int lVmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RingOn(int lVmdID, int Hwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RingOff(int lVmdID, int Hwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BootPCStation();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ShutdownPCStation();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetStationOnline();

		/// <summary>
		/// Var goes in by value as a VARIANT, and pVar is a separate out VARIANT created natively,
		/// so the input object is never replaced.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BuildXdbList([MarshalAs(UnmanagedType.Struct)] object Var, [MarshalAs(UnmanagedType.Struct)] out object pVar, out int plResult);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetStationProperties(uint dwStatProperties);

		/// <summary>
		/// Like BuildXdbList, the input VARIANT and the result VARIANT are distinct, and lHwnd
		/// follows the same 32-bit rule as the other Cfg methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgDeleteComponents([MarshalAs(UnmanagedType.Struct)] object Var, [MarshalAs(UnmanagedType.Struct)] out object pVar, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgResetComponent(int VmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CheckIfXdbListCouldBeInstanciated([MarshalAs(UnmanagedType.Struct)] object Var, [MarshalAs(UnmanagedType.Struct)] out object pVar, [MarshalAs(UnmanagedType.Struct)] out object pVar2, out int plResult);

		/// <summary>
		/// Unlike ImportXDB, plResult is ref here, so the caller must initialise it and its value
		/// reaches the native side. dwMode is an unsigned 32-bit value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ImportXDB2([MarshalAs(UnmanagedType.Struct)] object Var, ref int plResult, uint dwMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetStationDiagProperties(uint dwStatDiagProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetStationDiagProperties(out uint dwStatDiagProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgStopComponent(int VmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CfgStartComponent(int VmdID, int lHwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CheckIfAceConfigRequestListCouldBeInstanciated([MarshalAs(UnmanagedType.Struct)] object Var, [MarshalAs(UnmanagedType.Struct)] out object pVar, [MarshalAs(UnmanagedType.Struct)] out object pVar2, out int plResult);

		/// <summary>
		/// plResult is out here, so the caller's value is not passed in, in contrast to ImportXDB2.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PerformACEConfigRequest([MarshalAs(UnmanagedType.Struct)] object Var, out int plResult, uint dwMode);

		/// <summary>
		/// plVmdID is passed by value despite its prefix, so no id is written back to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ModifyComponentName([MarshalAs(UnmanagedType.BStr)] string bsNewName, int plVmdID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ModifyComponentState(int lVmdID, int lState);

		/// <summary>
		/// Explicit so that it does not clash with the public Notify event declared below. pvarData
		/// is a VARIANT passed by reference but marked [In], so changes the native side makes are
		/// not copied back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void _IStatACEEvents.Notify([In] [MarshalAs(UnmanagedType.Struct)] ref object pvarData);

		/// <summary>
		/// ref like GetStatus: the caller's initial value goes in and the status comes back in the
		/// same variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetLocalS7Status(ref int plStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetLocalS7Status(int lStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CheckSoftbusCommunication(ref int plStatusSoftbus);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CheckComponentsLockingState(ref int plStatusLock);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CheckApplicationLockingState(int lVmdID, ref int plStatusLock);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetXDBFileName([MarshalAs(UnmanagedType.BStr)] string bsXDBFileName);

		/// <summary>
		/// Extern events: adding or removing a handler is carried out by the runtime through the
		/// matching source interface in ComSourceInterfaces, and handlers run when the native
		/// object fires the event.
		/// </summary>
		public virtual extern event _IStatMgrPrxEvents_PrxSuspendEventHandler PrxSuspend;

		public virtual extern event _IStatMgrPrxEvents_PrxResumeEventHandler PrxResume;

		/// <summary>
		/// Comes from the configuration event source. Only the event uses the public name Notify,
		/// because the _IStatACEEvents method of the same name is implemented explicitly.
		/// </summary>
		public virtual extern event _IStatMgrCfgEvents_NotifyEventHandler Notify;

		public virtual extern event _IStatMgrCfgEvents_ShowUserMsgDlgEventHandler ShowUserMsgDlg;

		public virtual extern event _IStatMgrCfgEvents_DlgAddComponentEventHandler DlgAddComponent;

		/// <summary>
		/// This and the next two events belong to the application event source, the third entry in
		/// the ComSourceInterfaces list.
		/// </summary>
		public virtual extern event _IStatMgrAppEvents_AppSuspendEventHandler AppSuspend;

		public virtual extern event _IStatMgrAppEvents_AppResumeEventHandler AppResume;

		public virtual extern event _IStatMgrAppEvents_AppShutdownEventHandler AppShutdown;
	}
}
