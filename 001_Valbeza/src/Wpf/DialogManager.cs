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
        public DialogResult ShowDialog(System.Windows.Forms.CommonDialog commonDialog)
        {
            return commonDialog.ShowDialog();
        }

        public bool? ShowDialog(Microsoft.Win32.CommonDialog commonDialog)
        {
            // The nullable result from the WPF dialog is passed back unchanged.
            return commonDialog.ShowDialog();
        }

        public bool IsConnected { get; set; }
    }
}
