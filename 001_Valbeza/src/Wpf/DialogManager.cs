/*
 * Shows either a Windows Forms or a Microsoft.Win32 file dialog through ShowWhileOpen, which sets
 * IsDialogOpen before the modal call and clears it in a finally block, so the flag resets even
 * when the dialog throws.
 */
using Microsoft.Win32;
using Valbeza.Services;
using System.Windows.Forms;

namespace Valbeza.Wpf
{
    public class DialogManager : IDialogManager, IService
    {
        public DialogResult ShowDialog(System.Windows.Forms.FileDialog commonDialog)
        {
            return ShowWhileOpen(commonDialog.ShowDialog);
        }

        public bool? ShowDialog(Microsoft.Win32.FileDialog commonDialog)
        {
            return ShowWhileOpen(commonDialog.ShowDialog);
        }

        /// <summary>
        /// IsDialogOpen is true while the dialog shows.
        /// </summary>
        private T ShowWhileOpen<T>(Func<T> showDialog)
        {
            IsDialogOpen = true;
            try
            {
                return showDialog();
            }
            finally
            {
                IsDialogOpen = false;
            }
        }

        public bool IsDialogOpen { get; set; }

        public bool IsConnected { get; set; }
    }
}
