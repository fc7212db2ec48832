/*
 * Holds the PROFIBUS address for an S7DOS connection, zero by default.
 */
namespace Siemens.Automation.PMC.Business
{
    public class S7DosInterface
    {
        public byte ProfibusAddress { get; set; }

        public S7DosInterface()
        {
            ProfibusAddress = 0;
        }
    }
}
