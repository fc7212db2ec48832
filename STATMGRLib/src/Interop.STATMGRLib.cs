/*
 * Declares managed views of the COM interfaces of one component, so .NET code can call it through
 * a runtime callable wrapper. A caller gets a COM object and casts it to one of these interfaces,
 * which makes the runtime query for that interface's IID. Each call then goes straight through the
 * vtable, with strings marshalled as BSTRs and object parameters as VARIANTs. A failing HRESULT
 * from the native side is raised as an exception rather than returned, since every method is
 * declared void. The interfaces share no managed state.
 */
namespace STATMGRLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats the interface as dual:
    /// early-bound calls use vtable slots after the IDispatch methods, in declaration order.
    /// Reordering, inserting or removing members shifts every later slot and sends calls to the
    /// wrong native method.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("EF1E93AC-EDB7-11D3-912F-00105AAFF783")]
    [ComImport()]
    public interface IStatMgrCfg {
        /// <summary>
        /// DispId values only matter for late-bound IDispatch callers. The out VARIANT is converted
        /// to a managed object, such as a boxed number, a string or an array, depending on what the
        /// native side fills in.
        /// </summary>
        [DispId(1)]
        void GetData([Out, MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);
        
        [DispId(2)]
        void ClearReport();
        
        [DispId(3)]
        void LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);
        
        [DispId(4)]
        void ImportXDB([MarshalAs(UnmanagedType.Struct)] object Var, out int plResult);
        
        [DispId(5)]
        void ReadRegistryData(uint uType);
        
        [DispId(6)]
        void DeleteCatalogEntry([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry);
        
        [DispId(7)]
        void RegAddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, int lVmdID);
        
        [DispId(8)]
        void RegDelComponent([MarshalAs(UnmanagedType.BStr)] string bsName);
        
        [DispId(9)]
        void SetStationName([MarshalAs(UnmanagedType.BStr)] string bsStationName);
        
        /// <summary>
        /// Because the value is passed by ref, C# requires the caller to initialise the int before
        /// the call. The native side may overwrite it.
        /// </summary>
        [DispId(10)]
        void GetStatus(ref int plStatus);
        
        [DispId(11)]
        void SetStatus(int lStatus);
        
        /// <summary>
        /// Window handles are passed as 32-bit ints here, so callers must convert an IntPtr before
        /// calling.
        /// </summary>
        [DispId(12)]
        void ProcessComponentProperties([MarshalAs(UnmanagedType.BStr)] string bsName, int lVmdID, int lHwnd);
        
        [DispId(13)]
        void CfgAddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsParam, int lVmdID, int lHwnd);
        
        [DispId(14)]
        void CfgModifyComponent(int lOldVmdID, [MarshalAs(UnmanagedType.BStr)] string bsNewName, [MarshalAs(UnmanagedType.BStr)] string bsNewParam, int lNewVmdID, int lHwnd);
        
        [DispId(15)]
        void CfgDeleteComponent(int lVmdID, int lHwnd);
        
        [DispId(16)]
        void RingOn(int lVmdID, int Hwnd);
        
        [DispId(17)]
        void RingOff(int lVmdID, int Hwnd);
        
        [DispId(18)]
        void BootPCStation();
        
        [DispId(19)]
        void ShutdownPCStation();
        
        [DispId(20)]
        void SetStationOnline();
    }
    
    /// <summary>
    /// This is a separate interface with its own IID, so the same object must be cast again to
    /// reach these members.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("804001E1-AC23-11D5-B8EB-000102B74864")]
    [ComImport()]
    public interface IStatMgrCfg2 {
        [DispId(1)]
        void BuildXdbList([MarshalAs(UnmanagedType.Struct)] object Var, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar, out int plResult);
        
        [DispId(2)]
        void SetStationProperties(uint dwStatProperties);
        
        [DispId(3)]
        void CfgDeleteComponents([MarshalAs(UnmanagedType.Struct)] object Var, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar, int lHwnd);
        
        [DispId(4)]
        void CfgResetComponent(int VmdID, int lHwnd);
        
        /// <summary>
        /// Both out VARIANTs are produced by the native side. The managed caller receives two
        /// independent objects, plus the int result.
        /// </summary>
        [DispId(5)]
        void CheckIfXdbListCouldBeInstanciated([MarshalAs(UnmanagedType.Struct)] object Var, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar2, out int plResult);
        
        /// <summary>
        /// Unlike ImportXDB, the result here is ref, so the caller's initial value is sent in as
        /// well as read back.
        /// </summary>
        [DispId(6)]
        void ImportXDB2([MarshalAs(UnmanagedType.Struct)] object Var, ref int plResult, uint dwMode);
        
        [DispId(7)]
        void SetStationDiagProperties(uint dwStatDiagProperties);
        
        /// <summary>
        /// The uint is written only by the native side. The caller need not initialise it.
        /// </summary>
        [DispId(8)]
        void GetStationDiagProperties(out uint dwStatDiagProperties);
        
        [DispId(9)]
        void CfgStopComponent(int VmdID, int lHwnd);
        
        [DispId(10)]
        void CfgStartComponent(int VmdID, int lHwnd);
        
        [DispId(11)]
        void CheckIfAceConfigRequestListCouldBeInstanciated([MarshalAs(UnmanagedType.Struct)] object Var, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar2, out int plResult);
        
        [DispId(12)]
        void PerformACEConfigRequest([MarshalAs(UnmanagedType.Struct)] object Var, out int plResult, uint dwMode);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("225B7F24-D188-4CD6-9A6F-16412B78BDAD")]
    [ComImport()]
    public interface IStatMgrCfg3 {
        /// <summary>
        /// The string is marshalled as a BSTR. A null reference is passed as a null BSTR pointer.
        /// </summary>
        [DispId(1)]
        void SetXDBFileName([MarshalAs(UnmanagedType.BStr)] string bsXDBFileName);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("59DA4271-66A3-4D0D-86DE-C53E9ABEE624")]
    [ComImport()]
    public interface IStatMgrCfgLocalS7 {
        /// <summary>
        /// Passing by ref means the caller's initial value is visible to the native side before it
        /// writes the status back.
        /// </summary>
        [DispId(1)]
        void GetLocalS7Status(ref int plStatus);
        
        [DispId(2)]
        void SetLocalS7Status(int lStatus);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("A1BFDF30-F4D2-11D3-9140-00105AAFF783")]
    [ComImport()]
    public interface IStatMgrCmp {
        [DispId(1)]
        void LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);
        
        /// <summary>
        /// The component argument is passed as a raw IUnknown pointer. A managed object passed here
        /// is exposed to native code through a COM callable wrapper.
        /// </summary>
        [DispId(2)]
        void Login([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.IUnknown)] object lpunkComponent, out int plVmdID);
        
        [DispId(3)]
        void Logout([MarshalAs(UnmanagedType.BStr)] string bsName);
        
        [DispId(4)]
        void NotifySoftBusUse([MarshalAs(UnmanagedType.BStr)] string bsName, short nState);
        
        [DispId(5)]
        void GetSoftBusAvailability([MarshalAs(UnmanagedType.BStr)] string bsName, out short pnAvailable);
        
        /// <summary>
        /// The IUnknown returned becomes a runtime callable wrapper. The caller can cast it to
        /// further interfaces, and that cast performs its own QueryInterface.
        /// </summary>
        [DispId(6)]
        void FindComponentByName([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.IUnknown)] out object lpunkComponent, out int plVmdID);
        
        [DispId(7)]
        void FindComponentByVMDID(int lVmdID, [MarshalAs(UnmanagedType.IUnknown)] out object lpunkComponent, [MarshalAs(UnmanagedType.BStr)] out string pbsName);
        
        [DispId(8)]
        void CMPLock(int lVmdID);
        
        [DispId(9)]
        void CMPUnlock(int lVmdID);
        
        [DispId(10)]
        void GetData([Out, MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);
        
        [DispId(11)]
        void GetStatus(ref int plStatus);
        
        [DispId(12)]
        void GetComponentInfo(int lVmdID, [Out, MarshalAs(UnmanagedType.Struct)] out object pVar);
        
        [DispId(13)]
        void RestartCP(int lVmdID);
        
        [DispId(14)]
        void SetComponentStatus(int lVmdID, int lStatus);
        
        [DispId(15)]
        void SetComponentFlags(int lVmdID, int lFlags);
        
        /// <summary>
        /// Three inputs and one int output. The out int is written by the native side, so it needs
        /// no initial value.
        /// </summary>
        [DispId(16)]
        void ApplicationsUnlockedDialog(int lMessageMode, [MarshalAs(UnmanagedType.BStr)] string bsMsg, uint uType, uint uMode, out int plResult);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("A1BFDF33-F4D2-11D3-9140-00105AAFF783")]
    [ComImport()]
    public interface IStatMgrCmp2 {
        /// <summary>
        /// Both members continue the same dual layout, so their vtable slots again follow
        /// declaration order.
        /// </summary>
        [DispId(1)]
        void ModifyComponentName([MarshalAs(UnmanagedType.BStr)] string bsNewName, int plVmdID);
        
        [DispId(2)]
        void ModifyComponentState(int lVmdID, int lState);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("3DD2B421-A56A-4DBB-8C28-5E11CAB7657A")]
    [ComImport()]
    public interface IStatMgrXdBCfg {
        /// <summary>
        /// Each check takes a ref int that the caller must initialise. The native side writes the
        /// resulting state back through it.
        /// </summary>
        [DispId(1)]
        void CheckSoftbusCommunication(ref int plStatusSoftbus);
        
        [DispId(2)]
        void CheckComponentsLockingState(ref int plStatusLock);
        
        [DispId(3)]
        void CheckApplicationLockingState(int lVmdID, ref int plStatusLock);
    }
}
