/*
 * Thin IMouseFacade over WPF's static Mouse class. The override-cursor methods all go through
 * SetOverrideCursor, which returns the previous override cursor. A caller can keep the value
 * returned by ShowWaitCursor and pass it back to SetOverrideCursor later to restore the earlier
 * state.
 */
using System.Windows.Input;

namespace Valbeza.Services
{
    public class MouseFacade : IMouseFacade
    {
        #region Implementation of IPutOverrideCursor

        public Cursor ShowWaitCursor()
        {
            return SetOverrideCursor(Cursors.Wait);
        }

        public void ClearOverrideCursor()
        {
            // Setting the override to null removes it, so element cursors apply again.
            SetOverrideCursor(null);
        }

        #endregion

        #region Implementation of IGetOverrideCursor

        public Cursor GetOverrideCursor()
        {
            return Mouse.OverrideCursor;
        }

        #endregion

        #region Implementation of ISetOverrideCursor

        public Cursor SetOverrideCursor(Cursor cursor)
        {
            var oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
            return oldCursor;
        }

        #endregion

        /// <summary>
        /// Sets mouse cursor for the main window
        /// </summary>
        /// <param name="cursor"></param>
        /// <returns>true if setting the cursor success, false in case of falure</returns>
        public bool SetCursor(Cursor cursor)
        {
            // Returns Mouse.SetCursor's success flag.
            return Mouse.SetCursor(cursor);
        }

        #region Implementation of IService

        /// <summary>
        /// ServiceRegistry sets this when the service is added and clears it when the service is
        /// removed.
        /// </summary>
        public bool IsConnected { get; set; }

        #endregion
    }
}
