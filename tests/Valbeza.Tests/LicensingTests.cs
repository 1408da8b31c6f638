using System.Collections.Generic;
using SelneRix;
using Valbeza.License;
using Xunit;

namespace Valbeza.Tests
{
    public class LicensingTests
    {
        private readonly LicenseImpl _provider = new LicenseImpl();
        private readonly List<LicenseCbArgs> _messages = new List<LicenseCbArgs>();

        public LicensingTests()
        {
            _provider.DisplayLicenseMessage += _messages.Add;
        }

        [Fact]
        public void CheckoutFromAFileIsRefusedAndReported()
        {
            Assert.False(_provider.HasLicense(new LicenseSource { FilePath = "/nonexistent/licence.lic" }));

            var message = Assert.Single(_messages);
            Assert.Equal(LicenseMessageName.LicenseRequestFailedE, message.MessageName);
            Assert.False(message.LicenseIsValid);
        }
    }
}
