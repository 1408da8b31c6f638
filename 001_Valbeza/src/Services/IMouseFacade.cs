using System.Windows.Input;

namespace Valbeza.Services
{
	/// <summary>
	/// Lets tests replace the static Mouse cursor calls.
	/// </summary>
	public interface IMouseFacade : IService
	{
		/// <summary>
		/// Wrapper around Mouse.SetCursor
		/// </summary>
		bool SetCursor(Cursor cursor);

		/// <summary>
		/// Wrapper around Mouse.OverrideCursor
		/// </summary>
		Cursor ShowWaitCursor();

		/// <summary>
		/// Wrapper around Mouse.OverrideCursor
		/// </summary>
		void ClearOverrideCursor();

		/// <summary>
		/// Wrapper around Mouse.OverrideCursor
		/// </summary>
		Cursor GetOverrideCursor();

		/// <summary>
		/// Wrapper around Mouse.OverrideCursor
		/// </summary>
		Cursor SetOverrideCursor(Cursor cursor);
	}
}
