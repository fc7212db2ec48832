namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// One end device row of the concentrator overview; same row as a breaker, its device name
    /// shown under the end device name.
    /// </summary>
    public class CdcOverviewDevice : BdsOverviewBreaker
    {
        public string EndDeviceName
        {
            get { return DeviceName; }
            set { DeviceName = value; }
        }

        public CdcOverviewDevice(string orderNumberComCan, string serialNumberComCan)
            : base(orderNumberComCan, serialNumberComCan)
        {
        }
    }
}
