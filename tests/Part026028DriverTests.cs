using System;
using System.IO;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Driver.Sentron3WL;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part028Sentron3WLTests
    {
        // the scanner asks the address and port of the settings DeviceScannerAddresses/DeviceScannerPort (App.config)
        private const int ScannerPort = 15502;

        [Fact]
        public void ScannerFindsTheStandInOnTheAddressOfTheSetting()
        {
            using (ModbusDevice device = new ModbusDevice(ScannerPort))
            {
                device.Load(new StringReader("holding 0 1\n"));
                device.Start();
                Sentron3WLDriver driver = new Sentron3WLDriver();

                IScanResults results = new Sentron3WLScanner(driver).ScanNetwork();

                ScanResult found = Assert.IsType<ScanResult>(Assert.Single(results.Results).Value);
                Assert.Same(driver.DriverInfos[0], found.DriverInfo);
                Assert.Equal(new byte[] { 127, 0, 0, 1 }, found.DevCommInfo.IpAddress);
            }
        }

        [Fact]
        public void ScannerFindsNothingWhereNoDeviceAnswers()
        {
            IScanResults results = new Sentron3WLScanner(new Sentron3WLDriver()).ScanNetwork(TimeSpan.FromMilliseconds(300));
            Assert.Empty(results.Results);
        }
    }
}
