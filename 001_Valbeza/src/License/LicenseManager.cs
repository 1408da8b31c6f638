using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Valbeza.Wpf;
using Valbeza.IO;

namespace Valbeza.License
{
    /// <summary>
    /// Singleton that owns the licence state shown in the UI. Property changes and the type-changed
    /// event are raised through weak delegates, so subscribers are not kept alive by this manager.
    /// Most state changes go through HasValidLicense, whose setter re-reads every provider-derived
    /// value.
    /// </summary>
    public sealed class LicenseManager : INotifyPropertyChanged, ILicenseManager
    {
        public static class PropertyNames
        {
            public const string HasValidLicense = "HasValidLicense";
            public const string DaysLeft = "DaysLeft";
            public const string LicenseType = "LicenseType";
            public const string IssueDate = "IssueDate";
            public const string ExpirationDate = "ExpirationDate";
            public const string HostId = "HostId";
            public const string ProductCode = "ProductCode";
            public const string SalesOrderNumber = "SalesOrderNumber";
            public const string CustomerNumber = "CustomerNumber";
            public const string ServiceContractNumber = "ServiceContractNumber";
            public const string IsEngNbPlus = "IsEngNbPlus";
            public const string IsEngNb = "IsEngNb";
            public const string IsEngNotebookLostConnection = "IsEngNotebookLostConnection";
            public const string LicenseMessageText = "LicenseMessageText";
            public const string LicenseBorrowStatus = "LicenseBorrowStatus";
            public const string BorrowedUntil = "BorrowedUntil";
        }

        private const string ENG_NB_VARIANT_ENV = "ENG_NB_VARIANT";

        private const int MaxNumMessages = 30;

        /// <summary>
        /// Timer periods are held in milliseconds. The public LicenseRefreshInterval setter takes
        /// seconds and multiplies by 1000, so 30 becomes 30000.
        /// </summary>
        private const int DefaultLicenseRefreshInterval = 3600000; // 1 hour (60*60*1000 milliseconds)

        private static LicenseManager _instance;
        private ILicenseProvider _provider;
        private readonly Dispatcher _uiThreadDispatcher;
        private int _licenseRefreshInterval = DefaultLicenseRefreshInterval;
        private Timer _refreshTimer;
        private readonly ResourceDictionary _licenseMessageDictionary;
        private string _licenseMessageText = string.Empty;
        private readonly List<string> _licenseMessages = new();
        private readonly WeakMultiCastDelegate<PropertyChangedEventHandler> _propertyChanged = new();
        private readonly WeakMultiCastDelegate<EventHandler> _licenseTypeChanged = new();
        private bool? _hasValidLicense;
        private LicenseType _licenseType;
        private DateTime? _issueDate;
        private DateTime? _expirationDate;
        private string _hostId;
        private readonly LicenseSource _licenseSource;
        private LicenseBorrowStatus _licenseBorrowStatus;
        private DateTime? _borrowedUntil;
        private bool _isEducationalLicense;
        private bool _isUsingReleaseFeature;
        private string _productCode;
        private string _salesOrderNumber;
        private string _customerNumber;
        private string _serviceContractNumber;
        private bool _isEngNbPlus;
        private bool _isEngNb;
        private bool _isEngNotebookLostConnection;

        // Events
        public event Action LicenseStatusChanged;
        public event Action EngNotebookConnectionStatusChanged;

        private static readonly char[] semicolon = [';'];
        /// <summary>
        /// Accepts a source whose trailing part is four digits, '@' and a host with no ';' or '@',
        /// e.g. "2700@srv". The pattern is not anchored at the start, so any prefix before the four
        /// digits also matches.
        /// </summary>
        private static readonly Regex validServerPortRegex = new Regex(@"\d{4}@[^;@]+$", RegexOptions.CultureInvariant);
        /// <summary>
        /// Upper bound on the issue-to-expiration span for a licence to count as Trial. A span of
        /// exactly 31 days is still Trial.
        /// </summary>
        private static readonly TimeSpan _oneMonth = new TimeSpan(31, 0, 0, 0);

        /// <summary>
        /// Replaces any existing instance without unsubscribing the old one from its provider.
        /// Instance stays null until this is called.
        /// </summary>
        public static void CreateInstance(ILicenseProvider provider, ResourceDictionary licenseMessageDictionary)
        {
            _instance = new LicenseManager(provider, licenseMessageDictionary);
        }

        /// <summary>
        /// Static instance of License Manager.
        /// </summary>
        public static ILicenseManager Instance => _instance;

        /// <summary>
        /// Constructs license manager object and subscribes to events issued by provider.
        /// </summary>
        /// <param name="provider">
        /// Licensing API provider
        /// </param>
        /// <param name="licenseMessageDictionary"></param>
        private LicenseManager(ILicenseProvider provider, ResourceDictionary licenseMessageDictionary)
        {
            _licenseMessageDictionary = licenseMessageDictionary;
            _provider = provider;
            // Provider messages may carry a validity flag, which is applied through
            // OnDisplayLicenseMessage before the text is logged.
            _provider.DisplayLicenseMessage += OnDisplayLicenseMessage;
            _isUsingReleaseFeature = _provider.IsUsingReleaseFeature();
            // Captures the dispatcher of the constructing thread. Timer refreshes are marshalled
            // back to it, so construction must happen on the UI thread.
            _uiThreadDispatcher = Dispatcher.CurrentDispatcher;
            _licenseSource = new LicenseSource();
        }

        public bool IsUsingReleaseFeature()
        {
            return _isUsingReleaseFeature;
        }

        /// <summary>
        /// Indicates whether valid license is applied.
        /// </summary>
        public bool HasValidLicense
        {
            get => _hasValidLicense.GetValueOrDefault(false);

            // Change notification and LicenseStatusChanged fire only on a real change, or on the
            // first assignment from the unset null. The provider-derived values are refreshed on
            // every assignment, even when the validity has not changed.
            private set
            {
                if (!_hasValidLicense.HasValue || _hasValidLicense.Value != value)
                {
                    _hasValidLicense = value;
                    FirePropertyChanged(PropertyNames.HasValidLicense);
                    FireLicenseStatusChanged();
                }
                // Borrow status, dates, product code and contract number are queried only while
                // valid; ClearLicenseProperties resets them otherwise. The borrow status is set
                // first and dates before DetermineLicenseType, which reads ExpirationDate,
                // IssueDate and IsEducationalLicense.
                if (HasValidLicense && DebugTools.AssertNotNull(_provider).Passed)
                {
                    UpdateLicenseBorrowStatus();
                    UpdateIssueDate();
                    UpdateExpirationDate();
                    UpdateIsEducationalLicense();
                    UpdateProductCodeAndDerivedValues();
                    UpdateServiceContractNumber();
                }
                // Runs even when invalid and tolerates a null provider, because ReleaseLicense
                // sets the provider to null while closing.
                UpdateHostId();
                LicenseType = DetermineLicenseType(HasValidLicense);
            }
        }

        /// <summary>
        /// Gets or sets license refresh interval in seconds.
        /// non-positive value restores the default interval and turns fast refresh off.
        /// </summary>
        public int LicenseRefreshInterval
        {
            get => _licenseRefreshInterval;
            set
            {
                // Zero or a negative value restores the one-hour default in milliseconds and turns
                // fast refresh off. A positive value is read as seconds.
                if (value <= 0)
                {
                    _licenseRefreshInterval = DefaultLicenseRefreshInterval;
                    _provider.SetFastRefresh(false);
                }
                else
                {
                    // Large values overflow int after multiplying by 1000, e.g. 2147484 seconds.
                    _licenseRefreshInterval = value * 1000; //InSeconds
                    _provider.SetFastRefresh(true);
                }
                // Only affects an existing timer. With no valid licence the new interval is used
                // when the timer is next created.
                ApplyLicenseRefreshInterval();
            }
        }

        private bool HasBorrows()
        {
            return _provider.HasBorrows();
        }

        /// <summary>
        /// Updates license issued date.
        /// </summary>
        private void UpdateIssueDate()
        {
            IssueDate = _provider.GetIssueDate();
        }

        /// <summary>
        /// Updates license expiration date.
        /// </summary>
        private void UpdateExpirationDate()
        {
            ExpirationDate = _provider.GetExpirationDate();
        }

        /// <summary>
        /// Updates host id of the machine.
        /// </summary>
        private void UpdateHostId()
        {
            HostId = _provider?.GetHostId();
        }


        /// <summary>
        /// Updates service contract number
        /// </summary>
        private void UpdateServiceContractNumber()
        {
            ServiceContractNumber = _provider.GetServiceContractNumber();
        }

        /// <summary>
        /// Updates whether this is an educational license
        /// </summary>
        private void UpdateIsEducationalLicense()
        {
            IsEducationalLicense = _provider.IsAcademicLicense();
        }

        /// <summary>
        /// Updates the production code based on the current license. This in turn will update the derived product information, (i.e. sales order number and the 
        /// customer number).
        /// </summary>
        private void UpdateProductCodeAndDerivedValues()
        {
            ProductCode productCode;
            // The product code can only be read from a licence file. Server and source-list
            // licences always leave ProductCode, SalesOrderNumber and CustomerNumber null.
            if (LicenseSourceInfo.Type == LicenseUriType.FilePath)
            {
                try
                {
                    string licenseFile = LicenseSourceInfo.FilePath;
                    string productCodeString = File.Exists(licenseFile)
                        ? LicenseConfigProvider.GetProductCode(GetLicenseHashCodesFromFile(licenseFile))
                        : null;
                    productCode = !productCodeString.IsNullOrEmpty() ? new ProductCode { Code = productCodeString } : null;
                }
                catch (Exception ex)
                {
                    productCode = null;
                    // A read or parse failure leaves the product code null instead of making the
                    // licence invalid.
                    DebugTools.FailAssertion(ex.Message);
                }
            }
            else
            {
                productCode = null;
            }

            string productCodeStr = null;
            string customerNumber = null;
            string simulatorOrderNumber = null;
            // An invalid product code clears all three derived values together, so they never come
            // from a partial parse.
            if (productCode != null && DebugTools.DevAssert(productCode.IsValid).Passed)
            {
                productCodeStr = productCode.ToString();
                simulatorOrderNumber = productCode.SON;
                customerNumber = productCode.CustomerNumber;
            }
            ProductCode = productCodeStr;
            SalesOrderNumber = simulatorOrderNumber;
            CustomerNumber = customerNumber;
        }

        /// <summary>
        /// Updates the application variant.
        /// </summary>
        public void UpdateApplicationVariant()
        {
            int variant = _provider.UpdateApplicationVariant();
            // A variant of 1 means EngNbPlus and 2 means EngNb. Any other value clears both flags.
            IsEngNbPlus = variant == 1;
            IsEngNb = variant == 2;
            // Rebuilt after the flags so that the ApplicationVariant service, which
            // IsNeededDisableLicenseTab and RefreshLicense read, sees this refresh.
            Services.ApplicationVariant.CreateInstance();
        }

        /// <summary>
        /// Gets the license signature hash codes from license text.
        /// </summary>
        /// <param name="licenseText">The license text.</param>
        /// <returns></returns>
        public static IList<string> GetLicenseHashCodesFromText(string licenseText)
        {
            if (licenseText.IsNullOrEmpty())
            {
                return null;
            }

            var regOpt = RegexOptions.Multiline | RegexOptions.IgnoreCase;
            // Captures the quoted SIGN2 value, which may span lines through backslash
            // continuations and whitespace.
            var signMatches = Regex.Matches(licenseText, @"\bSIGN2=""([\w\s\\]+)""", regOpt);
            int signCount = signMatches.Count;
            if (signCount == 0)
            {
                return null;
            }
            var codes = new List<string>(signCount);
            for (int i = 0; i < signCount; ++i)
            {
                var match = signMatches[i];
                if (!DebugTools.DevAssert(match.Success).Passed) continue;
                // Concatenate lines into a single string
                string flatHash = Regex.Replace(match.Groups[1].Value.Replace("\\", string.Empty), @"\s+", " ", RegexOptions.Multiline);
                // Duplicates are dropped using LicenseConfigProvider's comparison rather than
                // plain string equality. Blank signatures are skipped, so the result may be an
                // empty list instead of null.
                if (!string.IsNullOrWhiteSpace(flatHash) && !codes.Any(code => LicenseConfigProvider.HashCodesEqual(code, flatHash)))
                {
                    codes.Add(flatHash);
                }
            }

            return codes;
        }

        /// <summary>
        /// Gets the license signature hash codes from a license file.
        /// </summary>
        /// <param name="filePath">The license file.</param>
        /// <returns></returns>
        public static IList<string> GetLicenseHashCodesFromFile(string filePath)
        {
            // Any read error is reported as a debug assertion and returns null, the same as a
            // missing file.
            try
            {
                return File.Exists(filePath)
                    ? GetLicenseHashCodesFromText(File.ReadAllText(filePath))
                    : null;
            }
            catch (Exception ex)
            {
                DebugTools.FailAssertion(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the type of license.
        /// </summary>
        public LicenseType LicenseType
        {
            get => _licenseType;
            private set
            {
                if (_licenseType != value)
                {
                    _licenseType = value;
                    FirePropertyChanged("LicenseType");
                    OnLicenseTypeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the license's issued date.
        /// </summary>
        public DateTime? IssueDate
        {
            get => _issueDate;
            private set
            {
                if (_issueDate != value)
                {
                    _issueDate = value;
                    FirePropertyChanged("IssueDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the license's expiration date.
        /// </summary>
        public DateTime? ExpirationDate
        {
            get => _expirationDate;
            private set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    FirePropertyChanged("ExpirationDate");
                    // DaysLeft is derived from ExpirationDate, so its listeners must be notified
                    // here as well.
                    FirePropertyChanged("DaysLeft");
                }
            }
        }

        /// <summary>
        /// Gets days left till license expires.
        /// </summary>
        public int? DaysLeft
        {
            get
            {
                // TimeSpan.Days truncates toward zero, so 1.9 days gives 1 and an expiry 12 hours
                // ago gives 0. Only a full day past expiry is negative.
                return ExpirationDate == null ? null : new int?(((TimeSpan)(ExpirationDate - DateTime.Now)).Days);
            }
        }

        public string HostId
        {
            get => _hostId;
            private set
            {
                if (_hostId != value)
                {
                    _hostId = value;
                    FirePropertyChanged("HostId");
                }
            }
        }

        public string ProductCode
        {
            get => _productCode;
            private set
            {
                if (_productCode != value)
                {
                    _productCode = value;
                    FirePropertyChanged("ProductCode");
                }
            }
        }

        public string SalesOrderNumber
        {
            get => _salesOrderNumber;
            private set
            {
                if (_salesOrderNumber != value)
                {
                    _salesOrderNumber = value;
                    FirePropertyChanged("SalesOrderNumber");
                }
            }
        }

        public string CustomerNumber
        {
            get => _customerNumber;
            private set
            {
                if (_customerNumber != value)
                {
                    _customerNumber = value;
                    FirePropertyChanged("CustomerNumber");
                }
            }
        }

        public string ServiceContractNumber
        {
            get => _serviceContractNumber;
            private set
            {
                if (_serviceContractNumber != value)
                {
                    _serviceContractNumber = value;
                    FirePropertyChanged(PropertyNames.ServiceContractNumber);
                }
            }
        }

        public bool IsEngNbPlus
        {
            get => _isEngNbPlus;
            private set
            {
                if (_isEngNbPlus != value)
                {
                    _isEngNbPlus = value;
                    FirePropertyChanged(PropertyNames.IsEngNbPlus);
                }
            }
        }

        /// <summary>
        /// Reads the ApplicationVariant service rather than this class's own IsEngNb flags. The two
        /// agree only after UpdateApplicationVariant has run.
        /// </summary>
        public bool IsNeededDisableLicenseTab => Services.ApplicationVariant.IsEngNb == true ||
                                                 Services.ApplicationVariant.IsEngNbPlus == true;

        public bool IsEngNb
        {
            get => _isEngNb;
            private set
            {
                if (_isEngNb != value)
                {
                    _isEngNb = value;
                    FirePropertyChanged(PropertyNames.IsEngNb);
                }
            }
        }

        public bool IsEngNotebookLostConnection
        {
            get => _isEngNotebookLostConnection;
            private set
            {
                // Raises only the connection event, not PropertyChanged. Nothing in this class
                // sets the flag back to false.
                if (_isEngNotebookLostConnection != value)
                {
                    _isEngNotebookLostConnection = value;
                    FireEngNotebookConnectionStatusChanged();
                }
            }
        }

        /// <summary>
        /// Gets the current License source (file path or remote server) being used for this license.
        /// </summary>
        public LicenseSource LicenseSourceInfo => _licenseSource;

        public string LicenseMessageText
        {
            get => _licenseMessageText;
            private set
            {
                if (value != _licenseMessageText)
                {
                    _licenseMessageText = value;
                    FirePropertyChanged(PropertyNames.LicenseMessageText);
                }
            }
        }

        public LicenseBorrowStatus LicenseBorrowStatus
        {
            get => _licenseBorrowStatus;
            private set
            {
                if (_licenseBorrowStatus != value)
                {
                    _licenseBorrowStatus = value;
                    FirePropertyChanged(PropertyNames.LicenseBorrowStatus);
                }

                // Runs on every assignment, so BorrowedUntil is re-queried from the provider even
                // when the status is unchanged.
                UpdateBorrowedUntil(value);
            }
        }

        /// <summary>
        /// Updates the borrowed until property, used to display the expiration date of the borrowed license, if applicable.
        /// </summary>
        /// <param name="borrowStatus">The borrow status.</param>
        private void UpdateBorrowedUntil(LicenseBorrowStatus borrowStatus)
        {
            DateTime? dateTime = borrowStatus == LicenseBorrowStatus.Borrowed ? _provider.BorrowExpirationDate() : null;
            BorrowedUntil = dateTime;
        }

        public DateTime? BorrowedUntil
        {
            get => _borrowedUntil;
            private set
            {
                if (_borrowedUntil != value)
                {
                    _borrowedUntil = value;
                    FirePropertyChanged(PropertyNames.BorrowedUntil);
                }
            }
        }

        public bool IsEducationalLicense
        {
            get => _isEducationalLicense;
            private set
            {
                if (_isEducationalLicense != value)
                {
                    _isEducationalLicense = value;
                    FirePropertyChanged("IsEducationalLicense");
                }
            }
        }

        private void FireLicenseStatusChanged()
        {
            LicenseStatusChanged?.Invoke();
        }

        public void FireEngNotebookConnectionStatusChanged()
        {
            EngNotebookConnectionStatusChanged?.Invoke();
        }

        /// <summary>
        /// Gets information whether valid license is applied (wrapper function).
        /// </summary>
        /// <returns>True is license valid, false otherwise</returns>
        [HandleProcessCorruptedStateExceptions]
        private bool IsValidLicense()
        {
            try
            {
                return _provider.HasLicense(_licenseSource);
            }
            catch (Exception ex)
            {
                // AccessViolationException is the error for unmanaged code in .Net 4.0. It should be a native CLR error in .Net 3.5
                DebugTools.DevAssert(ex is AccessViolationException, "Exception of unknown type occured in license validation.");
                OnDisplayLicenseMessage(new LicenseCbArgs(LicenseMessageName.LicenseRequestFailedE, null, null));
                return false;
            }
        }

        /// <summary>
        /// Checks whether file name is valid.
        /// </summary>
        /// <param name="fileName">file</param>
        /// <returns>true if file name is valid, false otherwise</returns>
        private static bool IsValidFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName);
        }

        /// <summary>
        /// Clearing HasValidLicense re-runs its setter, which already resets LicenseType and the
        /// host id. The assignments below then clear the values that the setter refreshes only
        /// while valid. The message history is also emptied.
        /// </summary>
        private void ClearLicenseProperties(bool keepLicenseLocation = false)
        {
            _licenseMessages.Clear();
            HasValidLicense = false;
            LicenseType = LicenseType.NoLicense;
            IssueDate = null;
            ExpirationDate = null;
            LicenseBorrowStatus = LicenseBorrowStatus.CannotBorrow;
            BorrowedUntil = null;
            ProductCode = null;
            ServiceContractNumber = null;
            CustomerNumber = null;
            SalesOrderNumber = null;
            IsEducationalLicense = false;
            // ReapplyLicense keeps the location so the same source can be re-checked after the
            // settings are saved.
            if (!keepLicenseLocation)
            {
                _licenseSource.Clear();
            }
        }

        /// <summary>
        /// Sets license source to selected license file.
        /// </summary>
        /// <param name="fileName">Path to the license file.</param>
        /// <returns></returns>
        public bool SetLicenseFile(string fileName)
        {
            var messageName = LicenseMessageName.ApplyInvalidInputE;
            bool result = IsValidFileName(fileName);
            if (result)
            {
                if (!File.Exists(fileName))
                {
                    result = false;
                    messageName = LicenseMessageName.LicenseFileNotFoundE;
                }
            }
            if (result)
            {
                ClearLicenseProperties();
                _licenseSource.FilePath = fileName;
                UpdateLicenseStatus();
            }
            else
            {
                OnDisplayLicenseMessage(new LicenseCbArgs(messageName, null, null));
            }

            return result;
        }

        /// <summary>
        /// Sets license source list (semicolon-delimited list of license file names, server-ports).
        /// </summary>
        /// <param name="licenseSourceList"></param>
        /// <returns></returns>
        public bool SetLicenseSourceList(string licenseSourceList)
        {
            if (!string.IsNullOrWhiteSpace(licenseSourceList))
            {
                licenseSourceList = licenseSourceList.Trim();
                // Every non-empty entry must look like port@host or name an existing file. A
                // single bad entry rejects the whole list, and empty entries such as in "a;;b" are
                // ignored.
                if (licenseSourceList.Split(semicolon, StringSplitOptions.RemoveEmptyEntries).All(source => validServerPortRegex.IsMatch(source) || File.Exists(source)))
                {
                    ClearLicenseProperties();
                    _licenseSource.SourceList = licenseSourceList;
                    UpdateLicenseStatus();
                    return true;
                }
            }
            OnDisplayLicenseMessage(new LicenseCbArgs(LicenseMessageName.ApplyInvalidInputE, null, null));
            return false;
        }


        /// <summary>
        /// Sets license source to enterprise license server (port + host).
        /// </summary>
        /// <returns>License status true/false</returns>
        public bool SetEnterpriseLicenseServer(string host, uint port)
        {
            // Port 0 is treated as missing. There is no upper bound on the port value.
            if (string.IsNullOrEmpty(host) || port == 0)
            {
                OnDisplayLicenseMessage(new LicenseCbArgs(LicenseMessageName.ApplyInvalidInputE, null, null));
                return false;
            }
            ClearLicenseProperties();
            _licenseSource.Host = host;
            _licenseSource.Port = port;
            UpdateLicenseStatus();
            return true;
        }

        /// <summary>
        /// Removes license (sets source to none).
        /// </summary>
        public void SetNoLicense()
        {
            ClearLicenseProperties();
            UpdateLicenseStatus();
        }

        private LicenseType DetermineLicenseType(bool hasValidLicense)
        {
            if (!hasValidLicense)
            {
                return LicenseType.NoLicense;
            }
            else
            {
                LicenseType licenseType;
                bool noExpirationDate = ExpirationDate == null;
                bool isHomeUseLicense = _provider.IsHomeUseLicense();

                // The checks are ordered: subscription, then home use, then no expiry, then a span
                // of up to 31 days as Trial. For example, issue Jan 1 and expiry Feb 1 is Trial,
                // while Jan 1 to Mar 1 falls through to the fallback.
                if (_provider.IsSubscriptionLicense())
                {
                    licenseType = IsEducationalLicense ? LicenseType.EducationSub : LicenseType.CommercialSub;
                }
                else if (isHomeUseLicense)
                {
                    licenseType = IsEducationalLicense ? LicenseType.EducationTerm : LicenseType.CommercialTerm;
                }
                else if (noExpirationDate)
                {
                    licenseType = IsEducationalLicense ? LicenseType.Education : LicenseType.Commercial;
                }
                else if (ExpirationDate >= IssueDate && (ExpirationDate - IssueDate) <= _oneMonth)
                {
                    licenseType = LicenseType.Trial;
                }
                else
                {
                    DebugTools.FailAssertion("IssueDate: {0}, ExpirationDate: {1}, isAcademic: {2}",
                        IssueDate, ExpirationDate, IsEducationalLicense);
                    // Expiration and no expiration dates gave unexpected results. Treat this as a term license
                    licenseType = IsEducationalLicense ? LicenseType.EducationTerm : LicenseType.CommercialTerm;
                }

                return licenseType;
            }
        }

        private void UpdateLicenseBorrowStatus()
        {
            LicenseBorrowStatus borrowStatus = LicenseBorrowStatus.CannotBorrow;

            // An active borrow takes precedence. Only network sources, meaning a server or a list,
            // can be borrowed from, so a file licence stays CannotBorrow.
            if (HasBorrows())
            {
                borrowStatus = LicenseBorrowStatus.Borrowed;
            }
            else if ((_licenseSource.Type == LicenseUriType.ServerAndPort) || (_licenseSource.Type == LicenseUriType.SourceList))
            {
                borrowStatus = LicenseBorrowStatus.CanBorrow;
            }

            LicenseBorrowStatus = borrowStatus;
        }

        /// <summary>
        /// Attempts to borrow license, if succeeds then queried in specified time interval
        /// </summary>
        /// <param name="returnDate">maximum time to borrow license for</param>
        /// <returns>true is successfully borrowed license, false otherwise</returns>
        public bool BorrowLicense(DateTime returnDate)
        {
            if (LicenseBorrowStatus == LicenseBorrowStatus.CanBorrow)
            {
                bool borrowed = _provider.BorrowLicense(returnDate, _licenseSource);
                UpdateLicenseStatusAndRefreshTimer(borrowed);
                return borrowed;
            }

            return false;
        }

        /// <summary>
        /// Attempts to return license (returnDate timer property controls this)
        /// </summary>
        /// <returns>true if license was returned, false otherwise</returns>
        public bool ReturnLicense()
        {
            bool res = false;
            if (LicenseBorrowStatus == LicenseBorrowStatus.Borrowed)
            {
                res = _provider.ReturnLicense();
                if (res)
                {
                    UpdateLicenseStatus();
                }
            }

            return res;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged.Combine(value); }
            remove { _propertyChanged.Remove(value); }
        }

        private void FirePropertyChanged(string propertyName)
        {
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void UpdateLicenseStatus()
        {
            UpdateLicenseStatusAndRefreshTimer(IsValidLicense());
            // Saves after validation so the stored type matches the source just checked. An
            // invalid source is still saved, with type NoLicense.
            _licenseSource.Save(LicenseType);
        }

        private void UpdateLicenseStatusAndRefreshTimer(bool hasValidLicense)
        {
            HasValidLicense = hasValidLicense;

            if (HasValidLicense && DebugTools.AssertNotNull(_provider).Passed)
            {
                // create timer only when needed and exactly once
                if (_refreshTimer == null)
                {
                    _refreshTimer = new Timer(DispatchedRefreshCallback);
                }
                ApplyLicenseRefreshInterval();
            }
            else if (_refreshTimer != null)
            {
                _refreshTimer.Dispose();
                _refreshTimer = null;
            }
        }

        /// <summary>
        /// Called when the License Tab loads. Initializes license based on saved setttings.
        /// </summary>
        public void InitLicense()
        {
            ClearLicenseProperties();

            UpdateApplicationVariant();

            _licenseSource.Load();
            UpdateLicenseStatus();
        }

        /// <summary>
        /// Called after Backstage saves license settings. Uses existing license location.
        /// </summary>
        public void ReapplyLicense()
        {
            ClearLicenseProperties(true);
            UpdateLicenseStatus();
        }

        /// <summary>
        /// Handles LicenseRefreshTimer_Callback on Ui dispatcher thread.
        /// Required to sync between Ui and Timer threads.
        /// </summary>
        /// <param name="state"></param>
        private void DispatchedRefreshCallback(object state)
        {
            // Timer callbacks run on a pool thread, so the refresh is queued to the UI dispatcher
            // at background priority. If the UI thread is slow, refreshes can queue up.
            _uiThreadDispatcher.BeginInvoke(new DelegateFunction0<bool>(RefreshLicense),
                DispatcherPriority.Background);
        }

        /// <summary>
        /// Releases license, license status becomes false.
        /// </summary>
        /// <param name="isClosingWindow">true if this is being called to close the license control, in which case no new license is applied.</param>
        public void ReleaseLicense(bool isClosingWindow)
        {
            // When closing, the provider is set to null during the status update so that its
            // provider-dependent steps are skipped. The provider is then still released and
            // restored afterwards.
            ILicenseProvider tempProvider = _provider;

            if (isClosingWindow)
            {
                _provider = null;
            }
            UpdateLicenseStatusAndRefreshTimer(false);
            tempProvider.ReleaseLicense();
            _provider = tempProvider;
        }

        /// <summary>
        /// Removes license related settings, re-inits license manager.
        /// </summary>
        public void ResetLicenseSettings()
        {
            // Reset discards all user settings, not only the licence ones, before re-initialising
            // from defaults.
            Properties.Settings.Default.Reset();
            InitLicense();
        }

        /// <summary>
        /// Called periodically by fastrefresh functionality. Queries provider whether license is still
        /// valid or not.
        /// </summary>
        /// <returns></returns>
        public bool RefreshLicense()
        {
            // check wherether license is still alive
            bool result = _provider.RefreshLicense();

            // Only the EngNbPlus variant tracks lost connections. For other variants a failed
            // refresh here does not change HasValidLicense.
            if (Services.ApplicationVariant.IsEngNbPlus == true && !result)
            {
                IsEngNotebookLostConnection = true;
            }

            return result;
        }

        /// <summary>
        /// Launches an external license process (executable) and reinitializes the license when exits.
        /// </summary>
        /// <param name="relativePath">Path to executable. Relative paths are resolved against core dll folder.</param>
        private void LaunchExternalLicenseProcess(string relativePath, string args)
        {
            string appPath = null;
            try
            {
                appPath = Path.Combine(FileUtils.GetAssemblyFolder(typeof(LicenseManager).Assembly), relativePath);
                var diagProcess = new Process
                {
                    EnableRaisingEvents = true,
                    StartInfo =
                    {
                        FileName = appPath,
                        Arguments = args
                    }
                };
                diagProcess.Start();
                // Blocks the calling thread, the UI thread when launched from the UI, until the
                // external process exits. The licence is then reloaded from the settings that
                // process may have changed.
                diagProcess.WaitForExit();
                InitLicense();
            }
            catch (Exception ex)
            {
                DebugTools.FailAssertion("Error running \"{0}\" :\n{1}", appPath, ex.Message);
            }
        }

        /// <summary>
        /// Starts the license wizard.
        /// </summary>
        public void LaunchLicenseWizard()
        {
            // A current Trial licence hides the wizard's trial option, and any other type offers
            // it. The leading spaces in both flags produce a double space in the argument string,
            // which is harmless.
            var args = string.Format("/culture:{0} /hostId:{1} {2}", CultureInfo.CurrentUICulture.Name, HostId, LicenseType == LicenseType.Trial ? " /t-"  /* turn off the trial license option in the wizard */ : " /l:trial" /* turn on the trial license option in the wizard */);
            LaunchExternalLicenseProcess("LicenseWizard.exe", args);
        }

        public void LaunchLicenseWizardAtStartupIfNeeded()
        {
            // Unset means no licence choice has ever been stored. If the wizard exits without
            // storing one, None is saved so the wizard does not open again at the next start.
            if (Properties.Settings.Default.LicensePathForm == LicenseUriType.Unset)
            {
                LaunchLicenseWizard();
                if (Properties.Settings.Default.LicensePathForm == LicenseUriType.Unset)
                {
                    // Provide trial license
                    Properties.Settings.Default.LicensePathForm = LicenseUriType.None;
                    Properties.Settings.Default.Save();
                }
            }
        }

        public byte[] GetEncryptionKey(EncryptorVersion ver)
        {
            return _provider.GetEncryptionKey(ver);
        }


        public byte[] GetEncryptionInitVector(EncryptorVersion ver)
        {
            return _provider.GetEncryptionInitVector(ver);
        }

        /// <summary>
        /// Processing for the license message callback from the provider.
        /// </summary>
        /// <param name="cbArgs">Params from the provider.</param>
        private void OnDisplayLicenseMessage(LicenseCbArgs cbArgs)
        {
            // The validity flag is applied before the text is built, so status listeners react
            // before LicenseMessageText changes.
            if (cbArgs.LicenseIsValid != null)
            {
                UpdateLicenseStatusAndRefreshTimer((bool)cbArgs.LicenseIsValid);
            }

            // Add a carriage return to the message from the provider and trim any whitespace 
            string cbString = string.IsNullOrEmpty(cbArgs.Message) ? null : Environment.NewLine + cbArgs.Message.Trim();

            // Use the Message Name from the provider to look for a user defined message from the Resource Dictionary
            string licenseMessageStr = string.Empty;
            string licenseMessageText = string.Empty;

            // Add the message from the provider to the user defined message from the Resource Dictionary
            if (cbArgs.MessageName != LicenseMessageName.MessageNoneE)
            {    // Not the no message string.
                licenseMessageStr = _licenseMessageDictionary[cbArgs.MessageName] as string;
                string keyWorksMsg = cbString;
                // The provider detail is appended only when a dictionary text exists. If the key
                // has no string entry, the message is dropped, even when the provider supplied
                // text.
                if (!string.IsNullOrEmpty(licenseMessageStr) && !string.IsNullOrEmpty(keyWorksMsg))
                {
                    licenseMessageStr += keyWorksMsg;
                }
            }
            else
            {
                licenseMessageStr = cbString;
            }

            // Maintain / update the list of the last few messages
            if (!string.IsNullOrEmpty(licenseMessageStr))
            {
                // The history keeps at most 30 entries, and the oldest is removed first. Each
                // entry is timestamped in the current culture.
                if (_licenseMessages.Count == MaxNumMessages)
                {
                    _licenseMessages.RemoveAt(0);
                }

                licenseMessageStr = DateTime.Now.ToString(CultureInfo.CurrentCulture) + " : " + licenseMessageStr;
                _licenseMessages.Add(licenseMessageStr);
            }

            // Re-build the full message string - most recent first
            for (int i = _licenseMessages.Count - 1; i >= 0; i--)
            {
                licenseMessageText += string.Format("{0}{1}{1}", _licenseMessages[i], Environment.NewLine);
            }

            LicenseMessageText = licenseMessageText;
        }

        /// <summary>
        /// Composes string, which represents license source (port@host) from host and port 
        /// </summary>
        /// <param name="licenseHost">hostname of server hosting license files</param>
        /// <param name="licensePort">port number</param>
        /// <returns>license source path</returns>
        private static string GetLicensePathSettingFromHostAndPort(string licenseHost, uint? licensePort)
        {
            if ((licensePort == null) || (string.IsNullOrEmpty(licenseHost)))
            {
                return string.Empty;
            }

            return licensePort + "@" + licenseHost;
        }

        /// <summary>
        /// Applies license refresh time period specified in settings file
        /// </summary>
        private void ApplyLicenseRefreshInterval()
        {
            _refreshTimer?.Change(LicenseRefreshInterval, LicenseRefreshInterval);
        }

        public event EventHandler LicenseTypeChanged
        {
            add { _licenseTypeChanged.Combine(value); }
            remove { _licenseTypeChanged.Remove(value); }
        }

        private void OnLicenseTypeChanged(EventArgs args)
        {
            _licenseTypeChanged?.Invoke(this, args);
        }
    }
}
