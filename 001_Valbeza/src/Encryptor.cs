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
    readonly ICryptoTransform? _cryptoTransformer;
    SortedDictionary<Version, ICryptoTransform>? _legacyDecryptorsDictionary;
    #endregion Readonly fields

    #region Constructor

    public Encryptor(ILicenseManager licenseManager)
    {
      AesCryptoServiceProvider serviceProvider = new();
      _cryptoTransformer = serviceProvider.CreateEncryptor(
        licenseManager.GetEncryptionKey(EncryptorVersion.Current),
        licenseManager.GetEncryptionInitVector(EncryptorVersion.Current));

      DebugTools.DevAssert(_cryptoTransformer.CanReuseTransform);

      _legacyDecryptorsDictionary = new SortedDictionary<Version, ICryptoTransform>
      {
        {
          new Version(11, 0, 0, 0),
          new TripleDESCryptoServiceProvider().CreateDecryptor(
          licenseManager.GetEncryptionKey(EncryptorVersion.PrePrime11),
          licenseManager.GetEncryptionInitVector(EncryptorVersion.PrePrime11))
        }
      };

      DebugTools.DevAssert(_legacyDecryptorsDictionary.First().Value.CanReuseTransform);
    }

    #endregion Constructor

    #region IEncryptor Members

    public bool IsConnected { get; set; }

    /// <summary>
    /// Data encryption that uses current version encryptor.
    /// </summary>
    public byte[]? Encrypt(string data)
    {
      return Encrypt(_cryptoTransformer!, data);
    }


    internal static byte[]? Encrypt(ICryptoTransform encryptor, string data)
    {
      if (data.IsNullOrEmpty()) return null;

      using MemoryStream memoryStream = new();
      using CryptoStream cryptoStream = new(memoryStream, encryptor, CryptoStreamMode.Write);
      byte[] encodedBytes = new UTF8Encoding().GetBytes(data);
      cryptoStream.Write(encodedBytes, 0, encodedBytes.Length);
      cryptoStream.FlushFinalBlock();
      return memoryStream.ToArray();
    }

    internal static string? Decrypt(ICryptoTransform decryptor, byte[] encryptedData)
    {
      if (encryptedData.IsNullOrEmpty()) return null;

      using MemoryStream memoryStream = new();
      memoryStream.Write(encryptedData, 0, encryptedData.Length);
      memoryStream.Flush();
      memoryStream.Seek(0, SeekOrigin.Begin);
      using CryptoStream cryptoStream = new(memoryStream, decryptor, CryptoStreamMode.Read);
      using StreamReader sr = new(cryptoStream);
      return sr.ReadToEnd();
    }

    public bool MatchesEncrypted(byte[] encryptedData, string data)
    {
      return encryptedData.SequenceEqual(Encrypt(data)!);
    }

    public bool ShouldUpdateEncryption(Version formatVersion)
    {
      Version legacyMaxVersion = _legacyDecryptorsDictionary!.LastOrDefault().Key;
      return formatVersion.CompareTo(legacyMaxVersion) <= 0;
    }

    public byte[] UpdateEncryption(byte[] encryptedData, Version formatVersion)
    {
      ICryptoTransform? decryptor = GetDecryptorForVersion(formatVersion);

      return decryptor == null ? encryptedData : (byte[])Encrypt(Decrypt(decryptor, encryptedData)!)!;
    }

    private ICryptoTransform? GetDecryptorForVersion(Version formatVersion)
    {
      return _legacyDecryptorsDictionary?.FirstOrDefault
        (el => formatVersion.CompareTo(el.Key) <= 0).Value;
    }
    #endregion
  }
}
