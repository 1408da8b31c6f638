/*
 * Lists the keys for errors and warnings raised when a URL cannot be opened.
 */
namespace Valbeza.IO
{
	public enum NavigateUrlErrorWarningKeys
	{
		FailedToOpenUrl,
		UntrustedSource,
		UnsupportedUrlProtocol,
		FileNotExist,
		UnsupportedUrlFormat,
		AccessSecurityIssue,
		DontOpenWhileSaveAs,
	}
}
