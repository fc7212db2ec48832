namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Device of a Shark meter (DDIShark).
    /// </summary>
    public class DevShark : Device
    {
        public DevShark(DDI D) : base(D)
        {
            this.D = D;
        }
    }
}
