/*
 * Pairs an en string and a de string, each with its own subscript position.
 */
namespace Siemens.Automation.PMC.Copacabana
{
    public struct BoilerPlate
    {
        public string en { get; set; }
        public int enSubscriptPos { get; set; }
        public string de { get; set; }
        public int deSubscriptPos { get; set; }
    }
}
