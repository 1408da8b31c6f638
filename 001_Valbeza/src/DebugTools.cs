using System.Diagnostics;

namespace Valbeza
{
	/// <summary>
	/// Developer assertions and logging. A failed assertion is reported through
	/// <see cref="Trace.Fail(string, string)"/>, so each trace listener the host adds (such as
	/// Core.MessageBoxTraceListener) decides how it is shown; the caller goes on afterwards. When
	/// the CreateAssertionLogs setting is on, every failure is also written to the trace log.
	/// </summary>
	public static class DebugTools
	{
		[ThreadStatic]
		private static bool _reporting;

		public static AssertionResult DevAssert(bool condition)
		{
			return DevAssert(condition, null);
		}

		public static AssertionResult DevAssert(bool condition, string format, params object[] args)
		{
			if (!condition)
			{
				FailAssertion(format, args);
			}
			return AssertionResult.Get(condition);
		}

		public static AssertionResult AssertNotNull(object value)
		{
			return AssertNotNull(value, null);
		}

		public static AssertionResult AssertNotNull(object value, string format, params object[] args)
		{
			return DevAssert(value != null, format ?? "Unexpected null value", args);
		}

		/// <summary>
		/// Lets any object assert that it is not null: <c>x.AssertNotNull().Failed</c>.
		/// </summary>
		public static AssertionResult AssertNotNull<T>(this T value) where T : class
		{
			return AssertNotNull((object)value);
		}

		public static void FailAssertion()
		{
			FailAssertion((string)null);
		}

		public static void FailAssertion(string format, params object[] args)
		{
			var message = string.IsNullOrEmpty(format)
				? "Assertion failed"
				: args == null || args.Length == 0 ? format : string.Format(format, args);
			Report(message, Environment.StackTrace);
		}

		public static void FailAssertion(Exception exception)
		{
			Report(exception.Message, exception.ToString());
		}

		/// <summary>
		/// Reports like <see cref="FailAssertion(Exception)"/>, but whatever a trace listener throws
		/// is swallowed, for callers that are already handling an exception.
		/// </summary>
		public static void FailAssertionDoNotThrow(Exception exception)
		{
			try
			{
				FailAssertion(exception);
			}
			catch (Exception)
			{
			}
		}

		public static void LogData(string data)
		{
			Trace.TraceInformation(data);
		}

		public static void LogError(string error)
		{
			Trace.TraceError(error);
		}

		private static void Report(string message, string detail)
		{
			Trace.Fail(message, detail);
			// Reading the settings can fail and assert again; such a nested failure is not logged.
			if (_reporting)
			{
				return;
			}
			_reporting = true;
			try
			{
				if (Properties.Settings.Default.CreateAssertionLogs)
				{
					LogError(message + Environment.NewLine + detail);
				}
			}
			finally
			{
				_reporting = false;
			}
		}
	}
}
