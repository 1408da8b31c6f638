using Microsoft.Win32;
using Valbeza.Services;
using System.Windows.Forms;

namespace Valbeza.Wpf
{
    /// <summary>
    /// Shows WinForms and WPF dialogs through one service.
    /// </summary>
    public class DialogManager : IDialogManager, IService
    {
        public DialogResult ShowDialog(System.Windows.Forms.FileDialog commonDialog)
        {
            IsDialogOpen = true;
            try
            {
                return commonDialog.ShowDialog();
            }
            finally
            {
                IsDialogOpen = false;
            }
        }

        public bool? ShowDialog(Microsoft.Win32.FileDialog commonDialog)
        {
            IsDialogOpen = true;
            try
            {
                // The nullable result from the WPF dialog is passed back unchanged.
                return commonDialog.ShowDialog();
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
