/*
 * Checks the ulong Base64 helpers: MaxValue round-trips, the encoding differs from Base64 of the
 * decimal text, and invalid or null text decodes to 0.
 */
using Core.Model.Extensions;
using Xunit;

namespace Client.Tests
{
    public class LongExtensionTests
    {
        [Fact]
        public void Base64IdRoundTripsAndBadTextGivesZero()
        {
            Assert.Equal(ulong.MaxValue, ulong.MaxValue.ToBase64().Base64ToUlong());
            Assert.NotEqual(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("42")), 42UL.ToBase64());
            Assert.Equal(0UL, "not base64!".Base64ToUlong());
            Assert.Equal(0UL, ((string)null).Base64ToUlong());
        }
    }
}
