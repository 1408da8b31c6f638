// Stand-in declarations for the Microsoft C++ runtime's module load/exit support and STL types
// that the mixed-mode module's generated glue (Module1.g.cs) names. The real ones come from the
// C++ compiler's runtime libraries, which do not exist here. Only the members that the glue
// names are declared; no licensing job runs through them.
#pragma warning disable 1591

namespace ModuleLoading
{
    internal enum Progress
    {
        Unstarted,
        Started,
        Finished
    }

    internal struct LanguageSupport
    {
        public long Handle;
    }

    internal struct ThisModule
    {
    }

    internal class ModuleLoadException : System.Exception
    {
        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public System.Exception NestedException { get; }
    }

    internal static class ModuleUninitializer
    {
        internal static class _ModuleUninitializer
        {
            /// <summary>
            /// Each handler is attached straight to both DomainUnload and ProcessExit, so handlers
            /// run in the order they were added; the C++ runtime's own uninitializer instead keeps
            /// its handlers in a list and calls them in reverse order of registration.
            /// </summary>
            internal static void AddHandler(System.EventHandler handler)
            {
                System.AppDomain.CurrentDomain.DomainUnload += handler;
                System.AppDomain.CurrentDomain.ProcessExit += handler;
            }
        }
    }
}

namespace std
{
    internal struct exception_ptr { public long _Data1; public long _Data2; }
    internal struct _Iterator_base12 { public long _Myproxy; }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct ba { }
    internal struct bh { }
    internal struct bm { }
    internal struct bn { }
    internal struct bl
    {
        internal struct _Bxty { }
    }
}

namespace a
{
    internal struct af { }
    internal struct ag { }
    internal struct bz { }
    internal struct cb { }
    internal struct s { }
    internal struct u { }
    internal struct w { }
    internal struct z { }
}

namespace c
{
    internal struct __clr_placement_new_t { }
}

namespace i
{
    internal struct __clr_placement_new_t { }
}

internal struct dg { public long Handle; }
internal struct NullStream { }
internal struct tm { public int tm_sec, tm_min, tm_hour, tm_mday, tm_mon, tm_year, tm_wday, tm_yday, tm_isdst; }
internal struct __std_exception_data { public System.IntPtr _What; public byte _DoFree; }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { public System.IntPtr ExceptionRecord; public System.IntPtr ContextRecord; }

internal enum __scrt_native_startup_state
{
    __scrt_uninitialized,
    __scrt_initializing,
    __scrt_initialized
}

/// <summary>
/// The runtime's module state that the glue reads. Nothing here starts or stops native code:
/// the module is a managed assembly on this machine.
/// </summary>
internal partial class Module1
{
    internal static bool mf;
    internal static bool ml;
    internal static bool mi;
    internal static bool md;
    internal static int mg;
    internal static unsafe delegate*<void>* oq;
    internal static unsafe delegate*<void>* ov;
    internal static ulong os;
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    private static object _managedObject;

    internal static bool up() => true;

    internal static bool uq() => false;

    internal static unsafe void vi(ModuleLoading.LanguageSupport* t)
    {
        ModuleInitialized = 1;
    }

    internal static void ut()
    {
    }

    internal static void vl()
    {
        ModuleInitialized = 0;
    }

    internal static void vy(object value)
    {
        _managedObject = value;
    }

    internal static object vz() => _managedObject;

    internal static void wa()
    {
        _managedObject = null;
    }

    internal static unsafe void* uh(ulong count) => System.Runtime.InteropServices.Marshal.AllocHGlobal((System.IntPtr)(long)count).ToPointer();

    internal static unsafe sbyte* sz(std.bl* t) => (sbyte*)t;

    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }

    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
        for (ulong index = count; index > 0; index--)
        {
            destructor((byte*)ptr + (index - 1) * size);
        }
    }
}
