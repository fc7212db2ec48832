/*
 * Handles the online TCP link to the measuring device and the register work around it, using the
 * shared driver object ddi, the configured parameter provider and an auto-disconnect timer field.
 * Connect opens the port, waits for the connection state and for three registers to become valid,
 * checks a version register, then hands calibration data back through the device action.
 * Disconnect and the timer helpers close the port and report the state change. Download fills
 * outgoing register values from configuration parameters, while ReadDeviceInfo and
 * ReadDeviceStateGetRegs turn cached register contents into display parameters or queue reads with
 * callbacks. A set of copy helpers move bytes between register buffers, strings and arrays.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Util.TFTP;
using Siemens.Automation.PMC.Properties;
using ParameterState = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterState;
using RangeType = Siemens.Automation.PMC.Base.Datatypes.Drivers.RangeType;
using ParameterFormatType = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterFormatType;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200S_Online : OnlineDevice
    {

        #region Helper Functions

        /// <summary>
        /// Copies selected configuration parameters into outgoing register buffers according to the
        /// flags. MAC writes the address bytes into register 259. IM_PMD_SERNUM fills registers 284
        /// and 285. IM_PMD packs five string parameters into register 281 at byte offsets 0, 32,
        /// 54, 70 and 124 and then raises a single SetRequest for the whole register. PW writes the
        /// password parameters into registers 328 and 329 through Setd. The parameter casts assume
        /// the provider holds a PhysicalAddress, strings or doubles, so any other value type throws
        /// an InvalidCastException.
        /// </summary>
        private void Download(bool Wh, bool Tariffs, bool StdCfg, bool MAC, bool IP, bool SubnetGateway, bool ManufDate, bool IM_PMD_SERNUM, bool IM_PMD, bool IM_SLOT1_SERNUM, bool IM_SLOT1, bool Cal, bool PW)
        {
            IDeviceParameterProvider ParameterProvider = deviceConfig.ParameterProvider;

            if (MAC)
            {
                // The copy length comes from the register's declared size rather than from the
                // address array length.
                ddi.Regs[259].OutValuememcpy(((PhysicalAddress)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value).GetAddressBytes(), (int)ddi.Regs[259].Info.Size);
                // SetRequest is raised only after the buffer is filled, so the write request never
                // goes out with a half-written value.
                ddi.Regs[259].SetRequest = true;
            }

            if (IM_PMD_SERNUM)
            {
                ddi.Regs[284].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamOrderID_PMD.ToString()).Value));
                ddi.Regs[284].SetRequest = true;
                ddi.Regs[285].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSerialNum_PMD.ToString()).Value));
                ddi.Regs[285].SetRequest = true;
            }
            if (IM_PMD)
            {
                // Each field starts at a fixed byte offset inside the same register buffer, so the
                // writes can run in any order, but all of them must finish before SetRequest is
                // raised.
                ddi.Regs[281].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamAKZ_PMD.ToString()).Value), 0);
                ddi.Regs[281].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamOKZ_PMD.ToString()).Value), 32);
                ddi.Regs[281].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamInstallDate_PMD.ToString()).Value), 54);
                ddi.Regs[281].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamDescriptor_PMD.ToString()).Value), 70);
                ddi.Regs[281].OutValueSetString(((string)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSignature_PMD.ToString()).Value), 124);
                ddi.Regs[281].SetRequest = true;
            }
            if (PW)
            {
                ddi.Regs[328].Setd((double)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamPassword.ToString()).Value);
                ddi.Regs[329].Setd((double)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamPwProtOn.ToString()).Value);
            }
        }

        /// <summary>
        /// Connects to the PAC but does not disconnect afterwards,
        /// so the HMI online icon remains as connected.
        /// </summary>
        public bool Connect(DeviceAction deviceAction, TimeSpan timeout)
        {
            // The connection type is checked first because both branches cast
            // deviceConfig.Connection to SEAConnection.
            CheckConnectionType(true);
            switch (((SEAConnection)deviceConfig.Connection).Type)
            {
                case ConnectionTypeEnum.tcp:
                    {
                        //If the driver is initialized.
                        if (ddi != null)
                        {
                            // Connects through the driver's port and then polls in two phases,
                            // each with its own full timeout, so the call can block for about
                            // twice the timeout. For example, a 5 second timeout can take up to
                            // about 10 seconds when the link comes up late and the registers are
                            // slow. The method returns true only when the link comes up, registers
                            // 284, 253 and 261 become valid, and register 253 passes the version
                            // check.
                            IDeviceParameterProvider ParameterProvider = deviceConfig.ParameterProvider;
                            PortConfig IPP = ddi.P.PConfig;
                            IPAddress NewIP = (IPAddress)ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value;
                            ddi.P.Connect();
                            DateTime now;
                            DateTime Timeout = (now = System.DateTime.Now).Add(timeout);
                            // connectState is polled every 100 ms, so the wait can run up to 100
                            // ms past the deadline.
                            while (System.DateTime.Now < Timeout && connectState == false)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            bool Connected = connectState;
                            if (Connected == true)
                            {
                                // The timer is created disabled here, so AutoDisconnect runs only
                                // after other code enables it.
                                StartAutoDisconnectTimer();
                            }
                            else
                            {
                                deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strActionTimedout;
                                // On a connect timeout the port has not been disconnected here,
                                // and only the failure text is set on the action.
                                return Connected;
                            }
                            // The deadline is reset, so waiting for the registers gets a full
                            // timeout of its own after the link is up.
                            Timeout = System.DateTime.Now.Add(timeout);
                            while (System.DateTime.Now < Timeout
                                && (ddi.Regs[284].ValueValid() == false //wait for PMD
                                    || ddi.Regs[253].ValueValid() == false
                                    || ddi.Regs[261].ValueValid() == false))
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            // Register 261 is waited for in the loop above together with 284 and
                            // 253, so all three are checked here after the same wait.
                            if (ddi.Regs[284].ValueValid() == true
                                && ddi.Regs[253].ValueValid() == true
                                && ddi.Regs[261].ValueValid() == true)
                            {
                                bool Compatible = true;
                                // Byte 4 of register 253 must be 2 and byte 5 must be 0, otherwise
                                // the device counts as incompatible and the link is dropped.
                                if (ddi.Regs[253].Value[4] != 2 || ddi.Regs[253].Value[5] != 0)
                                {
                                    Compatible = false;
                                }
                                if (Compatible == false)
                                {
                                    deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strIncompatibleVersions;
                                    ddi.P.Disconnect();
                                    // The state change is raised by hand after the port is closed,
                                    // so the UI sees that the link has ended.
                                    StateChangedInDDI(this, EventArgs.Empty);
                                    return false;
                                }
                                else
                                {
                                    // The buffer is cloned so that the action keeps a copy that
                                    // later register updates do not change.
                                    deviceAction.Parameters["CalibrationMode"].Value = ddi.Regs[261].Value.Clone();
                                    //Device information
                                    ddi.Regs[275].GetRequest = true;
                                    // Register 275 is only requested here, and its value arrives
                                    // later through the driver without delaying this return.
                                    return true;
                                }
                            }
                            else
                            {
                                deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strCommandFailed;
                                // The timer is stopped before the port closes, so a pending
                                // auto-disconnect cannot run against a link that is already
                                // closed.
                                StopAutoDisconnectTimer();
                                ddi.P.Disconnect();
                                StateChangedInDDI(this, EventArgs.Empty);
                                return false;
                            }
                        }
                        else
                        {
                            // With no driver object there is nothing to connect, so the upload
                            // path runs instead and the result stays false.
                            Upload(deviceAction, deviceConfig.ParameterProvider);
                            return false;
                        }
                    }
                default:
                    // Any connection type other than tcp takes the upload path and reports false.
                    Upload(deviceAction, deviceConfig.ParameterProvider);
                    return false;
            }
        }

        /// <summary>
        /// Each call creates a new timer and overwrites the field without stopping the timer it
        /// held before. The interval is 300,000 ms, which is five minutes.
        /// </summary>
        private void StartAutoDisconnectTimer()
        {
            autoDisconnectTimer = new System.Timers.Timer();
            autoDisconnectTimer.Elapsed += new System.Timers.ElapsedEventHandler(AutoDisconnect);
            autoDisconnectTimer.Interval = 5 * 60 * 1000; //5 minutes
            autoDisconnectTimer.Enabled = false;
        }

        /// <summary>
        /// Restarting the countdown means replacing the timer. If no timer exists, the link is not
        /// in the auto-disconnect state and nothing is created.
        /// </summary>
        private void ResetAutoDisconnectTimer()
        {
            if (autoDisconnectTimer == null) return;
            StopAutoDisconnectTimer();
            StartAutoDisconnectTimer();
        }

        /// <summary>
        /// Exceptions are swallowed, so calling this method when the field is already null is
        /// harmless. The field always ends up null, and ResetAutoDisconnectTimer uses that null to
        /// mean that no countdown is active.
        /// </summary>
        private void StopAutoDisconnectTimer()
        {
            try
            {
                autoDisconnectTimer.Stop();
                autoDisconnectTimer.Close();
            }
            catch (Exception)
            {
            }
            autoDisconnectTimer = null;
        }

        /// <summary>
        /// Raised by the timer's Elapsed event. The timer is disabled before Disconnect so that it
        /// does not fire again while the disconnect is running.
        /// </summary>
        private void AutoDisconnect(Object timer, EventArgs ea)
        {
            autoDisconnectTimer.Enabled = false;
            Disconnect();
        }

        /// <summary>
        /// Stops the auto-disconnect timer first so it cannot fire after a manual disconnect.
        /// Returns true only for tcp connections, after closing the port. For any other type it
        /// returns false and leaves the port untouched.
        /// </summary>
        public bool Disconnect()
        {
            StopAutoDisconnectTimer();
            CheckConnectionType();
            switch (((SEAConnection)deviceConfig.Connection).Type)
            {
                case ConnectionTypeEnum.tcp:
                    {
                        ddi.P.Disconnect();
                        // the port polls no more, so the ended link is told here
                        StateChangedInDDI(this, EventArgs.Empty);
                        return true;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Widens each byte of the register buffer into a char, so every value from 0 to 255 maps
        /// to the char with the same code, and zero bytes are kept.
        /// </summary>
        private void CopyChars(out char[] Dest, Register R)
        {
            Dest = new char[(long)R.Info.Size];
            for (int i = 0; i < R.Info.Size; i++)
            {
                Dest[i] = (char)R.Value[i];
            }
        }

        /// <summary>
        /// Copies exactly Info.Size bytes from the register buffer into a new array that the caller
        /// owns.
        /// </summary>
        private void CopyChars(out byte[] Dest, Register R)
        {
            Dest = new byte[(long)R.Info.Size];
            for (int i = 0; i < R.Info.Size; i++)
            {
                Dest[i] = R.Value[i];
            }
        }

        /// <summary>
        /// Does the same as the out overload that fills a char array, but returns the array
        /// instead.
        /// </summary>
        private char[] CopyChars(Register R)
        {
            char[] Dest = new char[(long)R.Info.Size];
            for (int i = 0; i < R.Info.Size; i++)
            {
                Dest[i] = (char)R.Value[i];
            }

            return Dest;
        }

        /// <summary>
        /// Reads a zero-terminated text field that starts at Offset. Size shrinks to the position
        /// of the first zero byte, so for bytes 'A','B',0,'C' and Size 4 the result is "AB" with
        /// length 2. With no zero byte the full Size is used.
        /// </summary>
        private char[] CopyChars(Register R, int Offset, int Size)
        {
            //search for null terminator
            int i;
            for (i = 0; i < Size; i++)
            {
                if (R.Value[Offset + i] == 0)
                {
                    Size = i;
                    break;
                }
            }
            char[] Dest = new char[Size];
            // The copy stops at the end of the register, and any remaining chars stay '\0'.
            for (i = 0; i < Size && i + Offset < R.Info.Size; i++)
            {
                Dest[i] = (char)R.Value[Offset + i];
            }

            return Dest;
        }

        private byte[] CopyBytes(Register R)
        {
            byte[] Dest = new byte[(long)R.Info.Size];
            for (int i = 0; i < R.Info.Size; i++)
            {
                Dest[i] = R.Value[i];
            }

            return Dest;
        }

        /// <summary>
        /// The result always has Size elements. Positions that fall past the register's Info.Size
        /// stay zero. For example, a 10-byte register read with Offset 8 and Size 4 gives bytes 8
        /// and 9 followed by two zeros.
        /// </summary>
        private byte[] CopyBytes(Register R, int Offset, int Size)
        {
            byte[] Dest = new byte[Size];
            for (int i = 0; i < Size && i + Offset < R.Info.Size; i++)
            {
                Dest[i] = R.Value[Offset + i];
            }

            return Dest;
        }

        /// <summary>
        /// Makes a fixed-length char array from a string. Longer strings are cut to Len, and
        /// shorter ones are padded with '\0'.
        /// </summary>
        public static void CopyChars(out char[] Dest, string Src, int Len)
        {
            Dest = new char[Len];
            for (int i = 0; (i < Len && i < Src.Length); i++)
            {
                Dest[i] = Src.ToCharArray()[i];
            }
        }

        /// <summary>
        /// Casting each char to byte keeps only the low 8 bits, so characters above code 255 do not
        /// round-trip. The result is always Len bytes long and padded with zeros.
        /// </summary>
        private void CopyChars(out byte[] Dest, string Src, int Len)
        {
            Dest = new byte[Len];
            for (int i = 0; (i < Len && i < Src.Length); i++)
            {
                Dest[i] = (byte)Src.ToCharArray()[i];
            }
        }

        /// <summary>
        /// Copies Len bytes starting at Offset, widening each byte to a char. Positions past the
        /// end of Src stay '\0'.
        /// </summary>
        private void CopyChars(out char[] Dest, byte[] Src, int Offset, int Len)
        {
            Dest = new char[Len];
            for (int i = 0; (i < Len && i + Offset < Src.Length); i++)
            {
                Dest[i] = (char)Src[i + Offset];
            }
        }

        /// <summary>
        /// Copies Len bytes starting at Offset. The result always has Len elements, and positions
        /// past the end of Src stay zero.
        /// </summary>
        private void CopyChars(out byte[] Dest, byte[] Src, int Offset, int Len)
        {
            Dest = new byte[Len];
            for (int i = 0; (i < Len && i + Offset < Src.Length); i++)
            {
                Dest[i] = Src[i + Offset];
            }
        }

        /// <summary>
        /// Builds the whole list when the method is called and returns an enumerator over it, so
        /// all register formatting and the bootloader query happen up front. The register values
        /// are whatever the driver has cached, because nothing here requests them again.
        /// </summary>
        private IEnumerator<IDeviceParameter> ReadDeviceInfo()
        {
            List<IDeviceParameter> DIP = new List<IDeviceParameter>();
            string str;

            ddi.Sprintf(ddi.Regs[259], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamMACAddress.ToString(), Resources.strMacAddress, str));

            // The bootloader query gets its own 2 second timeout. A null result is shown as an
            // empty string.
            byte[] ver = GetBootloaderVersion(new TimeSpan(0, 0, 2));
            if (ver == null)
            {
                str = string.Empty;
            }
            else
            {
                // The first byte is shown as a character and the next three as decimal numbers, so
                // bytes {65, 1, 2, 3} become "A1.2.3".
                str = String.Format("{0}{1}.{2}.{3}", (char)ver[0], ver[1], ver[2], ver[3]);
            }
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamBootloaderVersion.ToString(), Resources.strBootloaderRevision, str));

            ddi.Sprintf(ddi.Regs[251], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamManufacturer.ToString(), Resources.strManufacturer, str));
            ddi.Sprintf(ddi.Regs[252], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamManufacturerDeviceName.ToString(), Resources.strManufacturerDeviceName, str));
            ddi.Sprintf(ddi.Regs[267], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamManufacturingDateTime.ToString(), Resources.strManufDate, str));
            ddi.Sprintf(ddi.Regs[262], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIPAddress.ToString(), Resources.strIpAddress, str));
            ddi.Sprintf(ddi.Regs[263], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamNetmask.ToString(), Resources.strSubnet, str));
            ddi.Sprintf(ddi.Regs[264], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamGateway.ToString(), Resources.strGateway, str));

            ddi.Sprintf(ddi.Regs[283], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0ManufacturerID.ToString(), Resources.strIM0Manufacturer, str));
            ddi.Sprintf(ddi.Regs[284], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0OrderID.ToString(), Resources.strIM0OrderID, str));
            ddi.Sprintf(ddi.Regs[285], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0SerialNumber.ToString(), Resources.strIM0SerialNumber, str));
            ddi.Sprintf(ddi.Regs[286], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0HardwareRevision.ToString(), Resources.strIM0HardwareRevision, str));
            ddi.Sprintf(ddi.Regs[287], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0SoftwareRevision.ToString(), Resources.strIM0SoftwareRevision, str));
            ddi.Sprintf(ddi.Regs[288], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0RevisionCounter_PMD.ToString(), Resources.strIM0RevisionCounter, str));
            ddi.Sprintf(ddi.Regs[289], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0ProfileID_PMD.ToString(), Resources.strIM0ProfileId, str));
            ddi.Sprintf(ddi.Regs[290], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM0ProfileSpecificType_PMD.ToString(), Resources.strIM0ProfileSpecificType, str));
            ddi.Sprintf(ddi.Regs[291], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIMVersion_PMD.ToString(), Resources.strIM0ImVersion, str));
            ddi.Sprintf(ddi.Regs[292], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIMSupported_PMD.ToString(), Resources.strIM0ImSupported, str));


            ddi.Sprintf(ddi.Regs[293], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM1AKZ.ToString(), Resources.strIM1AKZ, str));
            ddi.Sprintf(ddi.Regs[294], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM1OKZ.ToString(), Resources.strIM1OKZ, str));

            ddi.Sprintf(ddi.Regs[295], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM2InstallationDate.ToString(), Resources.strIM2InstallationDate, str));
            ddi.Sprintf(ddi.Regs[296], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM3Descriptor.ToString(), Resources.strIM3Descriptor, str));
            ddi.Sprintf(ddi.Regs[297], out str);
            DIP.Add(CreateDeviceInfoParameter(PAC3200DeviceInfoParameterEnum.ParamIM4Signature.ToString(), Resources.strIM4Signature, str));
            return DIP.GetEnumerator();
        }

        /// <summary>
        /// Device info values are string-typed and marked not important, but they are still set to
        /// Modifiable like the state parameters.
        /// </summary>
        private IDeviceParameter CreateDeviceInfoParameter(string key, string localizedName, object value)
        {
            IDeviceParameter Parameter = new DeviceParameter(key, localizedName, value, PAC3200DeviceInfoParameterCategoryEnum.CatDeviceInfo.ToString(), Resources.strDeviceInformation, typeof(string), false);
            Parameter.StateProvider.State = ParameterState.Modifiable;
            return Parameter;
        }

        /// <summary>
        /// Sets the countdown to 41, which is the number of registers from 131 to 171 that get
        /// StateReadCB. It is set before any read is requested, so a callback that arrives early
        /// already sees the full count. Each register gets its callback added before its GetRequest
        /// for the same reason.
        /// </summary>
        private void ReadDeviceStateGetRegs()
        {
            StateReadCountdown = 41;
            ddi.Regs[131].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[131].GetRequest = true;
            ddi.Regs[132].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[132].GetRequest = true;
            ddi.Regs[133].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[133].GetRequest = true;
            ddi.Regs[134].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[134].GetRequest = true;
            ddi.Regs[135].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[135].GetRequest = true;
            ddi.Regs[136].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[136].GetRequest = true;
            ddi.Regs[137].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[137].GetRequest = true;
            ddi.Regs[138].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[138].GetRequest = true;
            ddi.Regs[139].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[139].GetRequest = true;
            ddi.Regs[140].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[140].GetRequest = true;
            ddi.Regs[141].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[141].GetRequest = true;
            ddi.Regs[142].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[142].GetRequest = true;
            ddi.Regs[143].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[143].GetRequest = true;
            ddi.Regs[144].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[144].GetRequest = true;
            ddi.Regs[145].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[145].GetRequest = true;
            ddi.Regs[146].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[146].GetRequest = true;
            ddi.Regs[147].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[147].GetRequest = true;
            ddi.Regs[148].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[148].GetRequest = true;
            ddi.Regs[149].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[149].GetRequest = true;
            ddi.Regs[150].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[150].GetRequest = true;
            ddi.Regs[151].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[151].GetRequest = true;
            ddi.Regs[152].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[152].GetRequest = true;
            ddi.Regs[153].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[153].GetRequest = true;
            ddi.Regs[154].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[154].GetRequest = true;
            ddi.Regs[155].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[155].GetRequest = true;
            ddi.Regs[156].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[156].GetRequest = true;
            ddi.Regs[157].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[157].GetRequest = true;
            ddi.Regs[158].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[158].GetRequest = true;
            ddi.Regs[159].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[159].GetRequest = true;
            ddi.Regs[160].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[160].GetRequest = true;
            ddi.Regs[161].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[161].GetRequest = true;
            ddi.Regs[162].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[162].GetRequest = true;
            ddi.Regs[163].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[163].GetRequest = true;
            ddi.Regs[164].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[164].GetRequest = true;
            ddi.Regs[165].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[165].GetRequest = true;
            ddi.Regs[166].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[166].GetRequest = true;
            ddi.Regs[167].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[167].GetRequest = true;
            ddi.Regs[168].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[168].GetRequest = true;
            ddi.Regs[169].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[169].GetRequest = true;
            ddi.Regs[170].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[170].GetRequest = true;
            ddi.Regs[171].CallBack += new DDICallback(StateReadCB);
            ddi.Regs[171].GetRequest = true;
        }

        /// <summary>
        /// Makes a two-state parameter. The value is limited to the explicit range {0, 1}, and it
        /// is shown through localized strings, with 0 as Off and 1 as On. isImportant is passed
        /// straight through to the parameter.
        /// </summary>
        private IDeviceParameter CreateDeviceStateParameter(string key, string localizedName, ulong value, bool isImportant)
        {
            IDeviceParameter Parameter = new DeviceParameter(key, localizedName, value, PAC3200DeviceStateParameterCategoryEnum.CatDeviceState.ToString(), Resources.strDeviceState, typeof(ulong), isImportant);
            Parameter.StateProvider.State = ParameterState.Modifiable;
            Parameter.StateProvider.RangeType = RangeType.Explicit;
            // The range values are boxed as ulong so that they match the parameter's ulong type
            // and the keys of the format provider.
            Parameter.StateProvider.SetRange(new object[2] { (ulong)0, (ulong)1 });
            PAC3200SParameterFormatProvider FormatProvider = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);
            FormatProvider.AddValue((ulong)0, Resources.strOff);
            FormatProvider.AddValue((ulong)1, Resources.strOn);
            Parameter.FormatProvider = FormatProvider;
            return Parameter;
        }

        #endregion
    }
}
