/*
 * Connection settings for Step7 access: comm server ProgID, device reference and a flexible-access
 * flag.
 */
namespace Siemens.Automation.PMC.Business
{
    public class Step7Interface
    {
        public string CommServerProgId { get; set; }
        public string DeviceReference { get; set; }
        public bool FlexibleAccess { get; set; }
    }
}
