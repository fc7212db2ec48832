using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Reporting.ReportCA;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part019ReportingTests
    {
        [Fact]
        public void CostReportRowsOfAMediumAreNormalRowsAndCostCentersGroupRows()
        {
            Assert.Equal(0, new ReportCADataRow(RowTypeEnum.Medium, "  Power [kWh]", "1", "1", "2", "2").RowType);
            Assert.Equal(1, new ReportCADataRow(RowTypeEnum.CostCenter, "Hall", "", "", "2", "2").RowType);
        }

        [Fact]
        public void ReportHeaderLogoIsCroppedToTwoToOne()
        {
            var data = new PconfReportAData("r", "t", "c", new Bitmap(300, 200), "", "", false, false, DateTime.Now,
                new List<string>(), "d", new List<PconfReportAData.ParamValue>());
            using (var logo = new Bitmap(new MemoryStream(data.CompanyLogo)))
                Assert.Equal(new Size(300, 150), logo.Size);
        }
    }
}
