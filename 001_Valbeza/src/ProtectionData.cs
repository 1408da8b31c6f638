/*
 * Holds protection settings in read-only fields set once by a constructor: an encrypted password,
 * an optional timestamp with its display flag, and a ProtectionLevel. The values come from a
 * plaintext password encrypted through the registered IEncryptor, from the persisted
 * ProtectionDataType, or from another instance re-encrypted for a format version.
 * GetProtectionPersistentData maps them back to the persisted type. The extension methods read
 * levels as flags and treat a null instance as None.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Valbeza.Services;
using Valbeza.PersistentData;

namespace Valbeza
{
    public class ProtectionData : INotifyPropertyChanged
    {
        public bool HasPassword { get { return _EncryptedPassowrd.IsNotEmpty(); } }

        public DateTime? Timestamp { get { return _timestamp; } }

        public bool ShowTimestamp { get; private set; }

        public ProtectionLevel ProtectionLevel { get { return _protectionLevel; } }

        public ProtectionData(string password, DateTime? timestamp, bool showTimestamp, ProtectionLevel protectionLevel)
        {
            // A null or empty password is stored as null instead of being encrypted. The
            // IEncryptor is resolved at construction, so it must already be registered.
            _EncryptedPassowrd = password.IsNullOrEmpty() ? null : AppServiceRegistry.GetService<IEncryptor>().Encrypt(password);
            _timestamp = timestamp;
            ShowTimestamp = showTimestamp;

            // DevAssert only reports a failure here; a level of None is still stored.
            DebugTools.DevAssert(protectionLevel.IsProtected());
            _protectionLevel = protectionLevel;
        }

        /// <summary>
        /// The persisted values are copied as they are, with no re-encryption and no level
        /// assertion.
        /// </summary>
        public ProtectionData(ProtectionDataType persistentData)
        {
            _EncryptedPassowrd  =  persistentData.Password;
            _timestamp          =  persistentData.TimestampWrapper;
            ShowTimestamp       = persistentData.ShowTimestamp;
            _protectionLevel    = persistentData.ProtectionLevelWrapper;
        }

        /// <summary>
        /// Only the password bytes are transformed, through UpdateEncryption for formatVersion; the
        /// timestamp, display flag and level are copied unchanged.
        /// </summary>
        public ProtectionData(ProtectionData protectionData, Version formatVersion)
        {
            // Assume a read-only worksheet, if we are here.
            _EncryptedPassowrd = AppServiceRegistry.GetService<IEncryptor>().UpdateEncryption(protectionData.EncryptedPassword, formatVersion);
            _timestamp = protectionData.Timestamp;
            ShowTimestamp = protectionData.ShowTimestamp;
            _protectionLevel = protectionData.ProtectionLevel;
        }

        /// <summary>
        /// Each call builds a new object. Password refers to the same byte array as this instance
        /// rather than a copy.
        /// </summary>
        public ProtectionDataType GetProtectionPersistentData()
        {
            return new ProtectionDataType
            {
                Password = _EncryptedPassowrd,
                TimestampWrapper = Timestamp, // cannot assign nullable type to DateTime
                ShowTimestamp = ShowTimestamp,
                ProtectionLevelWrapper = ProtectionLevel
            };
        }

        private readonly Byte[] _EncryptedPassowrd;
        private readonly DateTime? _timestamp;
        private readonly ProtectionLevel _protectionLevel;

        #region Public API

        public Byte[] EncryptedPassword { get { return _EncryptedPassowrd; } }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public static class ProtectionDataExtension
    {
        /// <summary>
        /// Gets the protection level.
        /// Could have passed over a static cast to ProtectionLevel, but the
        /// extension allows for more elegant handling of any null instance.
        /// </summary>
        public static ProtectionLevel ProtectionLevel(this ProtectionData protectionData)
        {
            // Mapping null to None lets callers test protection without checking for null first.
            return protectionData == null ? Valbeza.ProtectionLevel.None : protectionData.ProtectionLevel;
        }

        public static bool IsProtected(this ProtectionLevel protectionLevel)
        {
            return protectionLevel != Valbeza.ProtectionLevel.None;
        }

        public static bool IsActivationProtected(this ProtectionLevel protectionLevel)
        {
            // HasFlag is true when every bit of the flag is set. Example: a level that combines
            // Activation and Selection answers true here and in IsSelectionProtected.
            return protectionLevel.HasFlag(Valbeza.ProtectionLevel.Activation);
        }

        public static bool IsSelectionProtected(this ProtectionLevel protectionLevel)
        {
            return protectionLevel.HasFlag(Valbeza.ProtectionLevel.Selection);
        }

        public static bool IsDisplayStateProtected(this ProtectionLevel protectionLevel)
        {
            return protectionLevel.HasFlag(Valbeza.ProtectionLevel.DisplayState);
        }
    }
}
