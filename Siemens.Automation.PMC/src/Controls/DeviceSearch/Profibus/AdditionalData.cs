/*
 * Holds the details read from one Profibus device after identification; fields left unset by a
 * failed read stay null.
 */
using Siemens.Automation.PMC.Business;
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Profibus
{
    public class AdditionalData
    {
        public TypeId AccurateDeviceType { get; set; }
        public string OrderNumber { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string PlantIdentifier { get; set; }        
        public string ErrorCode { get; set; }  
    }
}
