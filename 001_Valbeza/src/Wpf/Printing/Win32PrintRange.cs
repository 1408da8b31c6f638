using System;

namespace Valbeza.Wpf.Printing
{
	/// <summary>
	/// Values are Win32 print dialog flags: AllPages is 0, and CurrentPage (0x400000) sits far
	/// above Selection and SomePages.
	/// </summary>
	[Serializable]
	public enum Win32PrintRange : uint
	{
		/// <summary>
		/// Print all pages.
		/// </summary>
		AllPages = 0x00000000,

		/// <summary>
		/// Print current page.
		/// </summary>
		CurrentPage = 0x00400000,

		/// <summary>
		/// Print selection.
		/// </summary>
		Selection = 0x00000001,

		/// <summary>
		/// Print page range.
		/// </summary>
		SomePages = 0x00000002
	}
}
