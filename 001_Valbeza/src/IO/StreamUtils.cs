using System.IO;
using JetBrains.Annotations;
using Valbeza.Services;

namespace Valbeza.IO
{
  public static class StreamUtils
  {
    /// <summary>
    /// Copies data read from source stream to target.
    /// Does not close the passed streams.
    /// </summary>
    /// <param name="source">Should be positioned at the start of the data to be copied</param>
    /// <param name="target"></param>
    public static void CopyStream([NotNull] Stream source, [NotNull] Stream target)
    {
      byte[] buffer = new byte[4096];
      int read;

      // Copies from the source's current position to its end.
      while ((read = source.Read(buffer, 0, 4096)) > 0)
      {
        target.Write(buffer, 0, read);
        // Flushes after every 4096-byte block so the target sees data as it is written.
        target.Flush();
      }
    }

    /// <summary>
    /// Ensures that the stream's position is at start and then computes a hash for the stream.
    /// </summary>
    /// <remarks>The stream position is left at the end</remarks>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static byte[] GetStreamHash([NotNull] Stream stream)
    {
      // Throws on non-seekable streams, since setting Position needs CanSeek.
      stream.Position = 0;
      IHashAlgorithmProvider hashAlgorithmProvider = AppServiceRegistry.GetService<IHashAlgorithmProvider>();
      byte[] streamHash = hashAlgorithmProvider.ComputeHash(stream);
      return streamHash;
    }
  }
}
