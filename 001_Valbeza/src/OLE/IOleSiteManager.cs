/*
 * Defines how the application hosts an OLE object in a site. A site is first created from a
 * ProgID, from a file (embedded or linked) or through a dialog. After that, the object can be run,
 * activated in place or out of place, sized, drawn to an HBITMAP, saved and loaded. Events report
 * the object's lifecycle and edits back to the host.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Valbeza.OLE
{
	public interface IOleSiteManager : IDisposable
	{
		bool CreateSiteFromProgID(string progID, string oleContainerPath);
		bool CreateSiteFromFile(string filePath, bool link, string oleContainerPath);
		bool SetExtent(int width, int height);
		void GetExtent(out int width, out int height);
		bool Save(string filename, string[] excludeElementsNames);
		/// <summary>
		/// The dictionary maps old GUIDs to new GUIDs, applied while loading.
		/// </summary>
		bool Load(string filename, Dictionary<Guid, Guid> guidsConversionDict);
		bool UpdateStorage();
		bool ActivateOutOfPlace();
		bool ActivateInPlace();
		bool ActivatePrimary();
		void Deactivate();
		IntPtr CreateHBitmap(Int32Rect newRect, IntPtr hwndPtr);
		void SetHostNames(string appName, string objName);
		OleResult Run();
		bool IsOutOfPlaceActive { get; }
		bool IsRunning { get; }
		string ProgId { get; }
		/// <summary>
		/// With forceRun set, the caller asks for the object to be run before it is returned.
		/// </summary>
		object GetOleObject(bool forceRun);
		bool SiteCreated { get; }
		event Action Saved;
		event Action Shown;
		event Action Hidden;
		event Action ViewChanged;
		event Action Closed;
		event Action DataChanged;
		event Action EditingStarted;
		event Action EditingEnded;
		/// <summary>
		/// The out flags report whether the user canceled, and otherwise whether the object is new
		/// and whether it is a link.
		/// </summary>
		bool CreateSiteWithDialog(IntPtr winHandle, string title, string oleContainerPath, out bool isNew, out bool isLink, out bool isCanceled);
		OleResult UpdateLink();
		void SetOleContainerPath(string containerPath);
	}

	/// <summary>
	/// Run and UpdateLink return these values in place of a bool.
	/// </summary>
	public enum OleResult
	{
		Success,
		UnknownFailure,
		CantOpenFile,
		MissingData,
		AppNotRegistered
	}
}
