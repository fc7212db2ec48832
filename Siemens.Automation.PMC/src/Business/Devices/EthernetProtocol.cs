/*
 * Lists Ethernet protocols with implicit values 0 to 3. Three members carry a LocalizedName
 * attribute naming a device type, the drop-down collections source and a key.
 */
using Siemens.Automation.PMC.Business.Devices.PAC3200;
using Siemens.Automation.PMC.Business.Devices.PAC5100;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public enum EthernetProtocol
    {
        [LocalizedName(typeof(PAC3200Device), LocalizeFrom.ParameterSetDropDownCollections, "TcpProtocol.ModbusTCP")]
        ModbusTcp,

        [LocalizedName(typeof(PAC3200Device), LocalizeFrom.ParameterSetDropDownCollections, "TcpProtocol.SEAbusTCP")]
        SeabusTcp,

        [LocalizedName(typeof(PAC5100Device), LocalizeFrom.ParameterSetDropDownCollections, "TcpProtocol.none")]
        None,

        /// <summary>
        /// Profinet carries no LocalizedName attribute.
        /// </summary>
        Profinet
    }
}
