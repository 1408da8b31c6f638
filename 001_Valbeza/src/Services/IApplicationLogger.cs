using System;

namespace Valbeza.Services
{
	/// <summary>
	/// Exception logging is now done exclusively through a service. This is primarily for 
	/// dependency injection. The application should manage the logs via the logging service.
	/// </summary>
	public interface IApplicationLogger : IService
	{
		/// <summary>
		/// Returns a string; IExceptionLogger documents its results as the application log path.
		/// </summary>
		string WriteToLog(string logType, string logContents);

		/// <summary>
		/// The Get methods return diagnostic text to include in logs.
		/// </summary>
		string GetListOfLoadedModulesData();

		string GetEnvironmentVariablesAndCommandLineArgumentsData();

		string GetLastApplicationLogPath();

		string GetApplicationStartTime();

		string LogFolder { get; set; }

		string GetMiscInfo();
	  string GetSystemInfoIfAvailable();
	}
}
