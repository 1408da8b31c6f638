/*
 * Exposes an OLE object's viewport size and its auto-resize setting.
 */
using System.Windows;

namespace Valbeza.PersistentData
{
	public interface IOleSizeData
	{
		bool AutoResize { get; }
		Size OleViewportSize { get; }
		bool HasFakeOleViewportSize { get; }
	}
}
