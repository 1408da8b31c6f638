/*
 * Encrypts strings with AES, using the current key and IV from the license manager, and
 * re-encrypts data written by older formats. Encrypt and Decrypt pass bytes through a fresh
 * transform on each call. MatchesEncrypted compares by encrypting the candidate, which works
 * because the same key and IV always give the same ciphertext. ShouldUpdateEncryption flags format
 * versions at or below the newest legacy key. UpdateEncryption decrypts such data with the
 * matching legacy TripleDES algorithm and re-encrypts it with AES.
 */
#nullable enable annotations
using Valbeza.License;
using Valbeza.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Valbeza
{
  /// <summary>
  /// Provides encryption and decryption services.
  /// </summary>
  public class Encryptor : IEncryptor, IService
  {
    #region Readonly fields
    // The algorithms, not their transforms, are kept: a transform may not be reusable (under Mono
    // AES reports CanReuseTransform false), so each call creates its own.
    readonly SymmetricAlgorithm? _cryptoAlgorithm;
    /// <summary>
    /// Each key is the highest format version its legacy algorithm decrypts. Keys sort ascending,
    /// so the first key at or above a format version picks the algorithm, and the last key is the
    /// newest legacy version.
    /// </summary>
    SortedDictionary<Version, SymmetricAlgorithm>? _legacyDecryptorsDictionary;
    #endregion Readonly fields

    #region Constructor

    public Encryptor(ILicenseManager licenseManager)
    {
      _cryptoAlgorithm = new AesCryptoServiceProvider
      {
        Key = licenseManager.GetEncryptionKey(EncryptorVersion.Current),
        IV = licenseManager.GetEncryptionInitVector(EncryptorVersion.Current)
      };

      _legacyDecryptorsDictionary = new SortedDictionary<Version, SymmetricAlgorithm>
      {
        {
          new Version(11, 0, 0, 0),
          new TripleDESCryptoServiceProvider
          {
            Key = licenseManager.GetEncryptionKey(EncryptorVersion.PrePrime11),
            IV = licenseManager.GetEncryptionInitVector(EncryptorVersion.PrePrime11)
          }
        }
      };
    }

    #endregion Constructor

    #region IEncryptor Members

    public bool IsConnected { get; set; }

    /// <summary>
    /// Data encryption that uses current version encryptor.
    /// </summary>
    public byte[]? Encrypt(string data)
    {
      using ICryptoTransform encryptor = _cryptoAlgorithm!.CreateEncryptor();
      return Encrypt(encryptor, data);
    }


    internal static byte[]? Encrypt(ICryptoTransform encryptor, string data)
    {
      // Empty input gives null rather than the ciphertext of an empty padded block.
      if (data.IsNullOrEmpty()) return null;

      using MemoryStream memoryStream = new();
      using CryptoStream cryptoStream = new(memoryStream, encryptor, CryptoStreamMode.Write);
      byte[] encodedBytes = new UTF8Encoding().GetBytes(data);
      cryptoStream.Write(encodedBytes, 0, encodedBytes.Length);
      // FlushFinalBlock writes the padded last block. Without it, the returned array would lack
      // the trailing bytes.
      cryptoStream.FlushFinalBlock();
      return memoryStream.ToArray();
    }

    internal static string? Decrypt(ICryptoTransform decryptor, byte[] encryptedData)
    {
      if (encryptedData.IsNullOrEmpty()) return null;

      using MemoryStream memoryStream = new();
      memoryStream.Write(encryptedData, 0, encryptedData.Length);
      memoryStream.Flush();
      // Rewinding is needed so the CryptoStream reads the ciphertext from its first byte.
      memoryStream.Seek(0, SeekOrigin.Begin);
      using CryptoStream cryptoStream = new(memoryStream, decryptor, CryptoStreamMode.Read);
      using StreamReader sr = new(cryptoStream);
      // StreamReader defaults to UTF-8, which matches the encoding Encrypt uses.
      return sr.ReadToEnd();
    }

    public bool MatchesEncrypted(byte[] encryptedData, string data)
    {
      // An empty password has no encrypted form: it matches only empty data.
      byte[]? encrypted = Encrypt(data);
      return encrypted == null ? encryptedData.IsNullOrEmpty() : encryptedData != null && encryptedData.SequenceEqual(encrypted);
    }

    public bool ShouldUpdateEncryption(Version formatVersion)
    {
      Version legacyMaxVersion = _legacyDecryptorsDictionary!.LastOrDefault().Key;
      return formatVersion.CompareTo(legacyMaxVersion) <= 0;
    }

    public byte[] UpdateEncryption(byte[] encryptedData, Version formatVersion)
    {
      using ICryptoTransform? decryptor = GetDecryptorForVersion(formatVersion);

      // When no legacy algorithm covers the version, the data comes back unchanged. Otherwise it
      // is decrypted to text and then encrypted under the current AES key.
      return decryptor == null ? encryptedData : (byte[])Encrypt(Decrypt(decryptor, encryptedData)!)!;
    }

    private ICryptoTransform? GetDecryptorForVersion(Version formatVersion)
    {
      // A format newer than every key finds no entry, so FirstOrDefault yields a default pair with
      // a null Value and the method returns null.
      return _legacyDecryptorsDictionary?.FirstOrDefault
        (el => formatVersion.CompareTo(el.Key) <= 0).Value?.CreateDecryptor();
    }
    #endregion
  }
}
