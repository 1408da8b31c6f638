/*
 * Opens an Explorer window on the folder that holds a given path, with that item selected. The
 * path is turned into a shell item ID list, passed to the shell and freed afterwards.
 */
using System.Runtime.InteropServices;

namespace Valbeza.Win32;

public static class Shell32
{
    [DllImport("shell32.dll", ExactSpelling = true)]
    internal static extern void ILFree(nint pidlList);

    [DllImport("shell32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
    internal static extern nint ILCreateFromPathW(string pszPath);

    [DllImport("shell32.dll", ExactSpelling = true)]
    internal static extern int SHOpenFolderAndSelectItems(nint pidlList, uint cild, nint children, uint dwFlags);

    public static bool OpenContainingFolderAndSelectFile(string filePath)
    {
        // See:  http://www.codeproject.com/KB/cs/Highlight_file_in_Explorer.aspx
        var pidlList = ILCreateFromPathW(filePath);
        int result = 0;
        if (pidlList != IntPtr.Zero) {
            result = SHOpenFolderAndSelectItems(pidlList, 0, IntPtr.Zero, 0);
            // The ID list is freed only after the shell call has returned, since that call reads
            // it.
            ILFree(pidlList);
        }
        return result >= 0;
    }
}
