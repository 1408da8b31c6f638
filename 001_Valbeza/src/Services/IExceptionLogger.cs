using System;
using System.Collections.Generic;

namespace Valbeza.Services
{
	/// <summary>
	/// Adds exception logging on top of IApplicationLogger.
	/// </summary>
	public interface IExceptionLogger : IApplicationLogger
	{
		/// <summary>
		/// Log and open the exception log
		/// </summary>
		/// <returns>Application log path</returns>
		string LogException(Exception exception);

		/// <summary>
		/// Extracts message and stack trace.
		/// Does recursive calls when exceptions is AggregateException
		/// </summary>
		string GetExceptionInfo(IEnumerable<Exception> exceptions);

		/// <returns>Application log path</returns>
		string LogExceptions(IEnumerable<Exception> exceptions);
	}
}
