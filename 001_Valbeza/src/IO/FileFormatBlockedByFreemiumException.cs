/*
 * ApplicationException carrying a fixed message that the file cannot be saved in this format.
 */
using System;

namespace Valbeza.IO
{
  public class FileFormatBlockedByFreemiumException : ApplicationException
  {
    public FileFormatBlockedByFreemiumException()
      : base("The file cannot be saved in Express version, since this format is a Premium feature of VALBEZA Mathcad.")
    {
    }
  }
}
