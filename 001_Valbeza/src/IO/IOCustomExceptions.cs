/*
 * Defines an IOException subtype, nested in a plain holder class, that wraps a caught IOException
 * as its inner exception under a fixed message.
 */
using System;
using System.IO;

namespace Valbeza.IO
{
    public class IOCustomExceptions
    {
        public class FileIsUsedByAnotherProcessException : IOException
        {
            public FileIsUsedByAnotherProcessException(IOException innerException) : base("File Is Used By Another Process Exception", innerException)
            {
            }
        }
    }
}
