using System;

namespace Valbeza.IO
{
	/// <summary>
	/// Enum of print file failure error code
	/// </summary>
	public enum PrintFileErrorCode
	{
		Unknown,
		MissingMicrosoftPDFDriver,
		PrintQueueJobError,
		/// <summary>
		/// The inner exception from the operating system carries the detail here.
		/// </summary>
		TakeInnerExceptionByOS
	}
}
