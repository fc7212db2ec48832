/*
 * Holds eleven integer bus parameters as settable properties, filled either all at once through
 * the full constructor or one by one after the empty constructor.
 */
namespace CommunicationSettings.CPUtils
{
    public class BusParameters
    {
        public int BPTSlot { get; set; }

        public int BPMinTsdr { get; set; }

        public int BPMaxTsdr { get; set; }

        public int BPTset { get; set; }

        public int BPTqui { get; set; }

        public int BPGapFactor { get; set; }

        public int BPRetryLimit { get; set; }

        public int BPTrdy { get; set; }

        public int BPTid1 { get; set; }

        public int BPTid2 { get; set; }

        public int BPTtr { get; set; }

        /// <summary>
        /// Copies each argument into the property of the same name. No range or consistency check
        /// is made, so a BPMinTsdr above BPMaxTsdr is stored as given.
        /// </summary>
        public BusParameters(int bPTSlot, int bPMinTsdr, int bPMaxTsdr, int bPTset, int bPTqui,
            int bPGapFactor, int bPRetryLimit, int bPTrdy, int bPTid1, int bPTid2, int bPTtr)
        {
            BPTSlot = bPTSlot;
            BPMinTsdr = bPMinTsdr;
            BPMaxTsdr = bPMaxTsdr;
            BPTset = bPTset;
            BPTqui = bPTqui;
            BPGapFactor = bPGapFactor;
            BPRetryLimit = bPRetryLimit;
            BPTrdy = bPTrdy;
            BPTid1 = bPTid1;
            BPTid2 = bPTid2;
            BPTtr = bPTtr;
        }

        /// <summary>
        /// Leaves every property at zero until it is set.
        /// </summary>
        public BusParameters()
        {

        }
    }
}
