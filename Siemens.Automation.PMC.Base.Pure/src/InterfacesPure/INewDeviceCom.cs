/*
 * Gets and sets an Ethernet interface and an RS485 interface, both named as new.
 */
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface INewDeviceCom
    {
        EthernetInterface NewEthernetInterface { get; set; }

        RS485Interface NewRS485Interface { get; set; }

    }
}
