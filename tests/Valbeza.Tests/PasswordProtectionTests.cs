/*
 * Tests password protection records through Encryptor, which gets its key and initialisation
 * vector from a licence manager. A minimal manager supplies fixed key material, and the
 * constructor places the Encryptor in the static service registry for ProtectionData to use;
 * Dispose removes it again. The tests cover matching a stored password, re-encrypting a password
 * written by an older version with Triple DES, and round-tripping the timestamp and protection
 * level through the persisted record.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Valbeza.License;
using Valbeza.PersistentData;
using Valbeza.Services;
using Xunit;

namespace Valbeza.Tests
{
    public class PasswordProtectionTests : IDisposable
    {
        /// <summary>
        /// Hands the Encryptor key material of the test's own: the product's keys are not in these
        /// sources. Nothing else of a licence manager is used.
        /// </summary>
        private class KeyOnlyLicenseManager : ILicenseManager
        {
            /// <summary>
            /// The sizes fit the ciphers: a 32-byte AES key with a 16-byte IV, and a 24-byte Triple
            /// DES key with an 8-byte IV. Each is filled from a Random with its own seed, so the
            /// same values come back on every run.
            /// </summary>
            public static readonly byte[] AesKey = Bytes(32, 1), AesIv = Bytes(16, 2), DesKey = Bytes(24, 3), DesIv = Bytes(8, 4);

            private static byte[] Bytes(int count, int seed)
            {
                var bytes = new byte[count];
                new Random(seed).NextBytes(bytes);
                return bytes;
            }

            /// <summary>
            /// The current version gets the AES pair and any other version gets the Triple DES
            /// pair, which is what lets the older-file test encrypt as an older version did.
            /// </summary>
            public byte[] GetEncryptionKey(EncryptorVersion version) => version == EncryptorVersion.Current ? AesKey : DesKey;
            public byte[] GetEncryptionInitVector(EncryptorVersion version) => version == EncryptorVersion.Current ? AesIv : DesIv;

            /// <summary>
            /// The event accessors ignore subscribers and every remaining member throws, so any use
            /// beyond the two key methods shows up as a test failure.
            /// </summary>
            public event Action LicenseStatusChanged { add { } remove { } }
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public event EventHandler LicenseTypeChanged { add { } remove { } }
            public event Action EngNotebookConnectionStatusChanged { add { } remove { } }
            public bool HasValidLicense => throw new NotSupportedException();
            public int LicenseRefreshInterval { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public LicenseType LicenseType => throw new NotSupportedException();
            public DateTime? IssueDate => throw new NotSupportedException();
            public DateTime? ExpirationDate => throw new NotSupportedException();
            public string HostId => throw new NotSupportedException();
            public LicenseSource LicenseSourceInfo => throw new NotSupportedException();
            public string LicenseMessageText => throw new NotSupportedException();
            public LicenseBorrowStatus LicenseBorrowStatus => throw new NotSupportedException();
            public DateTime? BorrowedUntil => throw new NotSupportedException();
            public bool IsEducationalLicense => throw new NotSupportedException();
            public int? DaysLeft => throw new NotSupportedException();
            public string ProductCode => throw new NotSupportedException();
            public string SalesOrderNumber => throw new NotSupportedException();
            public string CustomerNumber => throw new NotSupportedException();
            public string ServiceContractNumber => throw new NotSupportedException();
            public bool IsEngNbPlus => throw new NotSupportedException();
            public bool IsEngNb => throw new NotSupportedException();
            public bool IsEngNotebookLostConnection => throw new NotSupportedException();
            public void UpdateApplicationVariant() => throw new NotSupportedException();
            public bool IsUsingReleaseFeature() => throw new NotSupportedException();
            public bool SetLicenseFile(string fileName) => throw new NotSupportedException();
            public bool SetLicenseSourceList(string licenseSourceList) => throw new NotSupportedException();
            public bool SetEnterpriseLicenseServer(string host, uint port) => throw new NotSupportedException();
            public void SetNoLicense() => throw new NotSupportedException();
            public bool BorrowLicense(DateTime returnDate) => throw new NotSupportedException();
            public bool ReturnLicense() => throw new NotSupportedException();
            public void InitLicense() => throw new NotSupportedException();
            public void ReleaseLicense(bool isClosingWindow) => throw new NotSupportedException();
            public void ResetLicenseSettings() => throw new NotSupportedException();
            public bool RefreshLicense() => throw new NotSupportedException();
            public void LaunchLicenseWizard() => throw new NotSupportedException();
            public void LaunchLicenseWizardAtStartupIfNeeded() => throw new NotSupportedException();
        }

        /// <summary>
        /// One Encryptor serves both the registry and the assertions, so ProtectionData encrypts
        /// with the same keys the test checks against.
        /// </summary>
        private readonly Encryptor _encryptor = new Encryptor(new KeyOnlyLicenseManager());

        public PasswordProtectionTests()
        {
            // xUnit creates a new instance for each test, so the service is registered and removed
            // around every test.
            AppServiceRegistry.AddService<IEncryptor>(_encryptor);
        }

        public void Dispose()
        {
            AppServiceRegistry.RemoveService<IEncryptor>();
        }

        [Fact]
        public void StoredPasswordMatchesOnlyTheSamePassword()
        {
            // Builds a record from a plain password; the constructor encrypts it through the
            // registered IEncryptor.
            var protection = new ProtectionData("secret", null, false, ProtectionLevel.Activation);

            Assert.True(protection.HasPassword);
            Assert.True(_encryptor.MatchesEncrypted(protection.EncryptedPassword, "secret"));
            // Matching is case sensitive, and an empty password does not match a stored one.
            Assert.False(_encryptor.MatchesEncrypted(protection.EncryptedPassword, "Secret"));
            Assert.False(_encryptor.MatchesEncrypted(protection.EncryptedPassword, ""));
            // A missing stored password matches only the empty password.
            Assert.True(_encryptor.MatchesEncrypted(null, ""));
        }

        [Fact]
        public void PasswordFromAnOlderFileIsEncryptedAgain()
        {
            byte[] older;
            // Encrypts "secret" the way an older file stored it: Triple DES with the non-current
            // key and IV.
            using (var des = new TripleDESCryptoServiceProvider { Key = KeyOnlyLicenseManager.DesKey, IV = KeyOnlyLicenseManager.DesIv })
            using (var stream = new MemoryStream())
            {
                // The CryptoStream is disposed before ToArray so that its final padded block is
                // flushed into the memory stream; MemoryStream.ToArray still works after the
                // stream is closed.
                using (var crypto = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes("secret");
                    crypto.Write(bytes, 0, bytes.Length);
                }
                older = stream.ToArray();
            }
            var version = new Version(10, 0, 0, 0);
            // The old bytes are read as a persisted record, and the next constructor takes the
            // file's version and re-encrypts the password with the current scheme.
            var read = new ProtectionData(new ProtectionDataType { Password = older, ProtectionLevelWrapper = ProtectionLevel.Activation });
            var stored = new ProtectionData(read, version);

            // Version 10 needs re-encryption and version 12 does not, so the threshold lies
            // between the two.
            Assert.True(_encryptor.ShouldUpdateEncryption(version));
            Assert.False(_encryptor.ShouldUpdateEncryption(new Version(12, 0, 0, 0)));
            // After re-encryption the stored password matches through the current-version
            // comparison.
            Assert.True(_encryptor.MatchesEncrypted(stored.EncryptedPassword, "secret"));
        }

        [Fact]
        public void ProtectionRecordKeepsItsTimestampOrItsAbsence()
        {
            var timestamp = new DateTime(2024, 5, 6, 7, 8, 9);
            // Each record goes out through GetProtectionPersistentData and comes back through the
            // constructor that reads a persisted record.
            var withTimestamp = new ProtectionData(new ProtectionData("p", timestamp, true, ProtectionLevel.Selection).GetProtectionPersistentData());
            var withoutTimestamp = new ProtectionData(new ProtectionData("p", null, false, ProtectionLevel.Selection).GetProtectionPersistentData());

            Assert.Equal(timestamp, withTimestamp.Timestamp);
            Assert.True(withTimestamp.ShowTimestamp);
            Assert.Equal(ProtectionLevel.Selection, withTimestamp.ProtectionLevel);
            // A null timestamp stays null rather than turning into a default date.
            Assert.Null(withoutTimestamp.Timestamp);
            // A record read without a level has the default one.
            Assert.Equal(ProtectionLevel.None, new ProtectionData(new ProtectionDataType()).ProtectionLevel);
        }
    }
}
