/*
 * Empty public class with only a parameterless constructor and no state.
 */
namespace Siemens.Automation.PMC.Business
{
    public class BridgeFwsx
    {
        public BridgeFwsx() { }
    }
}
