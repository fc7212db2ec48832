/*
 * One row of the reset-extrema dialog: display name, selection flag and channel source ID.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public class ResetExtremaData
    {
        public bool Selected { get; set; }
        public string Name { get; set; }
        public int SourceId { get; set; }
    }
}
