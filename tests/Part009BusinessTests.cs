using System.IO;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009BusinessTests
    {
        /// <summary>Passwords of an exported safe are stored encrypted and read back as given; no password stays empty.</summary>
        [Fact]
        public void SafePasswordSurvivesEncryption()
        {
            var stored = PasswordCryptography.Encrypt("Secret1");

            Assert.NotEqual("Secret1", stored);
            Assert.Equal("Secret1", PasswordCryptography.Decrypt(stored));
            Assert.Equal("", PasswordCryptography.Encrypt(""));
            Assert.Equal("", PasswordCryptography.Decrypt(null));
        }

        /// <summary>A device list CSV is read into rows after its header; a file that is not there gives no importer.</summary>
        [Fact]
        public void CsvDeviceListIsImported()
        {
            string file = Path.Combine(Path.GetTempPath(), "h3_devices.csv");
            File.WriteAllLines(file, new[] { "#;1.0;en-US;2026-01-01 10:00", "Meter1;PAC3200;10.0.0.1", "Meter2;PAC4200;10.0.0.2" });

            CsvTableImporter importer = CsvTableImporter.Create(file, new CsvReaderFactory());

            Assert.Equal("1.0", importer.CommonHeader.Version);
            Assert.Equal(2, importer.RowCount);
            Assert.Equal("Meter2", importer.GetCellValue(1, 0));
            Assert.Equal(new[] { "Meter1", "PAC3200", "10.0.0.1", null }, importer.GetRow(0));
            Assert.Single(importer.GetRows(1, importer.RowCount - 1));
            Assert.True(importer.Contains("10.0.0.2"));
            Assert.Null(CsvTableImporter.Create(Path.Combine(Path.GetTempPath(), "h3_missing.csv"), new CsvReaderFactory()));
        }
    }
}
