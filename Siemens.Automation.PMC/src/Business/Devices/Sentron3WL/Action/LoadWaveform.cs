/*
 * Downloads waveform record A or B from a 3WL device channel by channel and converts the raw
 * samples to display values. Execute announces the load through BeforeLoad. For each selected
 * channel it requests 118-point segments, polls a ready flag, reads the storage block, passes each
 * converted segment to DataReceived and advances the progress dialog. Voltage samples are scaled
 * with factors A–C, read from the meter settings, and factor D; current samples use D and a
 * per-sample range factor E. Finally the trigger timestamp is read and decoded from BCD, and
 * AfterLoad fires from a finally block whether or not the download completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Waveform;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class LoadWaveform : Action3WL
    {
        /// <summary>
        /// Zero point of a 10-bit sample: both conversions subtract it from the low 10 bits, so raw
        /// 511 maps to 0, 0 to -511 and 1023 to 512.
        /// </summary>
        private const int MAGIC_HW_VALUE = 511;
        private const int ONE_SET_LENGTH = 118; // three dummy values (always {0}) are removed while interpreting the received data segments
        /// <summary>
        /// With steps of 118 the offsets run 0, 118, … 1534, which is 14 requests per channel and
        /// the 14 used for progress.
        /// </summary>
        private const int NUMBER_OF_DATAPOINTS = 1649;

        public event EventHandler<WaveformLoadEventArgs> BeforeLoad;
        public event EventHandler<WaveformLoadEventArgs> AfterLoad;
        public event EventHandler<WaveformDataReceivedEventArgs> DataReceived;

        public IList<WaveformChannels> Waveforms { get; set; }
        public WaveformIndex WaveformIndex { get; set; }

        public LoadWaveform(Device device, string text)
            : base(device, text)
        {
        }

        public override void Execute()
        {

            // Without handlers for both events nothing is sent and no event is raised.
            if (DataReceived == null  || BeforeLoad == null)
            {
                return;
            }

            DateTime? triggerTimestamp = null;

            var waveformConfiguration = GetWaveformConfiguration();

            // This return comes before the try, so AfterLoad is not raised either.
            if (waveformConfiguration == null)
            {
                return;
            }

            this.Trigger(BeforeLoad, new WaveformLoadEventArgs
            {
                WaveformIndex = WaveformIndex,
                PreTrigger = WaveformIndex == WaveformIndex.A
                    ? waveformConfiguration.PreTriggerA
                    : waveformConfiguration.PreTriggerB,

                TriggerEvent = WaveformIndex == WaveformIndex.A
                    ? waveformConfiguration.TriggerEventA
                    : waveformConfiguration.TriggerEventB
            });

            try
            {
                // For example, 3 channels give 42 steps; the double keeps the percentage division
                // fractional.
                var numberOfSteps = (double)Waveforms.Count * 14;
                var currentProgress = 0;

                foreach (var ch in GetNextWaveform())
                {

                    ushort offset = 0;
                    while (offset < NUMBER_OF_DATAPOINTS)
                    {
                        // Requests the segment of channel ch starting at offset; the command word
                        // is 0x100 plus the absolute channel number.
                        SendToDevice((IAddress)Device.ParameterSetProperties.Get<IDeviceProperty>("ControlViewWaveform"), new ActionCommand((ushort)(0x100 + ch), offset));
                        Thread.Sleep(500);

                        // Each not-ready read decrements this and waits 100 ms; after 200 waits
                        // the next not-ready read drives it to -1, ending the loop with an error,
                        // so roughly 20 s plus the initial 500 ms.
                        var hardwareTimeout = 200;
                        
                        bool isWaveformDataReady = false;
                        
                        do
                        {
                            ushort[] responseViewWaveform;
                            ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("PropertyByte_ControlViewWaveform"), out responseViewWaveform);
                            
                            // A stopped status is reset so that a cancel is not left as an error;
                            // either way the download ends and AfterLoad still fires without a
                            // timestamp.
                            if(Status.IsProblematic)
                            {
                                if (Status.IsStopped)
                                {
                                    Status.Reset();
                                }
                                return;
                            }
                            
                            // Bit 0x10 of the first register flags that the requested segment is
                            // ready.
                            isWaveformDataReady = (responseViewWaveform[0] & 0x10) != 0;
                            
                             if (!isWaveformDataReady)
                             {
                                 if (--hardwareTimeout >= 0)
                                 {
                                     Thread.Sleep(100);
                                 }
                             }
                        } while (!isWaveformDataReady && hardwareTimeout >= 0);

                        if (hardwareTimeout < 0)
                        {
                            Status.SetError<WriteRejectedError>();
                            return;
                        }

                        ushort[] response;
                        ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("WaveformStorage"), out response);
                        if(Status.IsProblematic)
                        {
                            if (Status.IsStopped)
                            {
                                Status.Reset();
                            }
                            return;
                        }

                        // 3 dummy values (always 0) are removed
                        // -> number of bytes: 118
                        if (offset + ONE_SET_LENGTH > NUMBER_OF_DATAPOINTS)
                        {
                            // Only the last segment starts at 1534, and 1534 + 118 = 1652 exceeds
                            // 1649 by exactly 3.
                            response = response.Take(response.Length - 3).ToArray();
                        }

                        // Data is null when the scaling factors cannot be read; the channel
                        // carries the +8 offset for record B.
                        this.Trigger(DataReceived, new WaveformDataReceivedEventArgs
                        {
                            WaveformIndex = WaveformIndex,
                            Data = GetDisplayFormatData(response, ch),
                            WaveformChannel = (WaveformChannels)ch
                        });

                        offset += (ushort)ONE_SET_LENGTH;

                        currentProgress += 1;

                        // E.g. after 7 segments out of 28 steps: 100 * 7 / 28 = 25 percent.
                        ProgressBarDialog.SetCurrentProgress(100 * currentProgress / numberOfSteps);
                    }
                }
                
                string tStampTriggerWaveFormAddressName = WaveformIndex.ToTStampTriggerWaveForm();
                IAddress tStampTriggerWaveFormAddress = Device.ParameterSetProperties.Get<IAddress>(tStampTriggerWaveFormAddressName);

                ushort[] timestampResponse;
                ReceiveFromDevice(tStampTriggerWaveFormAddress, out timestampResponse);

                // Unlike the loop, a stopped status is not reset here; AfterLoad fires with a null
                // timestamp.
                if(Status.IsProblematic)
                {
                    return;
                }

                triggerTimestamp = GetDateTime(timestampResponse);
                
                ProgressBarDialog.SetCurrentProgress(100);
            }
            finally 
            {
                // Runs on every path through the try, including early returns and exceptions such
                // as an unexpected index.
                this.Trigger(AfterLoad, new WaveformLoadEventArgs
                {
                    WaveformIndex = WaveformIndex,
                    TriggerTimeStamp = triggerTimestamp
                });
            }
        }

        /// <summary>
        /// Decodes BCD registers, high byte first: 0 holds year since 2000 and month, 1 day and
        /// hour, 2 minute and second. Milliseconds take the high nibble of register 3's low byte as
        /// hundreds and its high byte as two digits, e.g. 0x3450 gives "05" + "34" = 534. A
        /// non-decimal digit, an invalid field or a short array throws and yields null.
        /// </summary>
        private DateTime? GetDateTime(ushort[] values)
        {
            try
            {
                var milliSeconds = int.Parse(((values[3] & 0xFF) >> 4).ToString("x2") + (values[3] >> 8).ToString("x2"));

                var dateTime = new DateTime(2000 + HexToDec(values[0] >> 8), HexToDec(values[0] & 0xFF), // date
                                        HexToDec(values[1] >> 8), HexToDec(values[1] & 0xFF), // time
                                        HexToDec(values[2] >> 8), HexToDec(values[2] & 0xFF), // seconds
                                        milliSeconds);
                return dateTime;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the hex digits as decimal (BCD to binary): 0x23 becomes 23, while 0x2A throws
        /// FormatException.
        /// </summary>
        private int HexToDec(int value)
        {
            return int.Parse(value.ToString("x2"));
        }

        /// <summary>
        /// Maps the requested channels to absolute numbers, adding 8 for record B (2 becomes 10).
        /// This is not an iterator, so the index check throws at call time, inside Execute's try.
        /// </summary>
        private IEnumerable<byte> GetNextWaveform()
        {
            byte waveformOffset = 0;
            switch (WaveformIndex)
            {
                case WaveformIndex.A:
                    break;
                case WaveformIndex.B:
                    waveformOffset = 0x08;
                    break;
                default:
                    throw new Exception("Unexpected waveform index.");
            }

            return Waveforms.Select(waveform => (byte)(waveform + waveformOffset));
        }

        /// <summary>
        /// An input of n words yields n-2 values, skipping the first and last. Factors A–C are
        /// re-read on every call, even for current channels, so a failed read gives null for any
        /// channel.
        /// </summary>
        private int[] GetDisplayFormatData(ushort[] inputData, byte channelNr)
        {
            double factorA, factorB, factorC;
            if (!GetFactorABC(out factorA, out factorB, out factorC))
            {
                return null;
            }

            double factorD = GetFactorD(channelNr);

            int[] displayData = new int[inputData.Length - 2];
            int i = 0;
            foreach (var value in inputData.Skip(1).Take(displayData.Length))
            {
                displayData[i++] = IsCurrentChannel(channelNr)
                    ? ConvertFromHardwareFormat(value, factorD)
                    : ConvertFromHardwareFormat(value, factorA, factorB, factorC, factorD);
            }

            return displayData;
        }

        /// <summary>
        /// E.g. raw 767 with A=1, B=4.0, C=1/√3, D=0.45: 256 / 1 * 4 * 0.577 * 0.45 ≈ 266.
        /// </summary>
        private int ConvertFromHardwareFormat(ushort value, double factorA, double factorB, double factorC, double factorD)
        {
            return (int)Math.Round(((ushort)(value & 0x3FF) - MAGIC_HW_VALUE) / factorA * factorB * factorC * factorD);
        }

        /// <summary>
        /// Bits 0–9 give the value and bits 12–15 the range code. E.g. 0x12FF: (767 - 511) * 0.5 *
        /// 512 = 65536.
        /// </summary>
        private int ConvertFromHardwareFormat(ushort value, double factorD)
        {
            var dataValue = (ushort)(value & 0x3FF);
            var rangeValue = (ushort) (value >> 12);

            return (int)Math.Round((dataValue - MAGIC_HW_VALUE) * factorD * GetFactorE(rangeValue, factorD));
        }

        /// <summary>
        /// Picks bytes at the offsets of the named compound elements. Returns false on a read
        /// problem or an unknown code. B is a big-endian 16-bit value / 100, e.g. bytes 0x01 0x90 =
        /// 400 give 4.0.
        /// </summary>
        private bool GetFactorABC(out double factorA, out double factorB, out double factorC)
        {
            factorA = 0;
            factorB = 0;
            factorC = 0;

            ushort[] response;
            ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("Breaker_MeterSettings_CompoundDummy1"), out response);

            if (Status.IsProblematic)
            {
                return false;
            }
            var bytes = response.TransportValueToCrumbs();

            // factor A, secondary VT voltage
            var valueOfSecondaryVt =
                bytes[Device.ParameterSetProperties.Get<ICompoundElement>("EnvSetVTSecondary").ByteOffset];

            switch (valueOfSecondaryVt)
            {
                case 0:
                    factorA = 1;
                    break;
                case 1:
                    factorA = 1.1;
                    break;
                case 2:
                    factorA = 1.2;
                    break;
                default:
                    return false;
            }

            // factor B, VT rated voltage / 100
            factorB = (bytes[Device.ParameterSetProperties.Get<ICompoundElement>("EnvSetVTRatedVoltage").ByteOffset] * 256 
                + bytes[Device.ParameterSetProperties.Get<ICompoundElement>("EnvSetVTRatedVoltage").ByteOffset + 1])
                / 100.0;

            // factor C, VT connection
            var valueOfDeltaLine =
                bytes[Device.ParameterSetProperties.Get<ICompoundElement>("EnvSetDeltaYpsilon").ByteOffset];

            switch (valueOfDeltaLine)
            {
                case 0:
                    factorC = 1.0 / Math.Sqrt(3);
                    break;
                case 1:
                    factorC = 1;
                    break;
                default:
                    return false;
            }
            return true;
        }

        private double GetFactorD(byte channelNr)
        {
            return IsCurrentChannel(channelNr) ? 0.5 : 0.45;
        }

        /// <summary>
        /// With factorD exactly 0.5, the factor halves per range step from 1024 at code 0 to 1 at
        /// code 0xA and is 0 for 0xB–0xF, zeroing such samples.
        /// </summary>
        private double GetFactorE(ushort range, double factorD)
        {
            switch (range)
            {
                case 0x0: 
                    return factorD == 0.5 ? 1024 : 1.01;
                case 0x1: 
                    return factorD == 0.5 ? 512 : 2.03;
                case 0x2: 
                    return factorD == 0.5 ? 256 : 4.03;
                case 0x3: 
                    return factorD == 0.5 ? 128 : 5.05;
                case 0x4: 
                    return factorD == 0.5 ? 64 : 8.16;
                case 0x5: 
                    return factorD == 0.5 ? 32 : 9.18;
                case 0x6: 
                    return factorD == 0.5 ? 16 : 11.1;
                case 0x7: 
                    return factorD == 0.5 ? 8 : 12.2;
                case 0x8: 
                    return factorD == 0.5 ? 4 : 16.4;
                case 0x9: 
                    return factorD == 0.5 ? 2 : 17.4;
                case 0xA: 
                    return factorD == 0.5 ? 1 : 19.4;
                case 0xB: 
                    return factorD == 0.5 ? 0 : 20.4;
                case 0xC: 
                    return factorD == 0.5 ? 0 : 23.5;
                case 0xD: 
                    return factorD == 0.5 ? 0 : 24.5;
                case 0xE: 
                    return factorD == 0.5 ? 0 : 26.5;
                case 0xF:
                    return factorD == 0.5 ? 0 : 27.5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Record B channels 13–15 fall outside both current ranges and so count as voltage, like
        /// channels 5–7.
        /// </summary>
        private bool IsCurrentChannel(byte channelNr)
        {
            // "waveform" channel 0 .. 4 -> current,
            // channel 5 .. 7 -> voltage
            // channel 8 .. 12 -> current
            var channelIsCurrent = channelNr <= 4 || 
                (channelNr > 7 && channelNr <= 12);

            return channelIsCurrent;
        }
    }
}
