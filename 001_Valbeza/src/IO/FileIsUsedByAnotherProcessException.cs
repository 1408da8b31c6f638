/*
 * IOException with a fixed message that keeps the caught IOException as its inner exception.
 */
using System.IO;

namespace Valbeza.IO
{
  public class FileIsUsedByAnotherProcessException : IOException
  {
    public FileIsUsedByAnotherProcessException(IOException innerException)
      : base("File Is Used By Another Process", innerException)
    {
    }
  }
}
