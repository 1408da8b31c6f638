#pragma warning disable 1591

/// <summary>
/// Module1
/// </summary>
internal partial class Module1 {
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static int ShutdownStarted;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static global::ModuleLoading.Progress StartupProgress;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static global::ModuleLoading.Progress CleanupProgress;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static int ModuleInitialized;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static bool IsInitializing;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static global::ModuleLoading.Progress LoadProgress;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static global::ModuleLoading.Progress UnloadProgress;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static unsafe void* ManagedObjectHandle;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static int LockRefCount;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static ulong __exit_list_size_app_domain;
    
    [global::System.Runtime.CompilerServices.FixedAddressValueTypeAttribute()]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    
    [global::System.Runtime.InteropServices.DllImportAttribute("KERNEL32.dll", EntryPoint="DecodePointer")]
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* DecodePointer(void* _Ptr);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("KERNEL32.dll", EntryPoint="EncodePointer")]
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeature")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_GetFeature(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_RegenerateActiveServerList")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_RegenerateActiveServerList();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetSuppressDUPGROUP")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_SetSuppressDUPGROUP(int p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetAppInhouseMode")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void plp_SetAppInhouseMode(int p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetFeatureVariable")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_SetFeatureVariable(sbyte* p0, sbyte* p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="free", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void free(void* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_ReleaseFeature")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_ReleaseFeature(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_FeatureNameParts3")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_FeatureNameParts3(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetVersion")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void plp_SetVersion(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="liAppPlatformBaseSetup", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int liAppPlatformBaseSetup(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatConfigId")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_GetFeatConfigId(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatureFromVariable")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_GetFeatureFromVariable(sbyte* p0, sbyte* p1, sbyte** p2, sbyte* p3, sbyte* p4);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="strcpy_s", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetResourceProdFilter")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void plp_SetResourceProdFilter(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_ReleaseAll")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_ReleaseAll();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_Refresh")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_Refresh();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="liGetAgentSuite", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern liAgentSuiteT liGetAgentSuite();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcp140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__ExceptionPtrDestroy", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="delete", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void delete(void* p0, ulong p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__std_exception_copy", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="gen_option_list")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* gen_option_list(sbyte* p0, int p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetOptNumFromInternalName")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_GetOptNumFromInternalName(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_OptionName")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_OptionName(int p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_SetBorrowingConfigure")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_SetBorrowingConfigure(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcp140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__ExceptionPtrCopy", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_putenv", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int _putenv(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_ReInitialize")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void plp_ReInitialize();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="calloc", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void* calloc(ulong p0, ulong p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="strtok", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* strtok(sbyte* p0, sbyte* p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_FeatureNameParts")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_FeatureNameParts(sbyte* p0, sbyte* p1, sbyte* p2);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatureFromList")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_GetFeatureFromList(sbyte* p0, sbyte* p1, sbyte** p2, sbyte* p3);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="NativeDelete", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void NativeDelete(void* p0, ulong p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="cu_UnIndent", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* cu_UnIndent(byte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__std_exception_destroy", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_ReadLicensesForSpecialInhouse")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_ReadLicensesForSpecialInhouse(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatureLineExpDate")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_GetFeatureLineExpDate();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_invalid_parameter_noinfo_noreturn", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatureLineIssued")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_GetFeatureLineIssued();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_HostId")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe sbyte* plp_HostId(int p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_localtime64", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe tm* _localtime64(long* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_CxxThrowException", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="NativeAllocate", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void* NativeAllocate(ulong p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_InitFeatureLineInfo")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_InitFeatureLineInfo(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_BorrowEarlyReturn")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_BorrowEarlyReturn(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="NativeRelease", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void NativeRelease(sbyte* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="new", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void* @new(ulong p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_wputenv", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int _wputenv(char* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="memmove", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetNewFeatureLineInfo")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void plp_GetNewFeatureLineInfo(sbyte* p0, sbyte** p1, sbyte** p2, sbyte** p3, sbyte** p4, sbyte** p5, sbyte** p6, sbyte** p7, sbyte** p8, sbyte** p9, sbyte** p10, sbyte** p11, sbyte** p12, sbyte** p13, sbyte** p14, sbyte** p15, sbyte** p16, sbyte** p17, sbyte** p18, sbyte** p19);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetAllBorrowedFeatures")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int plp_GetAllBorrowedFeatures(int p0, sbyte** p1, sbyte** p2);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_GetFeatureLineDoesExpire")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_GetFeatureLineDoesExpire();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="cu_UnIndentN", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int cu_UnIndentN(sbyte* p0, byte* p1, int p2);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="NativeDelete", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void NativeDelete(void* p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("selnerixlm", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="plp_IHaveOption")]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int plp_IHaveOption(int p0);
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void* _getFiberPtrId();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_cexit", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _cexit();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("kernel32", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="Sleep", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Sleep(uint p0);
    
    [global::System.Runtime.InteropServices.DllImportAttribute("msvcrt", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="abort", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void abort();
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void __security_init_cookie();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__FrameUnwindFilter", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _Init_thread_wait_v2();
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _Init_thread_notify();
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _Init_thread_unlock();
    
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _Init_thread_lock();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__current_exception_context", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void** __current_exception_context();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="terminate", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void terminate();
    
    [global::System.Runtime.InteropServices.DllImportAttribute("vcruntime140", CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="__current_exception", SetLastError=true)]
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [global::System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern unsafe void** __current_exception();
    
    internal static unsafe void* @new(ulong __unnamed000, void* _Where, c.__clr_placement_new_t __unnamed002) {
        return _Where;
    }
    
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* t) {
        global::Module1.__ExceptionPtrDestroy(((void*)(t)));
    }
    
    internal static unsafe std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* t, std._Iterator_base12* _Right) {
        *((long*)(t)) = *((long*)(_Right));
        return t;
    }
    
    internal static void AssertCondition([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool value) {
        object[] param = new object[0];
        global::Valbeza.DebugTools.DevAssert(value, null, param);
    }
    
    internal static int FailAssertOption(int option) {
        object[] param = new object[0];
        global::Valbeza.DebugTools.DevAssert(false, null, param);
        return 1;
    }
    
    internal static int FailAssertOptionAlt(int opt) {
        object[] param = new object[0];
        global::Valbeza.DebugTools.DevAssert(false, null, param);
        return 1;
    }
    
    internal static unsafe int ReportLicenseOptionStatus(sbyte* feature, int pass, int total_attempts, int interval) {
        int opt = plp_GetOptNumFromInternalName(feature);
        if ((opt < 0)) {
            global::Module1.ShowLicenseMessage(global::Valbeza.License.LicenseMessageName.LicenseRequestFailedE, feature, -1, global::SelneRix.license_status_e.license_expired);
        }
        else {
            object[] param = new object[0];
            global::Valbeza.DebugTools.DevAssert(false, null, param);
            global::Module1.ShowLicenseMessage(global::Valbeza.License.LicenseMessageName.LostOptionE, plp_OptionName(opt), opt, global::SelneRix.license_status_e.license_expired);
        }
        return 0;
    }
    
    internal static int ComputeLicenseResult() {
        int retval = 1;
        int retvalRefresh = 0;
        if ((fv == 0)) {
            retvalRefresh = plp_Refresh();
        }
        if ((liGetAgentSuite() == global::liAgentSuiteT.LI_INHOUSE_SPECIAL)) {
            if ((retvalRefresh >= 5)) {
                retval = 0;
            }
        }
        else if ((fv > 0)) {
            retval = global::Module1.ra() != 0? retval : 0;
        }
        return retval;
    }
    
    internal static unsafe int ReleaseAndBorrowFeature(sbyte* feature_name, sbyte* borrow_str, int reinit) {
        if (((reinit != 0) 
                    && (fg == 0))) {
            plp_ReleaseAll();
            plp_ReInitialize();
            if ((fv > 0)) {
                do {
                    qz(0);
                }
                while ((fv > 0));
            }
        }
        if ((borrow_str != null)) {
            plp_SetBorrowingConfigure(borrow_str);
        }
        int result = rj(feature_name, fg);
        fg = 0;
        if ((borrow_str != null)) {
            plp_ReInitialize();
        }
        var retval = -1;
        if ((result == 0)) {
            retval = ~(retval);
        }
        return retval;
    }
    
    internal static unsafe int InitializeLicensePlatform() {
        liAppPlatformBaseSetup(null);
        return ((int)(liGetAgentSuite()));
    }
    
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStandardAgentSuite() {
        return (liGetAgentSuite() == global::liAgentSuiteT.LI_INHOUSE_SPECIAL);
    }
    
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsAlternateAgentSuite() {
        return (liGetAgentSuite() == global::liAgentSuiteT.LI_COMMERCIAL);
    }
    
    internal static unsafe global::NullStream* ReturnStreamForStringPtr(global::NullStream* stream, sbyte** value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForStringPtrAlt(global::NullStream* stream, sbyte** value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForUPtr(global::NullStream* stream, a.u* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForIntPtr(global::NullStream* stream, int* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForAfPtr(global::NullStream* stream, a.af* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForLicenseStatusPtr(global::NullStream* stream, global::SelneRix.license_status_e* value) {
        return stream;
    }
    
    internal static unsafe int CopyFeatureName(a.bz* _Destination, sbyte* _Source) {
        return strcpy_s(((sbyte*)(_Destination)), 31, _Source);
    }
    
    internal static unsafe global::NullStream* ReturnStreamForZPtr(global::NullStream* stream, a.z* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForWPtr(global::NullStream* stream, a.w* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForAgPtr(global::NullStream* stream, a.ag* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForCbPtr(global::NullStream* stream, a.cb* value) {
        return stream;
    }
    
    internal static unsafe global::NullStream* ReturnStreamForSPtr(global::NullStream* stream, a.s* value) {
        return stream;
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static unsafe std.bm* CopyBmIterator(std.bm* t, std.bm* _Right) {
        return t;
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static unsafe std.bn* CopyBnIterator(std.bn* t, std.bn* _Right) {
        return t;
    }
    
    internal static unsafe void* @new(ulong __unnamed000, void* _Where, i.__clr_placement_new_t __unnamed002) {
        return _Where;
    }
    
    internal static unsafe tm* ConvertLocalTime(long* _Time) {
        return _localtime64(_Time);
    }
    
    internal static unsafe void* @new(ulong _Size, void* _Where) {
        return _Where;
    }
    
    internal static long MaxTimeValue() {
        var retval = long.@MaxValue;
        return retval;
    }
    
    internal static unsafe void* AllocateBytes(ulong _Bytes) {
        return global::Module1.@new(_Bytes);
    }
    
    internal static unsafe void ResetContainerBase(std._Container_base0* t) {
    }
    
    internal static unsafe void ResetContainerBaseWithAllocator(std._Container_base0* t, std._Fake_allocator* __unnamed001) {
    }
    
    internal static unsafe int ShowLicenseMessage(global::Valbeza.License.LicenseMessageName msgName, sbyte* msg, int option_num, global::SelneRix.license_status_e license_status) {
        global::Module1.AssertCondition((option_num < 0));
        global::System.Nullable<bool> ok = new System.Nullable<bool>();
        if ((license_status == global::SelneRix.license_status_e.license_ok)) {
            ok = new System.Nullable<bool>(true);
        }
        else if ((license_status == global::SelneRix.license_status_e.license_in_error_state)) {
            ok = new System.Nullable<bool>(false);
        }
        var nativeMsg = ((System.IntPtr)(msg));
        global::SelneRix.LicenseImpl.DisplayLicenseMessageStatic(new global::Valbeza.License.LicenseCbArgs(msgName, global::System.Runtime.InteropServices.Marshal.PtrToStringAnsi(nativeMsg), ok));
        return 0;
    }
    
    internal static unsafe sbyte* ConvertBaToCharPtr(std.ba* t) {
        return global::Module1.sz(((std.bl*)(t)));
    }
    
    internal static unsafe void ResetBh(std.bh* t) {
    }
    
    internal static unsafe void ResetBl(std.bl* t) {
    }
    
    internal static unsafe std.bn* CastBaToBn(std.ba* t) {
        return ((std.bn*)(t));
    }
    
    internal static unsafe void ResetBlBxty(std.bl._Bxty* t) {
    }
    
    internal static unsafe std.bn* CastBhToBn(std.bh* t) {
        return ((std.bn*)(t));
    }
    
    internal static unsafe void ResetBlBxtyAlt(std.bl._Bxty* t) {
    }
    
    internal static unsafe void ResetBlAlt(std.bl* t) {
    }
    
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }
    
    internal static unsafe ulong* MaxUlongPtr(ulong* _Left, ulong* _Right) {
        ulong* result;
        if ((*_Left >= *_Right)) {
            result = _Left;
        }
        else {
            result = _Right;
        }
        return result;
    }
    
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, ulong _Count) {
        memmove(((void*)(_First1)), ((void*)(_First2)), _Count);
        return _First1;
    }
    
    internal static ulong IdentityLength(ulong _Len) {
        return _Len;
    }
    
    internal static unsafe sbyte* IdentityCharPtr(sbyte* _Ptr) {
        return _Ptr;
    }
    
    internal static unsafe void NoOpCharPtrPtr(sbyte** _Obj) {
    }
    
    internal static unsafe ulong MaxSizeBa(std.ba* t) {
        ulong retval = 9223372036854775807;
        return retval;
    }
    
    internal static unsafe std.bn* BnIteratorIdentity(std.bn* t) {
        return t;
    }
    
    internal static unsafe std.bn* CastBaToBnAlt(std.ba* t) {
        return ((std.bn*)(t));
    }
    
    internal static unsafe ulong MaxSizeBn(std.bn* __unnamed000) {
        return ulong.MaxValue;
    }
    
    internal static unsafe std.bn* CastBhToBnAlt(std.bh* t) {
        return ((std.bn*)(t));
    }
    
    internal static unsafe sbyte* AllocateWithIncrement(std.bn* _Al, ulong* _Capacity) {
        *((long*)(_Capacity)) = (*((long*)(_Capacity)) + 1);
        ulong _User_capacity = *_Capacity;
        var retval = global::Module1.AllocateCount(_Al, _User_capacity);
        *((long*)(_Capacity)) = (*((long*)(_Capacity)) + -1);
        return retval;
    }
    
    internal static unsafe void AssignCharPtrPtr(sbyte** _Obj, sbyte** _Val) {
        *((long*)(_Obj)) = *((long*)(_Val));
    }
    
    internal static unsafe sbyte** IdentityCharPtrPtr(sbyte** _Val) {
        return _Val;
    }
    
    internal static unsafe ulong* MaxUlongPtrReversed(ulong* _Left, ulong* _Right) {
        ulong* result;
        if ((*_Right >= *_Left)) {
            result = _Left;
        }
        else {
            result = _Right;
        }
        return result;
    }
    
    internal static unsafe sbyte* AllocateFromBn(std.bn* _Al, ulong* _Count) {
        return global::Module1.AllocateCount(_Al, *_Count);
    }
    
    internal static unsafe sbyte** IdentityCharPtrPtrArg(sbyte** _Arg) {
        return _Arg;
    }
    
    internal static unsafe sbyte* AllocateCount(std.bn* __unnamed000, ulong _Count) {
        void* retval;
        if ((_Count == 0)) {
            retval = null;
        }
        else if ((_Count >= 4096)) {
            retval = global::Module1.uh(_Count);
        }
        else {
            retval = global::Module1.@new(_Count);
        }
        return ((sbyte*)(retval));
    }
    
    internal static unsafe void* AllocateBytesChecked(ulong _Bytes) {
        void* retval;
        if ((_Bytes == 0)) {
            retval = null;
        }
        else if ((_Bytes >= 4096)) {
            retval = global::Module1.uh(_Bytes);
        }
        else {
            retval = global::Module1.@new(_Bytes);
        }
        return retval;
    }
    
    internal static ulong IdentityCount(ulong _Count) {
        return _Count;
    }
    
    internal static void ThrowNestedLoadFailure(global::System.Exception innerException, global::System.Exception nestedException) {
        throw new global::ModuleLoading.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C" +
            "++ module to fail to load." +
                "\n", innerException, nestedException);
    }
    
    internal static void ThrowLoadError(string errorMessage) {
        throw new global::ModuleLoading.ModuleLoadException(errorMessage);
    }
    
    internal static void ThrowLoadErrorWithInner(string errorMessage, global::System.Exception innerException) {
        throw new global::ModuleLoading.ModuleLoadException(errorMessage, innerException);
    }
    
    internal static void AddUninitializer(global::System.EventHandler handler) {
        global::ModuleLoading.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }
    
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code() {
        uint _reason = global::Module1.__scrt_native_dllmain_reason;
        switch (_reason) {
            case 0:
            case 1:
            {
                return false;
            }
            }
        return true;
    }
    
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe int NoOpExitCallback(void* cookie) {
        global::System.GC.KeepAlive(int.@MaxValue);
        return 0;
    }
    
    [global::System.Security.SecuritySafeCriticalAttribute()]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() {
        if ((up() 
                        && !mf)) {
            return true;
        }
        if ((uq() 
                        && (!ml 
                        && (__scrt_current_native_startup_state == global::__scrt_native_startup_state.__scrt_uninitialized)))) {
            return true;
        }
        return false;
    }
    
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMdFlagSet() {
        return md;
    }
    
    internal static void ResetInitFlag() {
        global::Module1.ModuleInitialized = 0;
    }
    
    internal static void ResetExitGuard() {
        global::Module1.ShutdownStarted = 0;
    }
    
    internal static void ResetIsInitializing() {
        global::Module1.IsInitializing = false;
    }
    
    internal static void ResetLoadProgress() {
        global::Module1.LoadProgress = global::ModuleLoading.Progress.Unstarted;
    }
    
    internal static void ResetStartupProgress() {
        global::Module1.StartupProgress = global::ModuleLoading.Progress.Unstarted;
    }
    
    internal static void ResetUnloadProgress() {
        global::Module1.UnloadProgress = global::ModuleLoading.Progress.Unstarted;
    }
    
    internal static void ResetCleanupProgress() {
        global::Module1.CleanupProgress = global::ModuleLoading.Progress.Unstarted;
    }
    
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe void InitializeAppDomainFailure(global::ModuleLoading.LanguageSupport* t) {
        SetTargetMessage(((dg*)(t)), "The C++ module failed to load while attempting to initialize the defaul" +
                "t appdomain." +
                "\n");
        ut();
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    internal static void RunAppExitCallback() {
        global::Module1._app_exit_callback();
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe int ExitCallbackCleanup(void* cookie) {
        global::Module1._exit_callback();
        global::Module1.mf = false;
        if (global::Module1.mi) {
            global::Module1._cexit();
            global::Module1.__scrt_current_native_startup_state = global::__scrt_native_startup_state.__scrt_uninitialized;
            global::Module1.mi = false;
        }
        global::Module1.ml = false;
        return 0;
    }
    
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    [global::System.Runtime.ConstrainedExecution.PrePrepareMethodAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static void OnProcessExit(object __unnamed000, global::System.EventArgs __unnamed001) {
        if (((ModuleInitialized != 0) 
                    && (global::System.Threading.Interlocked.Exchange(ref ShutdownStarted, 1) == 0))) {
            bool doCleanup = (global::System.Threading.Interlocked.Decrement(ref mg) == 0);
            RunAppExitCallback();
            if (doCleanup) {
                vl();
            }
        }
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FinalizeLanguageSupport(global::ModuleLoading.LanguageSupport* t, global::System.Exception innerException) {
        try {
            bool performCleanup = (global::System.Threading.Interlocked.Decrement(ref mg) == 0);
            RunAppExitCallback();
            if (performCleanup) {
                vl();
            }
        }
        catch (global::System.Exception cleanupException) {
            ThrowNestedLoadFailure(innerException, cleanupException);
        }
        catch {
            ThrowNestedLoadFailure(innerException, null);
        }
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe global::ModuleLoading.LanguageSupport* CreateLanguageSupport(global::ModuleLoading.LanguageSupport* t) {
        AllocateHandle(((dg*)(t)));
        return t;
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void DisposeLanguageSupport(global::ModuleLoading.LanguageSupport* t) {
        FreeHandle(((dg*)(t)));
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void StartLanguageSupport(global::ModuleLoading.LanguageSupport* t) {
        bool attemptedCleanup = false;
        global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            SetTargetMessage(((dg*)(t)), "The C++ module failed to load." +
                    "\n");
            global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                global::System.Threading.Interlocked.Increment(ref mg);
                attemptedCleanup = true;
            }
            vi(t);
        }
        catch (global::System.Exception loadException) {
            if (attemptedCleanup) {
                FinalizeLanguageSupport(t, loadException);
            }
            ThrowLoadErrorWithInner(GetErrorMessage(((dg*)(t))), loadException);
        }
        catch {
            if (attemptedCleanup) {
                FinalizeLanguageSupport(t, null);
            }
            ThrowLoadErrorWithInner(GetErrorMessage(((dg*)(t))), null);
        }
    }
    
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe string GetErrorMessage(dg* t) {
        System.IntPtr nativeHandle = ((System.IntPtr)(((long)(*((long*)(t))))));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(nativeHandle));
        return ((string)(handle.Target));
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe dg* SetTargetMessage(dg* t, string obj) {
        var nativeHandle = ((System.IntPtr)(((long)(*((long*)(t))))));
        var handle = ((System.Runtime.InteropServices.GCHandle)(nativeHandle));
        handle.Target = obj;
        return t;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeHandle(dg* t) {
        var nativeHandle = ((System.IntPtr)(((long)(*((long*)(t))))));
        var handle = ((System.Runtime.InteropServices.GCHandle)(nativeHandle));
        handle.Free();
        *((long*)(t)) = 0;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe dg* AllocateHandle(dg* t) {
        var nativeHandle = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null)));
        *((long*)(t)) = (long)nativeHandle;
        return t;
    }
    
    [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor) {
        global::Module1.__ehvec_dtor(ptr, size, ((ulong)(count)), destructor);
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe System.ValueType GetManagedObject() {
        if ((ManagedObjectHandle != null)) {
            var nativeMetadataHandle = new System.IntPtr(ManagedObjectHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(nativeMetadataHandle);
        }
        return null;
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void SetManagedObject(object value) {
        global::Module1.ManagedObjectHandle = null;
        global::Module1.vy(value);
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasManagedObject() {
        return (global::Module1.vz() != null);
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void EnsureManagedObject() {
        if ((!HasManagedObject())) {
            SetManagedObject(new object());
            LockRefCount = 0;
        }
        LockRefCount = (LockRefCount + 1);
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void ReleaseLockRef() {
        LockRefCount = (LockRefCount + -1);
        if ((LockRefCount == 0)) {
            wa();
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static void EnterLock() {
        System.Threading.Monitor.Enter(vz());
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void ExitLock() {
        System.Threading.Monitor.Exit(vz());
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLock() {
        bool retval = false;
        if (global::Module1.HasManagedObject()) {
            global::Module1.EnterLock();
            retval = true;
        }
        return retval;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLock() {
        bool retval = false;
        if (global::Module1.HasManagedObject()) {
            global::Module1.ExitLock();
            retval = true;
        }
        return retval;
    }
    
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IncrementAndCheck() {
        global::Module1.EnsureManagedObject();
        return global::Module1.HasManagedObject();
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static void DecrementLockRef() {
        global::Module1.ReleaseLockRef();
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe int _initatexit_m() {
        bool needsInitialization = true;
        int retval = 0;
        if ((global::Module1.IncrementAndCheck() == needsInitialization)) {
            var allocated = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            global::Module1.oq = ((delegate*<void>*)(global::Module1.EncodePointer(allocated.ToPointer())));
            global::Module1.ov = global::Module1.oq;
            global::Module1.os = 32;
            retval = 1;
        }
        return retval;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe int _initatexit_app_domain() {
        bool needsInitialization = true;
        if ((global::Module1.IncrementAndCheck() == needsInitialization)) {
            var allocated = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = ((delegate*<void>*)(EncodePointer(allocated.ToPointer())));
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(global::ModuleLoading.ThisModule).Module.ModuleHandle;
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        var functionPointer = GetThisModuleHandle().ResolveMethodHandle(((int)(((nint)(methodToken))))).GetFunctionPointer();
        return ((delegate*<void*>)(functionPointer.ToPointer()));
    }
}
