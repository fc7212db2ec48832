using System.Text;
using dnsservices;
using Xunit;

namespace PowerConfig.Tests
{
    public class PnNameConverterTests
    {
        [Fact]
        public void PlainStationNameIsLowercasedWithoutCrc()
        {
            StringBuilder encoded = new StringBuilder();
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.EncodePnNameOfStation("PLC1", null, null, encoded));
            Assert.Equal("plc1", encoded.ToString());
        }
    }
}
