using System.Text;
using dnsservices;
using Xunit;

namespace PowerConfig.Tests
{
    public class PnNameConverterTests
    {
        [Fact]
        public void StationNameIsEncodedToDnsFormAndDecodedBack()
        {
            StringBuilder encoded = new StringBuilder();
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.EncodePnNameOfStation("PLC_1", null, null, encoded));
            Assert.DoesNotContain("_", encoded.ToString());
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.DecodePnNameOfStation(encoded.ToString(), out string decoded));
            Assert.Equal("plc_1", decoded);
        }
    }
}
