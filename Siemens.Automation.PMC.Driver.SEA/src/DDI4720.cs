/*
 * Holds the wave channel indices, register limits and static register metadata tables shared by
 * every instance of this class. InitStaticReg fills a metadata slot, and InitReg then builds a
 * per-instance Register from that slot, so the static setup for an index must come first.
 */
using System.Collections;

namespace Siemens.Automation.PMC.Driver.SEA{

    public partial class DDI4720:DDI
    {
        #region Constant & data members & properties

        private const int WAVEVOLTA = 0;
        private const int WAVEAMPA = 1;
        private const int WAVEVOLTB = 2;
        private const int WAVEAMPB = 3;
        private const int WAVEVOLTC = 4;
        private const int WAVEAMPC = 5;
        private const int WAVEAMP4 = 6;
        private const int WAVEVOLT4 = 7;
        /// <summary>
        /// Matches the eight channel indices 0 to 7 above.
        /// </summary>
        private const int WAVE_COUNT = 8;


        private const int MAX_SSREG_4720 = 20;
        private const int MAX_SETREG_4720 = 8;
        public static RegInfoList RegInfos;
        public static RegPktInfoList RegPktInfos;

        private int LastWaveRead;
        private bool ReadingWave;
        private ArrayList[] SSRecNs;

        #endregion

        #region StaticInitialization

        public new static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            // Only an empty slot is filled, so a repeated call for the same R keeps the first
            // metadata.
            if (RegInfos[R] == null)
            {
                RegisterInfo r;
                r = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = r;

            }

        }

        #endregion

        public new void InitReg(int R)
        {
            Register r;
            // The Register is built from the shared RegInfos entry for R and then stored in this
            // instance's Regs at the same index.
            r = new Register(RegInfos[R], this);
            this.Regs[R] = r;
            r.RegID = R;
        }
    
    }

}
