/*
 * Runs the licence provider against sources that cannot grant a licence: a missing file, a local
 * server port and a combined source list. Each test gets a new class instance, and with it a new
 * provider whose DisplayLicenseMessage events are collected in a list; Dispose releases whatever
 * the provider holds. The assertions check which failures reach the subscriber, and that the
 * borrow, option and date queries stay empty when nothing was checked out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelneRix;
using Valbeza.License;
using Xunit;

namespace Valbeza.Tests
{
    /// <summary>
    /// The SelneRix provider against the licence-server stand-in, which refuses everything.
    /// </summary>
    public class LicensingTests : IDisposable
    {
        private readonly LicenseImpl _provider = new LicenseImpl();
        private readonly List<LicenseCbArgs> _messages = new List<LicenseCbArgs>();

        public LicensingTests()
        {
            // Messages are collected as they arrive, so a test can assert exactly how many were
            // raised.
            _provider.DisplayLicenseMessage += _messages.Add;
        }

        public void Dispose()
        {
            _provider.ReleaseLicense();
        }

        public static IEnumerable<object[]> Sources()
        {
            // The three source forms are a file alone, a host and port, and a list that joins
            // port@host with a file path.
            yield return new object[] { new LicenseSource { FilePath = "/nonexistent/licence.lic" } };
            yield return new object[] { new LicenseSource { Port = 27000, Host = "localhost" } };
            yield return new object[] { new LicenseSource { SourceList = "27000@localhost:/nonexistent/licence.lic" } };
        }

        [Theory]
        [MemberData(nameof(Sources))]
        public void CheckoutIsRefusedAndReportedToTheSubscriber(LicenseSource source)
        {
            Assert.False(_provider.HasLicense(source));

            // Single requires exactly one message, so a refused checkout is reported once and not
            // once per attempt or per source entry.
            var message = Assert.Single(_messages);
            Assert.Equal(LicenseMessageName.LicenseRequestFailedE, message.MessageName);
            Assert.False(message.LicenseIsValid);
        }

        [Fact]
        public void MessageRaisedOutsideACheckoutReachesNoSubscriber()
        {
            // The static raiser is called while no checkout is in progress, so the subscribed
            // instance receives nothing.
            LicenseImpl.DisplayLicenseMessageStatic(new LicenseCbArgs(LicenseMessageName.LostLicenseE, "lost", false));

            Assert.Empty(_messages);
        }

        [Fact]
        public void ReleaseAndRefreshWithNothingHeldSucceed()
        {
            // With nothing held, release and refresh have nothing to fail on and report success.
            Assert.True(_provider.ReleaseLicense());
            Assert.True(_provider.RefreshLicense());

            // With fast refresh on, the refused checkout raises no message at all.
            _provider.SetFastRefresh(true);
            Assert.False(_provider.HasLicense(new LicenseSource { FilePath = "/nonexistent/licence.lic" }));
            Assert.Empty(_messages);
            _provider.SetFastRefresh(false);
        }

        [Fact]
        public void BorrowIsRefusedAndNothingIsBorrowed()
        {
            var source = new LicenseSource { Port = 27000, Host = "localhost" };

            // Borrowing for a week from a source that refuses leaves no borrow, no expiry date and
            // nothing to return.
            Assert.False(_provider.BorrowLicense(DateTime.Now.AddDays(7), source));
            Assert.False(_provider.HasBorrows());
            Assert.Null(_provider.BorrowExpirationDate());
            Assert.False(_provider.ReturnLicense());
        }

        [Fact]
        public void NoOptionDateOrContractIsKnownAndTheHostIdComesFromThisMachine()
        {
            // A failed checkout is made first so that the queries below run after a real attempt.
            _provider.HasLicense(new LicenseSource { FilePath = "/nonexistent/licence.lic" });

            Assert.False(_provider.IsAcademicLicense());
            Assert.False(_provider.IsHomeUseLicense());
            Assert.False(_provider.IsSubscriptionLicense());
            Assert.Null(_provider.GetIssueDate());
            Assert.Null(_provider.GetExpirationDate());
            Assert.Null(_provider.GetServiceContractNumber());
            Assert.Equal(0, _provider.UpdateApplicationVariant());
            Assert.Null(_provider.GetEncryptionKey(EncryptorVersion.Current));
            // The host id must be exactly eight lower-case hex digits.
            Assert.Matches("^[0-9a-f]{8}$", _provider.GetHostId());
        }

        [Fact]
        public void LicenseSourceAndTypeAreSavedAndLoadedThroughTheSettings()
        {
            try
            {
                // Save writes through the static settings; Load on a fresh source reads them back
                // and sets the ServerAndPort type from the host and port.
                new LicenseSource { Port = 27001, Host = "licences.example" }.Save(LicenseType.Trial);

                var loaded = new LicenseSource();
                loaded.Load();

                Assert.Equal(LicenseUriType.ServerAndPort, loaded.Type);
                Assert.Equal("licences.example", loaded.Host);
                Assert.Equal(27001u, loaded.Port);
            }
            finally
            {
                // Resets the static settings so that later tests see no saved source.
                LicenseSource.Save(LicenseType.NoLicense, LicenseUriType.Unset, "");
            }
        }
    }
}
