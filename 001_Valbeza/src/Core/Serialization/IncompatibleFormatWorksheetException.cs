using System;

namespace Valbeza.Core.Serialization
{
    /// <summary>
    /// Thrown when a worksheet was saved by a more recent version of the application.
    /// </summary>
    public class IncompatibleFormatWorksheetException : ApplicationException
    {
        /// <summary>
        /// Internal, so only this assembly raises it. The message is fixed and carries no version
        /// details.
        /// </summary>
        internal IncompatibleFormatWorksheetException()
            : base("This file is not compatible with your current version of Mathcad, because it is from a more recent version of Mathcad.")
        {
        }
    }
}
