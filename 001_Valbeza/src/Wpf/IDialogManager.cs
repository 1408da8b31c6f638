/*
 * Service that shows both Windows Forms and WPF file dialogs and has a settable dialog-open flag.
 */
using System.Windows.Forms;
using Valbeza.Services;

namespace Valbeza.Wpf
{
	public interface IDialogManager : IService
	{
		DialogResult ShowDialog(FileDialog fileDialog);
		bool? ShowDialog(Microsoft.Win32.FileDialog fileDialog);

		bool IsDialogOpen { set; get; }
	}
}
