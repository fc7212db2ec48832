/*
 * Holds four pass/fail flags for breaker self-test groups, all false until the factory sets them.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{

    public class Sentron3WABreakerTestResult
    {
        public bool Memory_Test { get; set; }
        public bool Transducer_Test { get; set; }
        public bool Option_plug_Test { get; set; }
        public bool Measuring_circuit_Test { get; set; }

    }
}
