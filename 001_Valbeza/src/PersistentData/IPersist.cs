/*
 * Imports the COM IPersist interface by its IID. Because of InterfaceIsIUnknown, the runtime calls
 * GetClassID through the native vtable and returns the object's CLSID.
 */
using System;
using System.Runtime.InteropServices;
namespace Valbeza.PersistentData
{
  // COM interop:  https://msdn.microsoft.com/en-us/library/office/ff741882.aspx
  [Guid("0000010c-0000-0000-c000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport()]
  public interface IPersist
  {
    Guid GetClassID();
  }
}
