/*
 * Service for showing warning, question, error and info message boxes, each with and without an
 * owner window, plus an OK dialog and a question with checkboxes and keyed buttons. The exception
 * and critical message members are settable delegates, so the behaviour for those messages can be
 * replaced at runtime. IsDisabled is a settable flag kept with the service.
 */
using System;
using System.Windows;
using Valbeza.Services;

namespace Valbeza.Wpf
{
	public interface IMessageBoxManager : IService
	{
		bool IsDisabled { get; set; }

		MessageBoxResult ShowWarning(Window window, string msg, string title);
		MessageBoxResult ShowQuestion(Window window, string msg, string title, MessageBoxButton button);
		MessageBoxResult ShowError(Window window, string msg, string title);
		MessageBoxResult ShowInfo(Window window, string msg, string title);

		/// <summary>
		/// These overloads take no Window, so choosing the owner is left to the implementation.
		/// </summary>
		MessageBoxResult ShowWarning(string msg, string title);
		MessageBoxResult ShowQuestion(string msg, string title, MessageBoxButton button);
		MessageBoxResult ShowError(string msg, string title);
		MessageBoxResult ShowInfo(string msg, string title);

		/// <summary>
		/// Buttons are named by string keys, with separate default and cancel keys, and the result
		/// is an int rather than a MessageBoxResult.
		/// </summary>
		int ShowQuestionWithOptions(Window window, string prompt, string title,
			MessageBoxImage icon, CheckBoxData[] checkBoxesData,
			string[] buttonsKey, string defaultButtonKey, string cancelButtonKey);

		/// <summary>
		/// Show a dialog box with the given message/caption/buttons on a worker thread.
		/// </summary>
		MessageBoxResult ShowOkDialog(Window ownerWindow, 
                                  string message, 
                                  string caption, 
                                  MessageBoxImage imageName);

		/// <summary>
		/// Takes only the message text and returns nothing.
		/// </summary>
		Action<string> ShowExceptionMessage { set; get; }

		/// <summary>
		/// These delegates match the owner-window overloads: window, message, title and, for
		/// questions, the button set.
		/// </summary>
		Func<Window, string, string, MessageBoxResult> ShowCriticalErrorMessage { set; get; }
		Func<Window, string, string, MessageBoxResult> ShowCriticalWarningMessage { set; get; }
		Func<Window, string, string, MessageBoxButton, MessageBoxResult> ShowCriticalQuestionMessage { set; get; }
	}
}
