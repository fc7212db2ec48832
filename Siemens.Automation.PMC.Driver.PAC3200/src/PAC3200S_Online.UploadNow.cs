/*
 * Starts an upload of the device's parameters by asking a fixed set of registers for their values,
 * and builds a configuration once all of them have answered. Some of these registers are requested
 * only when register 154 holds 1. UploadNow sets the shared UploadCountdown to the number of
 * answers it expects, then adds UploadCB to each register's CallBack and sets its GetRequest. Each
 * time a register answers, UploadCB detaches itself and lowers the countdown by one. The answer
 * that takes the countdown to zero or below fills a new PAC3200Config through
 * UploadFromDeviceParameters and passes it on in event args. A call to UploadNow made while the
 * countdown is still positive does nothing.
 */
using System;
using System.Windows.Forms;


using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;

using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200S_Online : OnlineDevice
    {
        /// <summary>
        /// Makes the countdown equal to the number of registers it requests. That is 88 when
        /// register 154 holds 1 (74 fixed registers in the 173 to 245 run plus 275, then 255 to
        /// 257, ten more, and 282), and 84 otherwise. Each request then consumes one count when its
        /// UploadCB fires.
        /// </summary>
        public void UploadNow()
        {
            // An upload whose answers have not all arrived keeps the countdown above zero, so a
            // second call returns here and leaves the pending requests and handlers as they are.
            if (UploadCountdown > 0) { return; }
            // Execution reaches this point only with a countdown of zero or below, so this clears
            // any negative remainder before the totals are added.
            UploadCountdown = 0;
            // IRQ 80 values
            UploadCountdown += 80;
            // General String, data always zero
            UploadCountdown++;
            // Display 3 values
            UploadCountdown += 3;
            // Rotary encoder 1 value
            UploadCountdown++;
            // Digital In Lower 2 values
            UploadCountdown += 2;
            // Digital In Upper 2 values
            UploadCountdown += 2;
            // Analog Values 1 value
            UploadCountdown++;
            
            // From here through register 245, every register in the run gets UploadCB and a get
            // request on every call. None of them depends on register 154.
            ddi.Regs[173].CallBack += new DDICallback(UploadCB);
            ddi.Regs[173].GetRequest = true;
            ddi.Regs[174].CallBack += new DDICallback(UploadCB);
            ddi.Regs[174].GetRequest = true;
            ddi.Regs[175].CallBack += new DDICallback(UploadCB);
            ddi.Regs[175].GetRequest = true;
            ddi.Regs[176].CallBack += new DDICallback(UploadCB);
            ddi.Regs[176].GetRequest = true;
            ddi.Regs[177].CallBack += new DDICallback(UploadCB);
            ddi.Regs[177].GetRequest = true;
            ddi.Regs[178].CallBack += new DDICallback(UploadCB);
            ddi.Regs[178].GetRequest = true;
            ddi.Regs[179].CallBack += new DDICallback(UploadCB);
            ddi.Regs[179].GetRequest = true;
            ddi.Regs[180].CallBack += new DDICallback(UploadCB);
            ddi.Regs[180].GetRequest = true;
            ddi.Regs[181].CallBack += new DDICallback(UploadCB);
            ddi.Regs[181].GetRequest = true;
            ddi.Regs[182].CallBack += new DDICallback(UploadCB);
            ddi.Regs[182].GetRequest = true;
            ddi.Regs[183].CallBack += new DDICallback(UploadCB);
            ddi.Regs[183].GetRequest = true;
            ddi.Regs[184].CallBack += new DDICallback(UploadCB);
            ddi.Regs[184].GetRequest = true;
            ddi.Regs[185].CallBack += new DDICallback(UploadCB);
            ddi.Regs[185].GetRequest = true;
            ddi.Regs[186].CallBack += new DDICallback(UploadCB);
            ddi.Regs[186].GetRequest = true;
            ddi.Regs[187].CallBack += new DDICallback(UploadCB);
            ddi.Regs[187].GetRequest = true;
            ddi.Regs[188].CallBack += new DDICallback(UploadCB);
            ddi.Regs[188].GetRequest = true;
            ddi.Regs[189].CallBack += new DDICallback(UploadCB);
            ddi.Regs[189].GetRequest = true;
            ddi.Regs[190].CallBack += new DDICallback(UploadCB);
            ddi.Regs[190].GetRequest = true;
            ddi.Regs[191].CallBack += new DDICallback(UploadCB);
            ddi.Regs[191].GetRequest = true;
            ddi.Regs[192].CallBack += new DDICallback(UploadCB);
            ddi.Regs[192].GetRequest = true;
            ddi.Regs[193].CallBack += new DDICallback(UploadCB);
            ddi.Regs[193].GetRequest = true;
            ddi.Regs[194].CallBack += new DDICallback(UploadCB);
            ddi.Regs[194].GetRequest = true;
            ddi.Regs[195].CallBack += new DDICallback(UploadCB);
            ddi.Regs[195].GetRequest = true;


            // Register 275 is requested inside the contiguous run and counts toward the 74 fixed
            // registers, the same as its neighbours.
            ddi.Regs[196].CallBack += new DDICallback(UploadCB);
            ddi.Regs[275].GetRequest = true;
            ddi.Regs[275].CallBack += new DDICallback(UploadCB);
            ddi.Regs[196].GetRequest = true;
            ddi.Regs[197].CallBack += new DDICallback(UploadCB);
            ddi.Regs[197].GetRequest = true;
            ddi.Regs[198].CallBack += new DDICallback(UploadCB);
            ddi.Regs[198].GetRequest = true;
            ddi.Regs[199].CallBack += new DDICallback(UploadCB);
            ddi.Regs[199].GetRequest = true;
            ddi.Regs[200].CallBack += new DDICallback(UploadCB);
            ddi.Regs[200].GetRequest = true;
            ddi.Regs[201].CallBack += new DDICallback(UploadCB);
            ddi.Regs[201].GetRequest = true;
            ddi.Regs[202].CallBack += new DDICallback(UploadCB);
            ddi.Regs[202].GetRequest = true;
            ddi.Regs[203].CallBack += new DDICallback(UploadCB);
            ddi.Regs[203].GetRequest = true;
            ddi.Regs[204].CallBack += new DDICallback(UploadCB);
            ddi.Regs[204].GetRequest = true;
            ddi.Regs[205].CallBack += new DDICallback(UploadCB);
            ddi.Regs[205].GetRequest = true;
            ddi.Regs[206].CallBack += new DDICallback(UploadCB);
            ddi.Regs[206].GetRequest = true;
            ddi.Regs[207].CallBack += new DDICallback(UploadCB);
            ddi.Regs[207].GetRequest = true;
            ddi.Regs[208].CallBack += new DDICallback(UploadCB);
            ddi.Regs[208].GetRequest = true;
            ddi.Regs[209].CallBack += new DDICallback(UploadCB);
            ddi.Regs[209].GetRequest = true;
            ddi.Regs[210].CallBack += new DDICallback(UploadCB);
            ddi.Regs[210].GetRequest = true;
            ddi.Regs[211].CallBack += new DDICallback(UploadCB);
            ddi.Regs[211].GetRequest = true;
            ddi.Regs[212].CallBack += new DDICallback(UploadCB);
            ddi.Regs[212].GetRequest = true;
            ddi.Regs[213].CallBack += new DDICallback(UploadCB);
            ddi.Regs[213].GetRequest = true;
            ddi.Regs[214].CallBack += new DDICallback(UploadCB);
            ddi.Regs[214].GetRequest = true;
            ddi.Regs[215].CallBack += new DDICallback(UploadCB);
            ddi.Regs[215].GetRequest = true;
            ddi.Regs[216].CallBack += new DDICallback(UploadCB);
            ddi.Regs[216].GetRequest = true;
            ddi.Regs[217].CallBack += new DDICallback(UploadCB);
            ddi.Regs[217].GetRequest = true;
            ddi.Regs[218].CallBack += new DDICallback(UploadCB);
            ddi.Regs[218].GetRequest = true;
            ddi.Regs[219].CallBack += new DDICallback(UploadCB);
            ddi.Regs[219].GetRequest = true;
            ddi.Regs[220].CallBack += new DDICallback(UploadCB);
            ddi.Regs[220].GetRequest = true;
            ddi.Regs[221].CallBack += new DDICallback(UploadCB);
            ddi.Regs[221].GetRequest = true;
            ddi.Regs[222].CallBack += new DDICallback(UploadCB);
            ddi.Regs[222].GetRequest = true;
            ddi.Regs[223].CallBack += new DDICallback(UploadCB);
            ddi.Regs[223].GetRequest = true;
            ddi.Regs[224].CallBack += new DDICallback(UploadCB);
            ddi.Regs[224].GetRequest = true;
            ddi.Regs[225].CallBack += new DDICallback(UploadCB);
            ddi.Regs[225].GetRequest = true;
            ddi.Regs[226].CallBack += new DDICallback(UploadCB);
            ddi.Regs[226].GetRequest = true;
            ddi.Regs[227].CallBack += new DDICallback(UploadCB);
            ddi.Regs[227].GetRequest = true;
            ddi.Regs[228].CallBack += new DDICallback(UploadCB);
            ddi.Regs[228].GetRequest = true;
            ddi.Regs[229].CallBack += new DDICallback(UploadCB);
            ddi.Regs[229].GetRequest = true;
            ddi.Regs[230].CallBack += new DDICallback(UploadCB);
            ddi.Regs[230].GetRequest = true;
            ddi.Regs[231].CallBack += new DDICallback(UploadCB);
            ddi.Regs[231].GetRequest = true;
            ddi.Regs[232].CallBack += new DDICallback(UploadCB);
            ddi.Regs[232].GetRequest = true;
            ddi.Regs[233].CallBack += new DDICallback(UploadCB);
            ddi.Regs[233].GetRequest = true;
            ddi.Regs[234].CallBack += new DDICallback(UploadCB);
            ddi.Regs[234].GetRequest = true;
            ddi.Regs[235].CallBack += new DDICallback(UploadCB);
            ddi.Regs[235].GetRequest = true;
            ddi.Regs[236].CallBack += new DDICallback(UploadCB);
            ddi.Regs[236].GetRequest = true;
            ddi.Regs[237].CallBack += new DDICallback(UploadCB);
            ddi.Regs[237].GetRequest = true;
            ddi.Regs[238].CallBack += new DDICallback(UploadCB);
            ddi.Regs[238].GetRequest = true;
            ddi.Regs[239].CallBack += new DDICallback(UploadCB);
            ddi.Regs[239].GetRequest = true;
            ddi.Regs[240].CallBack += new DDICallback(UploadCB);
            ddi.Regs[240].GetRequest = true;
            ddi.Regs[241].CallBack += new DDICallback(UploadCB);
            ddi.Regs[241].GetRequest = true;
            ddi.Regs[242].CallBack += new DDICallback(UploadCB);
            ddi.Regs[242].GetRequest = true;

            ddi.Regs[243].CallBack += new DDICallback(UploadCB);
            ddi.Regs[243].GetRequest = true;
            ddi.Regs[244].CallBack += new DDICallback(UploadCB);
            ddi.Regs[244].GetRequest = true;
            ddi.Regs[245].CallBack += new DDICallback(UploadCB);
            ddi.Regs[245].GetRequest = true;
            // This trims the total built up above: 90 from the listed groups, minus 2, leaves 88
            // before the optional registers are considered.
            UploadCountdown -= 2;

            // ValueSet is tested before Value[0] is read, so an unset register 154 counts the same
            // as any value other than 1. In that case registers 255 and 256 are not requested and
            // their two counts are removed.
            if (ddi.Regs[154].ValueSet && ddi.Regs[154].Value[0] == 1)
            {
                ddi.Regs[255].CallBack += new DDICallback(UploadCB);
                ddi.Regs[255].GetRequest = true;
                ddi.Regs[256].CallBack += new DDICallback(UploadCB);
                ddi.Regs[256].GetRequest = true;
            }
            else
            {
                // Worked number: with register 154 unset or not 1, the total goes from 88 to 86
                // here.
                UploadCountdown -= 2;
            }
            // This repeats the register 154 test for register 257 alone, so its single count is
            // added or removed on its own.
            if (ddi.Regs[154].ValueSet && ddi.Regs[154].Value[0] == 1)
            {
                ddi.Regs[257].CallBack += new DDICallback(UploadCB);
                ddi.Regs[257].GetRequest = true;
            }
            else
            {
                // Continuing the example, 86 becomes 85.
                UploadCountdown -= 1;
            }

            // These ten registers (259, 260, 262, 263, 264, 266, 267, 268, 280 and 281) are
            // requested whatever register 154 holds, and the countdown already includes them.
            ddi.Regs[259].CallBack += new DDICallback(UploadCB);
            ddi.Regs[259].GetRequest = true;
            ddi.Regs[260].CallBack += new DDICallback(UploadCB);
            ddi.Regs[260].GetRequest = true;
            ddi.Regs[262].CallBack += new DDICallback(UploadCB);
            ddi.Regs[262].GetRequest = true;
            ddi.Regs[263].CallBack += new DDICallback(UploadCB);
            ddi.Regs[263].GetRequest = true;
            ddi.Regs[264].CallBack += new DDICallback(UploadCB);
            ddi.Regs[264].GetRequest = true;
            ddi.Regs[266].CallBack += new DDICallback(UploadCB);
            ddi.Regs[266].GetRequest = true;
            ddi.Regs[267].CallBack += new DDICallback(UploadCB);
            ddi.Regs[267].GetRequest = true;
            ddi.Regs[268].CallBack += new DDICallback(UploadCB);
            ddi.Regs[268].GetRequest = true;
            ddi.Regs[280].CallBack += new DDICallback(UploadCB);
            ddi.Regs[280].GetRequest = true;
            ddi.Regs[281].CallBack += new DDICallback(UploadCB);
            ddi.Regs[281].GetRequest = true;

            // Register 282 follows the same register 154 rule. When it is skipped, the total drops
            // by one more, ending at 84 in the example where 154 is unset or not 1.
            if (ddi.Regs[154].ValueSet && ddi.Regs[154].Value[0] == 1)
            {
                ddi.Regs[282].CallBack += new DDICallback(UploadCB);
                ddi.Regs[282].GetRequest = true;
            }
            else
            {
                UploadCountdown--;
            }
        }
        /// <summary>
        /// Runs once for each register that answers a request made by UploadNow. It lowers the
        /// shared countdown, and when the count is used up it builds and passes on the uploaded
        /// configuration.
        /// </summary>
        private void UploadCB(Object RegClass, EventArgs ea)
        {
            // The sender is cast to Register. Any other sender type would throw
            // InvalidCastException before the countdown is touched.
            Register r = (Register)RegClass;
            // Removing the handler means a later answer on the same register does not lower the
            // countdown again. It also stops handlers from stacking when the next UploadNow adds
            // UploadCB once more.
            r.CallBack -= UploadCB;
            // The log entry shows the count before the decrement and the register's name, so a
            // stalled upload can be matched to the registers that never answered.
            ddi.LogWriteEntry(DDI.LogLevel.INFO, "Upload countdown " + UploadCountdown + " reducing by 1, because received " + r.Info.Name);
            // The count is lowered before it is compared. With 84 expected, the 84th answer brings
            // it to 0 and takes this branch, and that zero also lets UploadNow start a new upload.
            if (--UploadCountdown <= 0)
            {
                // A fresh PAC3200Config is made for each completed upload, so values from an
                // earlier upload are not carried over.
                PAC3200Config config = new PAC3200Config();
                // The registers read above are expected to hold their values by now, and
                // UploadFromDeviceParameters copies them into the new config's ParameterProvider.
                UploadFromDeviceParameters(config.ParameterProvider, null);
                PAC3200SConfigModel_EventArgs args = new PAC3200SConfigModel_EventArgs(config);
                // The filled config is wrapped in PAC3200SConfigModel_EventArgs and passed to
                // i.Invoke with a null sender.
                i.Invoke(null, args);
            }
        }
    }
}
