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

        // The bytes are written as they are, so binary and non-ASCII content is copied unchanged.
        File.WriteAllBytes(destinationFilePath, buffer);
      }
    }
  }
}
