/*
 * Plain settable holder for an address string, a boolean status and a subnet string.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public class IPwhitelistingproperties
    {
        public string IPaddress { get; set; }
        public bool status { get; set; }
        public string subnet { get; set; }
    }
}
