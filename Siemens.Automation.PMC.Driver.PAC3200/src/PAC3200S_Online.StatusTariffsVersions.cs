/*
 * Reads the PAC3200S status bits, energy tariffs and firmware and bootloader versions through the
 * shared ddi register table, and picks a local IPv4 address for reaching the device. Device reads
 * follow one pattern: a handler is attached to a register's CallBack, the register's GetRequest is
 * set, and the handler detaches itself and updates a counter or flag when the register answers.
 * Status and version reads then poll that counter or flag every 100 ms until a deadline and build
 * their result from the register values, while the tariff read raises TariffAvailable from its
 * last callback. StateReadCountdown is guarded by StateReadLock, while TariffReadCountdown and
 * FirmwareBootloaderReadFlag are used without a lock.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util.TFTP;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using System.Threading;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Represents the PAC3200S online device
    /// </summary>
    public partial class PAC3200S_Online : OnlineDevice
    {
        #region read device status

        /// <summary>
        /// Builds the status list from the register values already held in ddi and sends no
        /// request; ReadDeviceState calls it only after every requested register has answered.
        /// Registers 131 to 171 map in order onto the 41 parameters, and each double is reduced to
        /// a bit: 0 gives 0 and any other value, such as 1 or 5, gives 1.
        /// </summary>
        private IEnumerator<IDeviceParameter> ReadDeviceStateParameters()
        {
            List<IDeviceParameter> l = new List<IDeviceParameter>();
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal0.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal0, ddi.Regs[131].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal1.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal1, ddi.Regs[132].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal2.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal2, ddi.Regs[133].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal3.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal3, ddi.Regs[134].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal4.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal4, ddi.Regs[135].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLimitVal5.ToString(), Siemens.Automation.PMC.Properties.Resources.strLimitVal5, ddi.Regs[136].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLogicCmbLimitVal.ToString(), Siemens.Automation.PMC.Properties.Resources.strLogicCmbLimitVal, ddi.Regs[137].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit0Slot1ParmCh.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit0Slot1ParmCh, ddi.Regs[138].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit1Slot1IMDATACh.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit1Slot1IMDATACh, ddi.Regs[139].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit2Slot1FirmwareUpd.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit2Slot1FirmwareUpd, ddi.Regs[140].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit3Slot1FirmwareDBAvail.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit3Slot1FirmwareDBAvail, ddi.Regs[141].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit4Slot1BootloaderUpdateFlag.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit4Slot1BootloaderUpdateFlag, ddi.Regs[142].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevDiagBit5.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevDiagBit5, ddi.Regs[143].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevDiagBit6.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevDiagBit6, ddi.Regs[144].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevDiagBit7.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevDiagBit7, ddi.Regs[145].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit0RelParmCh.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit0RelParmCh, ddi.Regs[146].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit1LimArrayCh.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit1LimArrayCh, ddi.Regs[147].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit2PulseOutputOverload.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit2PulseOutputOverload, ddi.Regs[148].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit3DeviceRebooted.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit3DeviceRebooted, ddi.Regs[149].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit4EnergyCountersChanged.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit4EnergyCountersChanged, ddi.Regs[150].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevDiagBit5.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevDiagBit5, ddi.Regs[151].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevDiagBit6.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevDiagBit6, ddi.Regs[152].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevDiagBit7.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevDiagBit7, ddi.Regs[153].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit0ModuleSlot1Present.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit0ModuleSlot1Present, ddi.Regs[154].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamPulseOutputOverload.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit1PulseOutputOverload, ddi.Regs[155].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit2.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit2, ddi.Regs[156].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit3.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit3, ddi.Regs[157].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit4.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit4, ddi.Regs[158].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit5.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit5, ddi.Regs[159].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit6.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit6, ddi.Regs[160].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamLocalDevStatusBit7.ToString(), Siemens.Automation.PMC.Properties.Resources.strLocalDevStatusBit7, ddi.Regs[161].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit0NoSyncPulse.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit0NoSyncPulse, ddi.Regs[162].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit1LocalMenuActive.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit1LocalMenuActive, ddi.Regs[163].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit2VoltageOverload.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit2VoltageOverload, ddi.Regs[164].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBit3CurrentOverlaod.ToString(), Siemens.Automation.PMC.Properties.Resources.strBit3CurrentOverlaod, ddi.Regs[165].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevStatusBit4.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevStatusBit4, ddi.Regs[166].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevStatusBit5.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevStatusBit5, ddi.Regs[167].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevStatusBit6.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevStatusBit6, ddi.Regs[168].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamGlobalDevStatusBit7.ToString(), Siemens.Automation.PMC.Properties.Resources.strGlobalDevStatusBit7, ddi.Regs[169].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBinaryInput0.ToString(), Siemens.Automation.PMC.Properties.Resources.strBinaryInput0, ddi.Regs[170].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            l.Add(CreateDeviceStateParameter(PAC3200DeviceStateParameterEnum.ParamBinaryOutput0.ToString(), Siemens.Automation.PMC.Properties.Resources.strBinaryOutput0, ddi.Regs[171].dValue() == 0 ? (UInt64)0 : (UInt64)1, false));
            // Each value was evaluated as its parameter was created, so the returned enumerator
            // walks a snapshot taken at this moment.
            return l.GetEnumerator();
        }

        /// <summary>
        /// Waits up to timeout for a status read and returns its parameters, or null when ddi is
        /// missing or the read does not finish in time.
        /// </summary>
        private IEnumerator<IDeviceParameter> ReadDeviceState(TimeSpan timeout)
        {
            if (ddi == null)
                return null;

            // A new batch of register requests is started only when no read is outstanding; if
            // another caller's read is still counting down, this call just waits on that same
            // read.
            lock (StateReadLock)
            {
                if (StateReadCountdown == 0)
                {
                    ReadDeviceStateGetRegs();
                }
            }

            // Polls every 100 ms, so completion is noticed up to about 100 ms late and a 2 second
            // timeout gives roughly 20 checks. The countdown is read here without the lock; the
            // lock only covers the start and the final check.
            DateTime st = DateTime.Now + timeout;
            while (DateTime.Now < st && StateReadCountdown > 0)
            {
                System.Threading.Thread.Sleep(100);
            }

            // The final check is made under the lock because StateReadCB may decrement the
            // countdown at the same moment. On timeout the countdown is reset to zero so the next
            // call starts a fresh read.
            lock (StateReadLock)
            {
                if (StateReadCountdown != 0)
                {
                    StateReadCountdown = 0;
                    return null;
                }
            }

            return ReadDeviceStateParameters();
        }

        /// <summary>
        /// Runs once per answered status register: it detaches itself from that register so a later
        /// request does not count twice, then lowers the countdown. The greater-than-zero guard
        /// matters after a timeout reset: a late answer would otherwise make the count -1, and
        /// ReadDeviceState would then skip starting a read, skip the wait, see a nonzero count and
        /// return null.
        /// </summary>
        private void StateReadCB(object RegClass, EventArgs ea)
        {
            Register r = (Register)RegClass;
            r.CallBack -= new SEA.DDICallback(StateReadCB);
            lock (StateReadLock)
            {
                if (StateReadCountdown > 0)
                    StateReadCountdown--;
            }
        }
        #endregion read device status

        #region read and write tariffs

        /// <summary>
        /// Read tariff.
        /// </summary>
        /// <param name="tariffNumber">Number of tariff (1 or 2).</param>
        /// <param name="WhImp">Registers decimal tariff value for active energy imported into the network in Wh.</param>
        /// <param name="WhExp">Registers decimal tariff value for active energy exported to the network in Wh.</param>
        /// <param name="VARhImp">Registers decimal tariff value for reactive energy imported into the network in VARh.</param>
        /// <param name="VARhExp">Registers decimal tariff value for reactive energy exported to the network in VARh.</param>
        /// <param name="VAhEng">Registers decimal tariff value for total energy in the network in VAh.</param>
        /// <returns>True, if read regsiters successfully, false otherwise.</returns>
        public bool ReadTariffs(int tariffNumber, out double WhImp, out double WhExp,
            out double VARhImp, out double VARhExp, out double VAhEng)
        {
            // Returns the values currently held in the registers and sends no request; to refresh
            // them, call the parameterless ReadTariffs and wait for TariffAvailable. Tariff 1 uses
            // the odd registers 121 to 129 and tariff 2 the even registers 122 to 130, in the
            // order Wh import, Wh export, VARh import, VARh export, VAh.
            switch (tariffNumber)
            {
                case 1:
                    //read registers of tariff 1
                    WhImp = ddi.Regs[121].dValue();
                    WhExp = ddi.Regs[123].dValue();
                    VARhImp = ddi.Regs[125].dValue();
                    VARhExp = ddi.Regs[127].dValue();
                    VAhEng = ddi.Regs[129].dValue();
                    return true;
                case 2:
                    //read registers
                    WhImp = ddi.Regs[122].dValue();
                    WhExp = ddi.Regs[124].dValue();
                    VARhImp = ddi.Regs[126].dValue();
                    VARhExp = ddi.Regs[128].dValue();
                    VAhEng = ddi.Regs[130].dValue();
                    return true;
            }

            // Any other tariff number, such as 0 or 3, sets all outputs to zero, since out
            // parameters must be assigned, and reports false.
            WhImp = 0;
            WhExp = 0;
            VARhImp = 0;
            VARhExp = 0;
            VAhEng = 0;
            return false;
        }
        /// <summary>
        /// Write tariff.
        /// </summary>
        /// <param name="tariffNumber">Number of tariff (1 or 2).</param>
        /// <param name="WhImp">Registers decimal tariff value for active energy imported into the network in Wh.</param>
        /// <param name="WhExp">Registers decimal tariff value for active energy exported to the network in Wh.</param>
        /// <param name="VARhImp">Registers decimal tariff value for reactive energy imported into the network in VARh.</param>
        /// <param name="VARhExp">Registers decimal tariff value for reactive energy exported to the network in VARh.</param>
        /// <param name="VAhEng">Registers decimal tariff value for total energy in the network in VAh.</param>
        /// <returns>True, if the tariff number is valid, false otherwise.</returns>
        public bool WriteTariffs(int tariffNumber, double WhImp, double WhExp,
            double VARhImp, double VARhExp, double VAhEng)
        {
            // Uses the same register layout as the reading overload: odd registers 121 to 129 for
            // tariff 1, even 122 to 130 for tariff 2. All five values are stored before any
            // register is flagged for transfer. The method returns true once the requests are
            // queued and does not wait for or confirm the device's answer.
            switch (tariffNumber)
            {
                case 1:
                    //set values to registers
                    ddi.Regs[121].Setd(WhImp);
                    ddi.Regs[123].Setd(WhExp);
                    ddi.Regs[125].Setd(VARhImp);
                    ddi.Regs[127].Setd(VARhExp);
                    ddi.Regs[129].Setd(VAhEng);
                    //write registers
                    ddi.Regs[121].GetRequest = true;
                    ddi.Regs[123].GetRequest = true;
                    ddi.Regs[125].GetRequest = true;
                    ddi.Regs[127].GetRequest = true;
                    ddi.Regs[129].GetRequest = true;
                    return true;
                case 2:
                    //set values to registers
                    ddi.Regs[122].Setd(WhImp);
                    ddi.Regs[124].Setd(WhExp);
                    ddi.Regs[126].Setd(VARhImp);
                    ddi.Regs[128].Setd(VARhExp);
                    ddi.Regs[130].Setd(VAhEng);
                    //write registers
                    ddi.Regs[122].GetRequest = true;
                    ddi.Regs[124].GetRequest = true;
                    ddi.Regs[126].GetRequest = true;
                    ddi.Regs[128].GetRequest = true;
                    ddi.Regs[130].GetRequest = true;
                    return true;
            }
            // An unknown tariff number changes no register and sends nothing.
            return false;
        }
        /// <summary>
        /// Read both tariffs from PAC3200.
        /// </summary>
        public void ReadTariffs()
        {
            // A nonzero countdown means a tariff read is still outstanding, so a second call is
            // ignored rather than attaching a second set of handlers to the same registers.
            if (TariffReadCountdown != 0)
                return;
            // Ten is the number of registers requested below, 121 to 130; TariffReadCB raises
            // TariffAvailable once all ten have answered.
            TariffReadCountdown = 10;
            // Each handler is attached before its request is set, so an answer cannot arrive
            // before its handler is in place.
            ddi.Regs[121].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[121].GetRequest = true;
            ddi.Regs[123].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[123].GetRequest = true;
            ddi.Regs[125].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[125].GetRequest = true;
            ddi.Regs[127].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[127].GetRequest = true;
            ddi.Regs[129].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[129].GetRequest = true;

            // Tariff 2 registers follow tariff 1, and the single event waits for both groups, so
            // one notification carries both tariffs.
            ddi.Regs[122].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[122].GetRequest = true;
            ddi.Regs[124].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[124].GetRequest = true;
            ddi.Regs[126].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[126].GetRequest = true;
            ddi.Regs[128].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[128].GetRequest = true;
            ddi.Regs[130].CallBack += new Siemens.Automation.PMC.Driver.SEA.DDICallback(TariffReadCB);
            ddi.Regs[130].GetRequest = true;
        }

        /// <summary>
        /// Called once per answered tariff register; it detaches itself so each register counts
        /// once per read. When the tenth answer brings the countdown to zero, the ten current
        /// register values are copied into the event arguments, odd registers as tariff 1 and even
        /// as tariff 2, and TariffAvailable is raised. With the countdown back at zero, the
        /// parameterless ReadTariffs accepts a new request.
        /// </summary>
        private void TariffReadCB(object RegClass, EventArgs ea)
        {
            Register r = (Register)RegClass;
            r.CallBack -= new SEA.DDICallback(TariffReadCB);
            TariffReadCountdown--;
            if (TariffReadCountdown <= 0)
            {
                PAC3200STariff_EventArgs tea = new PAC3200STariff_EventArgs((SEA.DDI3200S)ddi);
                tea.WhImp1 = ddi.Regs[121].dValue();
                tea.WhExp1 = ddi.Regs[123].dValue();
                tea.VARhImp1 = ddi.Regs[125].dValue();
                tea.VARhExp1 = ddi.Regs[127].dValue();
                tea.VAhEng1 = ddi.Regs[129].dValue();
                tea.WhImp2 = ddi.Regs[122].dValue();
                tea.WhExp2 = ddi.Regs[124].dValue();
                tea.VARhImp2 = ddi.Regs[126].dValue();
                tea.VARhExp2 = ddi.Regs[128].dValue();
                tea.VAhEng2 = ddi.Regs[130].dValue();
                // The event is raised with a null sender. If no handler is attached nothing is
                // raised.
                TariffCallback handler = j;
                if (handler != null)
                    handler(null, tea);
            }
        }

        /// <summary>
        /// Event to indicate tariffs are avalable.
        /// </summary>
        public event TariffCallback TariffAvailable
        {
            // Add and remove are synchronized, which locks on this instance, so concurrent
            // subscribers cannot lose each other's changes to the backing delegate j.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { j += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { j -= value; }
        }
        #endregion read and write tariffs

        #region firmware updates
        /// <summary>
        /// Reads version bytes from a file: offset holds an inclusive start and end position, so
        /// offset {16, 19} reads the four bytes 16 through 19. The range may span at most four
        /// bytes, the size of the buffer, and any bytes the read does not fill remain zero.
        /// </summary>
        private byte[] getVersion(string filePath, int[] offset)
        {
            byte[] ret = new byte[4];
            using (Stream filestream = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                filestream.Seek(offset[0], SeekOrigin.Begin);
                filestream.Read(ret, 0, offset[1] - offset[0] + 1);
                filestream.Close();
            }
            return ret;
        }

        /// <summary>
        /// Requests register 253 and waits up to timeout for FirmwareBootloaderReadCB to set the
        /// flag, polling every 100 ms; returns null if ddi is missing or no answer comes in time.
        /// On success the firmware version is bytes 3 to 6 of the register's raw value.
        /// </summary>
        private byte[] GetFirmwareVersion(TimeSpan timeout)
        {
            if (ddi == null)
                return null;
            // The flag is cleared before the request is sent so that an earlier answer cannot
            // count for this one. GetBootloaderVersion uses the same flag, register and callback.
            FirmwareBootloaderReadFlag = false;

            ddi.Regs[253].CallBack += new SEA.DDICallback(FirmwareBootloaderReadCB);
            ddi.Regs[253].GetRequest = true;

            DateTime st = DateTime.Now + timeout;
            while (DateTime.Now < st && FirmwareBootloaderReadFlag == false)
            {
                System.Threading.Thread.Sleep(100);
            }
            if (FirmwareBootloaderReadFlag == false)
            {
                if (logger.IsDebugEnabled) logger.Debug("Firmware Version not successfully read");
                return null;
            }

            // The bytes come from the register's raw Value after the callback, so they reflect the
            // answer that set the flag.
            byte[] ret = new byte[4];
            ret[0] = ddi.Regs[253].Value[3];
            ret[1] = ddi.Regs[253].Value[4];
            ret[2] = ddi.Regs[253].Value[5];
            ret[3] = ddi.Regs[253].Value[6];

            // The first byte is logged as a character and the rest as numbers, so bytes {65, 1, 2,
            // 3} appear as A.1.2.3.
            if (logger.IsDebugEnabled) logger.Debug("Firmware Version: " + Convert.ToChar(ret[0]) + "." + Convert.ToString(ret[1]) + "." + Convert.ToString(ret[2]) + "." + Convert.ToString(ret[3]));

            return ret;
        }

        /// <summary>
        /// Same request and wait as GetFirmwareVersion on register 253; only the bytes taken
        /// differ, here 13 to 16 of the raw value.
        /// </summary>
        private byte[] GetBootloaderVersion(TimeSpan timeout)
        {
            if (ddi == null)
                return null;
            FirmwareBootloaderReadFlag = false;

            ddi.Regs[253].CallBack += new SEA.DDICallback(FirmwareBootloaderReadCB);
            ddi.Regs[253].GetRequest = true;

            DateTime st = DateTime.Now + timeout;
            while (DateTime.Now < st && FirmwareBootloaderReadFlag == false)
            {
                System.Threading.Thread.Sleep(100);
            }
            if (FirmwareBootloaderReadFlag == false)
            {
                if (logger.IsDebugEnabled) logger.Debug("Bootloader Version not successfully read");
                return null;
            }

            byte[] ret = new byte[4];
            ret[0] = ddi.Regs[253].Value[13];
            ret[1] = ddi.Regs[253].Value[14];
            ret[2] = ddi.Regs[253].Value[15];
            ret[3] = ddi.Regs[253].Value[16];

            if (logger.IsDebugEnabled) logger.Debug("Bootloader Version: " + Convert.ToChar(ret[0]) + "." + Convert.ToString(ret[1]) + "." + Convert.ToString(ret[2]) + "." + Convert.ToString(ret[3]));

            return ret;
        }

        /// <summary>
        /// Fires when register 253 answers; removes itself so each request sets the flag only once,
        /// and releases the polling loop of whichever version read is waiting.
        /// </summary>
        private void FirmwareBootloaderReadCB(object RegClass, EventArgs ea)
        {
            Register r = (Register)RegClass;
            r.CallBack -= new SEA.DDICallback(FirmwareBootloaderReadCB);
            FirmwareBootloaderReadFlag = true;
        }

        /// <summary>
        /// Returns four zero bytes without contacting the device; timeout is not used.
        /// </summary>
        private byte[] GetModuleFirmwareVersion(TimeSpan timeout)
        {
            byte[] _result = new byte[4];
            _result[0] = 0;
            _result[1] = 0;
            _result[2] = 0;
            _result[3] = 0;
            return _result;
        }
        #endregion firmware updates

        private bool SameSegment(IPAddress address1, IPAddress address2, IPAddress mask)
        {
            if (address1 == null || address2 == null || mask == null) return false;
            if (address1.IsIPv6LinkLocal || address1.IsIPv6Multicast || address1.IsIPv6Multicast) return false;
            if (address2.IsIPv6LinkLocal || address2.IsIPv6Multicast || address2.IsIPv6Multicast) return false;
            if (mask.IsIPv6LinkLocal || mask.IsIPv6Multicast || mask.IsIPv6Multicast) return false;

            byte[] addressBytes1 = address1.GetAddressBytes();
            byte[] addressBytes2 = address2.GetAddressBytes();
            byte[] maskBytes = mask.GetAddressBytes();

            // Only bytes 0 to 3 are compared, which is the full length of an IPv4 address and
            // mask.
            bool bRet = ((addressBytes1[0] & maskBytes[0]) == (addressBytes2[0] & maskBytes[0]) &&
                        (addressBytes1[1] & maskBytes[1]) == (addressBytes2[1] & maskBytes[1]) &&
                        (addressBytes1[2] & maskBytes[2]) == (addressBytes2[2] & maskBytes[2]) &&
                        (addressBytes1[3] & maskBytes[3]) == (addressBytes2[3] & maskBytes[3]));
            return bRet;
        }

        /// <summary>
        /// Finds a local IPv4 address to use toward destAddress. The first unicast IPv4 address
        /// that lies in destAddress's segment under mask is returned at once; otherwise the result
        /// is the first IPv4 address seen whose first byte is not 127, that is, not loopback, or
        /// null if there is none. Which address comes first follows the order of the system's
        /// interface list.
        /// </summary>
        private IPAddress GetSegmentIPAddress(IPAddress destAddress, IPAddress mask)
        {
            IPAddress _srcIP = null;
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface n in networkInterfaces)
            {
                // Interfaces without IPv4 support or without IPv4 properties are skipped.
                if (n.Supports(NetworkInterfaceComponent.IPv4))
                {
                    System.Net.NetworkInformation.IPInterfaceProperties properties = n.GetIPProperties();
                    IPv4InterfaceProperties ipv4 = properties.GetIPv4Properties();
                    if (ipv4 != null)
                    {
                        UnicastIPAddressInformationCollection addressInformation = properties.UnicastAddresses;

                        foreach (UnicastIPAddressInformation ua in addressInformation)
                        {
                            // IPv6 addresses on an interface are skipped, so only four-byte
                            // addresses reach SameSegment and the fallback.
                            if (ua.Address.AddressFamily != AddressFamily.InterNetwork)
                                continue;
                            if (this.SameSegment(ua.Address, destAddress, mask))
                                return ua.Address;
                            else if (_srcIP == null && ua.Address.GetAddressBytes()[0] != 127)
                                _srcIP = ua.Address;
                        }
                    }
                }
            }
            return _srcIP;
        }
    }
}
