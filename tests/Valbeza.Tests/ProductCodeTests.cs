/*
 * Checks that ProductCode accepts a code with or without dashes and in either letter case, prints
 * it in one dashed upper-case form, and reads SON and CustomerNumber only from codes that begin
 * with X.
 */
using Valbeza.License;
using Xunit;

namespace Valbeza.Tests
{
    public class ProductCodeTests
    {
        [Theory]
        [InlineData("X0000001234567-0012-3400")]
        [InlineData("x0000001234567-00123400")]
        [InlineData("X000000123456700123400")]
        public void CodeIsParsedWithAndWithoutDashes(string code)
        {
            var productCode = new ProductCode { Code = code };

            // All three inputs are expected to print the same dashed form, so dashes and the
            // lower-case x are not kept.
            Assert.Equal("X0000001234567-0012-3400", productCode.ToString());
            Assert.True(productCode.IsValid);
            Assert.Equal("1234567", productCode.SON);
            Assert.Equal("123400", productCode.CustomerNumber);
        }

        [Fact]
        public void ShortOrOddCodesAreInvalidAndOnlyXCodesHaveNumbers()
        {
            Assert.False(new ProductCode { Code = "ABC-12" }.IsValid);
            // Same length as a valid code, but the '!' makes it invalid.
            Assert.False(new ProductCode { Code = "A000000123456!-0012-3400" }.IsValid);

            var notX = new ProductCode { Code = "A0000001234567-0012-3400" };
            Assert.True(notX.IsValid);
            // A valid code that does not begin with X still gives null for both numbers.
            Assert.Null(notX.SON);
            Assert.Null(notX.CustomerNumber);
        }
    }
}
