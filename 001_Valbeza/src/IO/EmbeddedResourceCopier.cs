using System.IO;
using System.Reflection;

namespace Valbeza.IO
{
  public static class EmbeddedResourceCopier
  {
    public static void Copy(Assembly assemblyContainingResource, string resourceName, string destinationFilePath)
    {
      if (File.Exists(destinationFilePath))
        File.SetAttributes(destinationFilePath, FileAttributes.Normal);

      // A missing resource gives a null stream and the copy silently does nothing.
      using (var stream = assemblyContainingResource.GetManifestResourceStream(resourceName))
      {
        if (stream == null)
          return;

        var buffer = new byte[stream.Length];
        stream.Read(buffer, 0, (int)stream.Length);

        // Each byte becomes one char, and StreamWriter writes UTF-8, so bytes of 128 or above come
        // out as two bytes each.
        var chars = new char[stream.Length];
        for (int i = 0; i < stream.Length; i++)
        {
          chars[i] = (char)buffer[i];
        }

        using (StreamWriter sw = new StreamWriter(destinationFilePath))
        {
          sw.Write(chars);
          sw.Flush();
        }
      }
    }
  }
}
