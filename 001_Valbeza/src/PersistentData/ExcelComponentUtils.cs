/*
 * Finds the class id registered for the Excel.Sheet ProgID and checks it against four fixed class
 * ids. Callers can use this to ask whether an Excel container can be created, or whether the
 * registered id is the _excel8Guid one. IsVersionInstalled works from an existing object instead:
 * it asks the object for its class id through IPersist, then checks whether ole32 can map that id
 * back to a ProgID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Valbeza.PersistentData
{
    public static class ExcelComponentUtils
    {
        public const string ExcelSheetProgId = "Excel.Sheet";

        [DllImport("ole32.dll", PreserveSig = false, CharSet = CharSet.Unicode)]
        private static extern string ProgIDFromCLSID([In] ref Guid clsid);

        /// <summary>
        /// Returns Guid.Empty when no COM type is registered for the ProgID, and
        /// IsSupportedExcelGuid then rejects that value.
        /// </summary>
        public static Guid GetExcelSheetGuid(string excelSheetProgId)
        {
            Type comType = Type.GetTypeFromProgID(excelSheetProgId);
            if (comType != null)
            {
                return comType.GUID;
            }

            return Guid.Empty;
        }

        public static bool IsSupportedExcelGuid(Guid guid)
        {
            var excelGuids = new List<Guid>() { _excel8Guid, _excel12Guid, _excelMacroEnabled12Guid, _excelBinaryMacroEnabled12Guid };
            return excelGuids.Contains(guid);
        }

        public static bool CanCreateExcelContainer()
        {
            Guid excelGuid = GetExcelSheetGuid(ExcelSheetProgId);
            return IsSupportedExcelGuid(excelGuid);
        }

        public static bool IsExcel8Installed
        {
            get { return GetExcelSheetGuid(ExcelSheetProgId) == _excel8Guid; }
        }

        public static bool? IsVersionInstalled(object comObject)
        {
            IPersist comPeristent = comObject as IPersist;
            if (comPeristent != null)
            {
                Guid comewGuid = comPeristent.GetClassID(); // CLSID of the existing object
                try
                {
                    // With PreserveSig false, a failing HRESULT is thrown as a COMException, so
                    // reaching the return means the id is registered; the ProgID string itself is
                    // discarded.
                    ProgIDFromCLSID(ref comewGuid);
                    return true;
                }
                catch (COMException)
                {
                    // An unregistered id still counts as installed only when it equals _excel8Guid
                    // and the currently registered Excel.Sheet id is one of the four supported
                    // ids.
                    return comewGuid == _excel8Guid && CanCreateExcelContainer();
                }
            }

            // Null means the object does not implement IPersist, so no answer can be given.
            return null;
        }

        private static readonly Guid _excel8Guid = new Guid("{00020820-0000-0000-C000-000000000046}");
        private static readonly Guid _excel12Guid = new Guid("{00020830-0000-0000-C000-000000000046}");
        private static readonly Guid _excelMacroEnabled12Guid = new Guid("{00020832-0000-0000-C000-000000000046}");
        private static readonly Guid _excelBinaryMacroEnabled12Guid = new Guid("{00020833-0000-0000-C000-000000000046}");
    }
}
