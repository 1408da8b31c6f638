/*
 * Computes SHA-256 hashes with one hash object per thread, which is reused and reset before each
 * use. It also hands out separate instances that the caller owns and disposes.
 */
using Valbeza.Services;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Valbeza {
  public class HashAlgorithmProvider : IHashAlgorithmProvider, IService, IDisposable
  {
    #region Private fields

    // One hash object a thread, so threads and providers never share one mid-computation.
    [ThreadStatic]
    private static HashAlgorithm _hashAlgorithm;

    #endregion

    #region Private properties

    private static HashAlgorithm Sha256Service
    {
      get
      {
        // Initialize clears any state left by an earlier hash on this thread.
        if (_hashAlgorithm != null)
        {
          _hashAlgorithm.Initialize();
        }
        else
        {
          _hashAlgorithm = CreateHash();
        }
        return _hashAlgorithm;
      }
    }

    private static HashAlgorithm CreateHash()
    {
      try
      {
        return SHA256.Create();
      }
      catch (Exception)
      {
        // When SHA256.Create throws, an assertion fires and the managed implementation is used
        // instead.
        DebugTools.FailAssertion();
        return new SHA256Managed();
      }
    }

    #endregion

    #region IHashAlgorithmProvider Members

    public byte[] ComputeHash(Stream stream)
    {
      return Sha256Service.ComputeHash(stream);
    }

    public byte[] ComputeHash(byte[] sourceBytes)
    {
      return Sha256Service.ComputeHash(sourceBytes);
    }

    public HashAlgorithm GetDisposableHash()
    {
      return CreateHash();
    }

    public bool IsConnected { get; set; }

    public void Dispose()
    {
      // Only the calling thread's instance is disposed. The next hash on this thread creates a new
      // one.
      if (_hashAlgorithm is not null)
      {
        _hashAlgorithm.Dispose();
        _hashAlgorithm = null;
      }
    }

    #endregion
  }
}
