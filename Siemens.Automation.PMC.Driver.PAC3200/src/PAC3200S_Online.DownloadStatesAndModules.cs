/*
 * Pushes settings from the device configuration into device registers and tracks each write
 * through the register's WriteStatus. For the PROFIBUS and RS485 modules, a Download...Module
 * method fills OutValue, resets WriteStatus to Write_NotSetYet and raises SetRequest. The matching
 * ...AwaitFeedback method must be called afterwards: it polls every 100 ms until no register in
 * its set is still Write_NotSetYet, or until 7 seconds pass. A NotSetYet/Failure helper pair scans
 * each register set, and the first pair covers registers 173 to 245. All state is shared through
 * ddi.Regs: these methods only reset statuses and raise requests, then poll for the outcome.
 */
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Properties;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200S_Online : OnlineDevice
    {
        /// <summary>
        /// Returns true at the first register still at Write_NotSetYet, scanning 173–180, 182–185,
        /// 187–191 and 193–245 in that order. Registers 181, 186 and 192 are not in the scan, so
        /// their status never affects the result. Returns false only when every listed register has
        /// left Write_NotSetYet, whether it ended in success or failure.
        /// </summary>
        private bool DownloadNotSetYet()
        {
            if (this.ddi.Regs[173].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[174].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[175].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[176].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[177].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[178].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[179].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[180].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            
            if (this.ddi.Regs[182].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[183].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[184].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[185].WriteStatus == WriteStatuses.Write_NotSetYet) return true;

            if (this.ddi.Regs[187].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[188].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[189].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[190].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[191].WriteStatus == WriteStatuses.Write_NotSetYet) return true;

            if (this.ddi.Regs[193].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[194].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[195].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[196].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[197].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[198].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[199].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[200].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[201].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[202].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[203].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[204].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[205].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[206].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[207].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[208].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[209].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[210].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[211].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[212].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[213].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[214].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[215].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[216].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[217].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[218].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[219].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[220].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[221].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[222].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[223].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[224].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[225].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[226].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[227].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[228].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[229].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[230].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[231].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[232].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[233].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[234].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[235].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[236].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[237].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[238].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[239].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[240].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[241].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[242].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[243].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[244].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[245].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            return false;
        }

        /// <summary>
        /// Scans the same register set as DownloadNotSetYet, but for Write_Failure. Because it
        /// returns at the first failing register, it can report true while other registers are
        /// still Write_NotSetYet. The outcome is only final when DownloadNotSetYet is already
        /// false, which is the order the PROFIBUS and RS485 await methods use with their own helper
        /// pairs.
        /// </summary>
        private bool DownloadFailure()
        {
            // as soon as one reg fails, we stop downloading with fail
            if (this.ddi.Regs[173].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[174].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[175].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[176].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[177].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[178].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[179].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[180].WriteStatus == WriteStatuses.Write_Failure) return true;
            
            if (this.ddi.Regs[182].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[183].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[184].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[185].WriteStatus == WriteStatuses.Write_Failure) return true;

            if (this.ddi.Regs[187].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[188].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[189].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[190].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[191].WriteStatus == WriteStatuses.Write_Failure) return true;

            if (this.ddi.Regs[193].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[194].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[195].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[196].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[197].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[198].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[199].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[200].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[201].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[202].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[203].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[204].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[205].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[206].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[207].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[208].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[209].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[210].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[211].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[212].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[213].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[214].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[215].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[216].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[217].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[218].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[219].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[220].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[221].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[222].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[223].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[224].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[225].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[226].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[227].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[228].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[229].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[230].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[231].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[232].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[233].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[234].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[235].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[236].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[237].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[238].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[239].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[240].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[241].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[242].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[243].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[244].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[245].WriteStatus == WriteStatuses.Write_Failure) return true;
            return false;
        }
        
        /// <summary>
        /// Writes the configured PROFIBUS address into one byte of register 255 by reading
        /// registers 255 and 256, changing that byte and writing both back. True means the write
        /// was requested, not finished; DownloadProfibusAwaitFeedback reports the outcome. Returns
        /// false, with nothing written, in three cases: register 154 has no value, no active module
        /// yields a ProfibusAddress parameter, or the fresh read does not become valid within 6
        /// seconds.
        /// </summary>
        private bool DownloadProfibusModule()
        {
            if (this.ddi.Regs[154].ValueSet == false) return false;  // device is not connected
            // Holds the address taken from a UInt16 conversion; it is narrowed to a byte when
            // stored.
            System.UInt32 PROFIBUSModuleAvailable = 0;
            IDeviceParameter paramProfibusAddr;

            // Only the first active module that yields a ProfibusAddress parameter is used,
            // because the method returns from inside this loop; later modules are never looked at.
            foreach (IDeviceModuleConfig deviceModuleConfig in deviceConfig.DeviceModules.Values)
            {
                if (deviceModuleConfig.Active != false)
                {
                    // Cleared for each module so that a parameter found on an earlier pass cannot
                    // carry over. If TryGetParameter throws, the null remains, the debug line is
                    // logged and the module is skipped.
                    paramProfibusAddr = null;
                    try
                    {
                        // Whether a parameter was found is judged by the out value checked below,
                        // not by the bool this call returns.
                        deviceModuleConfig.ParameterProvider.TryGetParameter(ProfibusModuleParameterEnum.ProfibusAddress.ToString(), out paramProfibusAddr);
                    }
                    catch (System.Exception)
                    {
                        logger.Debug("unable to find " + ProfibusModuleParameterEnum.ProfibusAddress.ToString() + " Parameter!");
                    }

                    if (paramProfibusAddr != null)
                    {
                        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535;
                        // nothing here catches it.
                        PROFIBUSModuleAvailable = System.Convert.ToUInt16(paramProfibusAddr.Value);

                        // Clearing ValueSet and raising GetRequest on both registers asks for a
                        // fresh read. The bytes copied below should then reflect the device's
                        // current contents rather than an earlier read.
                        ddi.Regs[255].ValueSet = false;
                        ddi.Regs[256].ValueSet = false;
                        ddi.Regs[255].GetRequest = true;
                        ddi.Regs[256].GetRequest = true;

                        // The wait is bounded at 6000 ms with a 100 ms sleep per pass, so there
                        // are about 60 checks at most. Thread.Sleep blocks the calling thread for
                        // the whole wait.
                        System.DateTime finish = System.DateTime.Now.AddMilliseconds(6000);
                        bool valuesNotValid = true;

                        while (System.DateTime.Now < finish)
                        {
                            // Both registers must report valid values in the same pass; one valid
                            // register alone does not end the wait.
                            if ((this.ddi.Regs[255].ValueValid() != false) && (this.ddi.Regs[256].ValueValid() != false))
                            {
                                valuesNotValid = false;
                                break;
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                        // On timeout the method returns false before touching OutValue or
                        // WriteStatus, so no write is requested.
                        if (valuesNotValid != false) return false;

                        // Copying every byte of the read value into OutValue keeps the rest of
                        // each register unchanged, so the write alters only the single address
                        // byte. Without the copy, OutValue would still hold whatever it carried
                        // from before.
                        for (int u = 0; u < ddi.Regs[255].Info.Size; u++)
                        {
                            ddi.Regs[255].OutValue[u] = ddi.Regs[255].Value[u];
                        }
                        for (int u = 0; u < ddi.Regs[256].Info.Size; u++)
                        {
                            ddi.Regs[256].OutValue[u] = ddi.Regs[256].Value[u];
                        }
                        string deviceFWVersion;

                        // The text of register 302 selects where in register 255 the address byte
                        // goes.
                        deviceFWVersion = ddi.Regs[302].ToString();

                        // Only the exact string "V1.0.1" selects offset 0xAF. Every other text
                        // selects offset 0xC1.
                        if (deviceFWVersion == "V1.0.1")
                        {
                            // The byte cast keeps only the low 8 bits of the address. For example,
                            // 126 stays 126, while 300 (0x12C) would become 44 (0x2C).
                            ddi.Regs[255].OutValue[0xAF] = (byte)PROFIBUSModuleAvailable;
                        }
                        else
                        {
                            ddi.Regs[255].OutValue[0xC1] = (byte)PROFIBUSModuleAvailable;
                        }

                        // With WriteStatus set to Write_NotSetYet before SetRequest,
                        // DownloadProfibusNotSetYet reports true until a result arrives. Otherwise
                        // a status left over from an earlier write would end
                        // DownloadProfibusAwaitFeedback on its first check.
                        ddi.Regs[255].WriteStatus = WriteStatuses.Write_NotSetYet;
                        ddi.Regs[256].WriteStatus = WriteStatuses.Write_NotSetYet;
                        // Register 256 is written back with exactly the bytes just read, alongside
                        // the changed register 255.
                        ddi.Regs[255].SetRequest = true;
                        ddi.Regs[256].SetRequest = true;

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Waits up to 7000 ms for the write started by DownloadProfibusModule, checking registers
        /// 255 and 256 every 100 ms. Returns true when both have left Write_NotSetYet and neither
        /// is Write_Failure. Otherwise it returns false and puts strWriteFailed or
        /// strActionTimedout into the action's FeedbackInfoFail parameter.
        /// </summary>
        private bool DownloadProfibusAwaitFeedback(DeviceAction deviceAction)
        {
            System.DateTime finish = System.DateTime.Now.AddMilliseconds(7000);

            while (System.DateTime.Now < finish)
            {
                // The sleep comes before the check, so even a write that has already finished
                // takes at least 100 ms to be reported.
                System.Threading.Thread.Sleep(100);
                // Failure is only tested once neither register is pending, so the result decided
                // here is final for both registers.
                if (this.DownloadProfibusNotSetYet() == false)
                {
                    // download did finish!
                    if (this.DownloadProfibusFailure() != false)
                    {
                        deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strWriteFailed;
                        return false;
                    }
                    return true;
                }
            }
            // This is reached whenever either register is still Write_NotSetYet after 7 s. If the
            // other register has already failed, that is reported as a timeout, not as a write
            // failure.
            deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strActionTimedout;
            return false;
        }

        /// <summary>
        /// True while either PROFIBUS register still awaits its write result; this is the stop test
        /// for DownloadProfibusAwaitFeedback.
        /// </summary>
        private bool DownloadProfibusNotSetYet()
        {
            if (this.ddi.Regs[255].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[256].WriteStatus == WriteStatuses.Write_NotSetYet) return true;     
            return false;
        }

        /// <summary>
        /// True if either register ended in Write_Failure. It is only used after
        /// DownloadProfibusNotSetYet has turned false.
        /// </summary>
        private bool DownloadProfibusFailure()
        {
            // as soon as one reg fails, we stop downloading with fail
            if (this.ddi.Regs[255].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[256].WriteStatus == WriteStatuses.Write_Failure) return true;
            return false;
        }

        /// <summary>
        /// Writes five RS485 settings from the configured module into registers 270–274, one
        /// parameter per register, and returns true once all five writes are requested. It does not
        /// wait for completion; DownloadRS485AwaitFeedback does that. Unlike the PROFIBUS path, the
        /// first byte of register 154 must also be non-zero, and no read-back comes before the
        /// write.
        /// </summary>
        private bool DownloadRS485Module()
        {
            if (this.ddi.Regs[154].ValueSet == false)
                return false;  // device is not connected

            if (this.ddi.Regs[154].Value[0] == 0)
                return false;  // no base module connected

            // The first active module whose DriverInfoGuid matches the RS485 GUID ends the search.
            // If the as cast fails for that module, this stays null and no later module is tried,
            // because the loop has already broken.
            RS485ModuleConfig rs485ModuleConfig = null;
            foreach (IDeviceModuleConfig deviceModuleConfig in deviceConfig.DeviceModules.Values)
            {
                if ((deviceModuleConfig.Active != false) && (deviceModuleConfig.DriverInfo.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidRS485))
                {
                    rs485ModuleConfig = deviceModuleConfig as RS485ModuleConfig;
                    break;
                }
            }
            if (rs485ModuleConfig == null)
                return false; // no RS485 module found

            // Each parameter's Value is cast to UInt32 and placed at offset 0 through
            // OutValueSetUIntSwapped. The mapping is Protocol to 270, Address to 271, BaudRate to
            // 272, DatabitsParityStopbits to 273 and ResponseTime to 274.
            this.ddi.Regs[270].OutValueSetUIntSwapped(0, (System.UInt32)rs485ModuleConfig.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Protocol.ToString()).Value);
            // As in the PROFIBUS path, WriteStatus is reset to Write_NotSetYet here before
            // SetRequest is raised.
            this.ddi.Regs[270].WriteStatus = WriteStatuses.Write_NotSetYet;
            // All five statuses are reset before the first SetRequest is raised. This way, no
            // register in the set can still show an earlier result once any of these writes is
            // under way.
            this.ddi.Regs[271].WriteStatus = WriteStatuses.Write_NotSetYet;
            this.ddi.Regs[272].WriteStatus = WriteStatuses.Write_NotSetYet;
            this.ddi.Regs[273].WriteStatus = WriteStatuses.Write_NotSetYet;
            this.ddi.Regs[274].WriteStatus = WriteStatuses.Write_NotSetYet;
            this.ddi.Regs[270].SetRequest = true;
            // Each register's OutValue is filled before its own SetRequest, so the request never
            // goes out with an older value.
            this.ddi.Regs[271].OutValueSetUIntSwapped(0, (System.UInt32)rs485ModuleConfig.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Address.ToString()).Value);
            this.ddi.Regs[271].SetRequest = true;
            this.ddi.Regs[272].OutValueSetUIntSwapped(0, (System.UInt32)rs485ModuleConfig.ParameterProvider.GetParameter(RS485ModuleParameterEnum.BaudRate.ToString()).Value);
            this.ddi.Regs[272].SetRequest = true;
            this.ddi.Regs[273].OutValueSetUIntSwapped(0, (System.UInt32)rs485ModuleConfig.ParameterProvider.GetParameter(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString()).Value);
            this.ddi.Regs[273].SetRequest = true;
            this.ddi.Regs[274].OutValueSetUIntSwapped(0, (System.UInt32)rs485ModuleConfig.ParameterProvider.GetParameter(RS485ModuleParameterEnum.ResponseTime.ToString()).Value);
            this.ddi.Regs[274].SetRequest = true;
            // True means all five writes were requested, not that they succeeded.
            return true;
        }

        /// <summary>
        /// Waits up to 7000 ms, about 70 checks at 100 ms each, until none of registers 270–274 is
        /// Write_NotSetYet. Then it reports success, or failure when any of them ended in
        /// Write_Failure. Both false paths store their text in the action's FeedbackInfoFail
        /// parameter, the same way DownloadProfibusAwaitFeedback does.
        /// </summary>
        private bool DownloadRS485AwaitFeedback(DeviceAction deviceAction)
        {
            System.DateTime finish = System.DateTime.Now.AddMilliseconds(7000);

            while (System.DateTime.Now < finish)
            {
                System.Threading.Thread.Sleep(100);
                if (this.DownloadRS485NotSetYet() == false)
                {
                    // download did finish!
                    if (this.DownloadRS485Failure() != false)
                    {
                        deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strWriteFailed;
                        return false;
                    }
                    return true;
                }
            }
            // Reached when at least one of the five registers is still pending after 7 s. Any
            // failure already recorded on another register is reported as a timeout here.
            deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strActionTimedout;
            return false;
        }

        /// <summary>
        /// True while any of registers 270–274 still awaits its write result; a single pending
        /// register keeps the RS485 wait going.
        /// </summary>
        private bool DownloadRS485NotSetYet()
        {
            if (this.ddi.Regs[270].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[271].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[272].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[273].WriteStatus == WriteStatuses.Write_NotSetYet) return true;
            if (this.ddi.Regs[274].WriteStatus == WriteStatuses.Write_NotSetYet) return true;            
            return false;
        }

        /// <summary>
        /// Returns true at the first of registers 270–274 that ended in Write_Failure. The answer
        /// is final only once DownloadRS485NotSetYet is false.
        /// </summary>
        private bool DownloadRS485Failure()
        {
            // as soon as one reg fails, we stop downloading with fail
            if (this.ddi.Regs[270].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[271].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[272].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[273].WriteStatus == WriteStatuses.Write_Failure) return true;
            if (this.ddi.Regs[274].WriteStatus == WriteStatuses.Write_Failure) return true;
            return false;
        }
   }
}
