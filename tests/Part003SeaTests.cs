using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.Datatypes;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// 003's DevMgr polling a PAC3200 (DDI3200M) over Modbus TCP against the Modbus stand-in.
    /// </summary>
    public class Part003SeaTests
    {
        private static int s_DevID = 3000;

        /// <summary>
        /// A PAC3200 with every holding register and discrete input present and 0, its
        /// identification objects, and 230.5 V on phase A (Modbus registers 2/3) and 4.25 A on
        /// phase A (registers 14/15).
        /// </summary>
        internal static ModbusDevice Pac3200(int port = 0)
        {
            ModbusDevice device = new ModbusDevice(port);
            for (int a = 0; a < 65536; a++)
            {
                device.HoldingRegisters[(ushort)a] = 0;
                device.DiscreteInputs[(ushort)a] = false;
            }
            device.DeviceIdentification.AddRange(new[] { "Siemens", "PAC3200", "V2.1.3" });
            SetFloat(device, 1, 230.5f);
            SetFloat(device, 13, 4.25f);
            device.Start();
            return device;
        }

        private static void SetFloat(ModbusDevice device, ushort address, float value)
        {
            byte[] b = BitConverter.GetBytes(value);
            device.HoldingRegisters[address] = (ushort)(b[3] << 8 | b[2]);
            device.HoldingRegisters[(ushort)(address + 1)] = (ushort)(b[1] << 8 | b[0]);
        }

        private static DDI Connect(ModbusDevice device)
        {
            DevMgr mgr = DevMgr.GetInstance();
            Port port = mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, IPAddress.Loopback, (ushort)device.Port, 0, 0, "PAC3200 " + device.Port, true);
            DDI d;
            mgr.CreateDevice(DeviceTypes.i3200M, port, 1, "pac", Interlocked.Increment(ref s_DevID), out d, false);
            return d;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // up to 60 s, as the other tests against the stand-in wait: a loaded machine polled the first values after 10 s
            for (int i = 0; i < 1200 && !condition(); i++) Thread.Sleep(50);
            return condition();
        }

        private static string Text(DDI d, int reg)
        {
            string s;
            d.Sprintf(d.Regs[reg], out s);
            return s;
        }

        [Fact]
        public void MathRegisterAppliesItsScaleOnceToTheFormulaResult()
        {
            DevMgr mgr = DevMgr.GetInstance();
            Port port = mgr.GetConnection(PortTypes.MathLogic, ConnectionTypes.FilesDirectory, IPAddress.Loopback, 0, 0, 0, "Math / Logic", false);
            DDI d;
            mgr.CreateDevice(DeviceTypes.iMath, port, 0, "math", Interlocked.Increment(ref s_DevID), out d, false);
            try
            {
                // 3, then times 2, shown with scale 2: 2 * 6 = 12.0
                ((DDIMath)d).AddReg("Result", "Result", new Register[2], new double[] { 3, 2 }, new byte[] { 0, 2 },
                    (byte)DDIMath.DataTypes.TFloat1_Math, 2, 4, true);
                d.SetCustomNaming(null, 0, "Result", 2, 0);
                Assert.Equal("12.0", Text(d, 0));
            }
            finally
            {
                mgr.DeleteDevice(d);
            }
        }

        [Fact]
        public void DataPlusPowerFactorWithANegativeExponentIsShownAsSuch()
        {
            DevMgr mgr = DevMgr.GetInstance();
            Port port = mgr.GetConnection(PortTypes.INCOM, ConnectionTypes.FilesDirectory, IPAddress.Loopback, 0, 0, 0, "INCOM", false);
            DDI d;
            mgr.CreateDevice(DeviceTypes.iDPII, port, 1, "dpii", Interlocked.Increment(ref s_DevID), out d, false);
            try
            {
                // as the meter sends it, two hex characters a byte, low nibble first: mantissa 85,
                // flags valid and base ten, exponent -2 (0x1E)
                Register pf = d.Regs[(int)DDIDPII.RegEnum.StdPF_DPII];
                Array.Copy(System.Text.Encoding.ASCII.GetBytes("5500E7"), pf.Value, 6);
                Assert.Equal("0.85", Text(d, (int)DDIDPII.RegEnum.StdPF_DPII));
            }
            finally
            {
                mgr.DeleteDevice(d);
            }
        }

        [Fact]
        public void DevMgrPollsPac3200MeasuredValuesFromTheDevice()
        {
            using (ModbusDevice device = Pac3200())
            {
                DDI d = Connect(device);
                try
                {
                    Assert.IsType<DDI3200M>(d);
                    Assert.True(WaitFor(() => d.Regs[(int)DDI3200M.RegEnum.VPhA_PAC3200M].ValueSet && d.Regs[(int)DDI3200M.RegEnum.APhA_PAC3200M].ValueSet
                        && d.Regs[(int)DDI3200M.RegEnum.ManufacturersDeviceName_PAC3200M].ValueSet));
                    Assert.Equal("230.5", Text(d, (int)DDI3200M.RegEnum.VPhA_PAC3200M));
                    Assert.Equal("4.25", Text(d, (int)DDI3200M.RegEnum.APhA_PAC3200M));
                    Assert.Equal("1", Text(d, (int)DDI3200M.RegEnum.Comm));
                }
                finally
                {
                    DevMgr.GetInstance().DeleteDevice(d);
                }
            }
        }

        [Fact]
        public void SecondConnectionToTheSameAddressAndPortUsesTheOpenPort()
        {
            using (ModbusDevice device = Pac3200())
            {
                DevMgr mgr = DevMgr.GetInstance();
                // as 026's driver asks for it: the address parsed anew from the device's configuration each time
                Port first = mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, IPAddress.Parse("127.0.0.1"), (ushort)device.Port, 0, 0, "Port 1", true);
                DDI d;
                mgr.CreateDevice(DeviceTypes.i3200M, first, 1, "pac", Interlocked.Increment(ref s_DevID), out d, false);
                try
                {
                    Port second = mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, IPAddress.Parse("127.0.0.1"), (ushort)device.Port, 0, 0, "Port 1", true);
                    Assert.Same(first, second);
                }
                finally
                {
                    mgr.DeleteDevice(d);
                }
            }
        }

        [Fact]
        public void SettingWrittenThroughTheDriverReachesTheDevice()
        {
            using (ModbusDevice device = Pac3200())
            {
                DDI d = Connect(device);
                try
                {
                    Register ptPrimary = d.Regs[(int)DDI3200M.RegEnum.PTPri_PAC3200M];
                    d.Setd(ptPrimary, 20000);
                    Assert.True(WaitFor(() => ptPrimary.WriteStatus == WriteStatuses.Write_Success));
                    // PT primary is Modbus register 50006/50007 (addresses 50005/50006), high word first
                    Assert.Equal(0, device.HoldingRegisters[50005]);
                    Assert.Equal(20000, device.HoldingRegisters[50006]);
                }
                finally
                {
                    DevMgr.GetInstance().DeleteDevice(d);
                }
            }
        }

        [Fact]
        public void Slot1ModuleReportedByItsDiscreteInputOnlyIsDetected()
        {
            using (ModbusDevice device = Pac3200())
            {
                // "slot 1 module communicates" is discrete input 117 (address 116); the 0x68 status bytes stay 0
                device.DiscreteInputs[116] = true;
                DDI d = Connect(device);
                try
                {
                    Register slot1 = d.Regs[(int)DDI3200M.RegEnum.Bit0ModuleSlot1Comm_PAC3200M];
                    Register parmChange = d.Regs[(int)DDI3200M.RegEnum.Bit0Slot1ParmCh_PAC3200M];
                    bool communicates = false;
                    slot1.CallBack += (r, e) => communicates |= slot1.Value[0] == 1;
                    // the start-up's reads are in: the slot bit alone, then the 0x68 reads, whose status bytes clear it
                    Assert.True(WaitFor(() => d.Regs[(int)DDI3200M.RegEnum.VPhA_PAC3200M].ValueSet));
                    communicates = false;
                    // as 026's device state view asks for them: inputs 101 to 117 in one read, 117 in its third byte
                    // (asked again while a 0x68 read still cancels the request)
                    Assert.True(WaitFor(() =>
                    {
                        if (!slot1.GetRequest)
                        {
                            parmChange.GetRequest = true;
                            slot1.GetRequest = true;
                        }
                        return communicates;
                    }));
                }
                finally
                {
                    DevMgr.GetInstance().DeleteDevice(d);
                }
            }
        }

        [Fact]
        public void DeviceThatStopsAnsweringShowsCommunicationFailed()
        {
            using (ModbusDevice device = Pac3200())
            {
                DDI d = Connect(device);
                try
                {
                    Register comm = d.Regs[(int)DDI3200M.RegEnum.Comm];
                    Assert.True(WaitFor(() => comm.ValueSet && Text(d, (int)DDI3200M.RegEnum.Comm) == "1"));
                    // requests for unit 1 now go unanswered
                    device.UnitId = 99;
                    d.Regs[(int)DDI3200M.RegEnum.VPhA_PAC3200M].GetRequest = true;
                    Assert.True(WaitFor(() => d.Failed));
                    Assert.Equal("0", Text(d, (int)DDI3200M.RegEnum.Comm));
                }
                finally
                {
                    DevMgr.GetInstance().DeleteDevice(d);
                }
            }
        }

        [Fact]
        public void CustomModbusDeviceKeepsItsRegistersWhenItsTemplateIsMissing()
        {
            DDIModbus d = new DDIModbus(null, 1, "custom", Interlocked.Increment(ref s_DevID), false);
            d.ReadTemplate(Path.Combine(Path.GetTempPath(), "no template " + d.DevID + ".xml"));
            Assert.Equal(2, d.NumRegs);
            Assert.Equal("Communications Status", d.Regs[0].Info.Name);
        }

        [Fact]
        public void CustomModbusTemplateKeepsEachRegistersOwnEnumStrings()
        {
            string file = Path.Combine(Path.GetTempPath(), "custom template " + Interlocked.Increment(ref s_DevID) + ".xml");
            File.WriteAllText(file, "<TEMPLATE><TYPENAME>Custom</TYPENAME>"
                + "<REG><NAME>Breaker</NAME><MBREGNUM>40001</MBREGNUM><ENUMLIST>"
                + "<ENUM><STRING>Open</STRING><VALUE>0</VALUE></ENUM><ENUM><STRING>Closed</STRING><VALUE>1</VALUE></ENUM>"
                + "</ENUMLIST></REG>"
                + "<REG><NAME>Motor</NAME><MBREGNUM>40002</MBREGNUM><ENUMLIST>"
                + "<ENUM><STRING>Stopped</STRING><VALUE>0</VALUE></ENUM><ENUM><STRING>Running</STRING><VALUE>1</VALUE></ENUM>"
                + "<ENUM><STRING>Tripped</STRING><VALUE>2</VALUE></ENUM>"
                + "</ENUMLIST></REG></TEMPLATE>");
            try
            {
                DDIModbus d = new DDIModbus(null, 1, "custom", s_DevID, false);
                d.ReadTemplate(file);
                Assert.Equal(new[] { "Open", "Closed" }, d.Regs[0].Info.Strings);
                Assert.Equal(new[] { "Stopped", "Running", "Tripped" }, d.Regs[1].Info.Strings);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SammsValuesPassedOnAsNumbersKeepTenthsAndLargeCounts()
        {
            DDISAMMS d = new DDISAMMS(null, 1, "samms", Interlocked.Increment(ref s_DevID), false);
            // NEMA size 1: full load current in tenths, raw 49 is 5.1 A
            d.Regs[(int)DDISAMMS.RegEnum.NEMA1_SAMMS].Valuememcpy(new byte[] { 1 }, 1);
            Register flc = d.Regs[(int)DDISAMMS.RegEnum.FLCur1_SAMMS];
            flc.Valuememcpy(new byte[] { 49 }, 1);
            Assert.Equal(5.1, d.dValue(flc), 6);
            // 40000 motor starts, high byte first
            Register starts = d.Regs[(int)DDISAMMS.RegEnum.Starts_SAMMS];
            starts.Valuememcpy(new byte[] { 0x9C, 0x40 }, 2);
            string s;
            d.SprintfdValue(starts, d.dValue(starts), out s);
            Assert.Equal("40000", s);
        }

        [Fact]
        public void PowerMonitorFrequencyIsShownAndReadWithoutAHalfUnitAdded()
        {
            DevMgr mgr = DevMgr.GetInstance();
            int id = Interlocked.Increment(ref s_DevID);
            // a Square D power monitor on a SY/MAX connection that never answers: only its formatting runs
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Port port = mgr.GetConnection(PortTypes.PortTypeSYMAX, ConnectionTypes.Socket, IPAddress.Loopback, (ushort)((IPEndPoint)silent.LocalEndpoint).Port, 0, 0, "Power Monitor " + id, true);
            DDI d;
            mgr.CreateDevice(DeviceTypes.iSQDPM, port, 1, "pm", id, out d, false);
            try
            {
                Register frequency = d.Regs[(int)DDISQDPM.RegEnum.Freq_SQDPM];
                // 60.00 Hz as the meter sends it: 6000 hundredths, high byte first
                frequency.Valuememcpy(new byte[] { 0x17, 0x70 }, 2);
                Assert.Equal("60.00", Text(d, (int)DDISQDPM.RegEnum.Freq_SQDPM));
                Assert.Equal(60.0, frequency.dValue(), 3);
            }
            finally
            {
                mgr.DeleteDevice(d);
                silent.Stop();
            }
        }

        [Fact]
        public void Meter9250PulseOutputParameterShowsEachSourceByItsOwnValue()
        {
            DevMgr mgr = DevMgr.GetInstance();
            int id = Interlocked.Increment(ref s_DevID);
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Port port = mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, IPAddress.Loopback, (ushort)((IPEndPoint)silent.LocalEndpoint).Port, 0, 0, "9250 " + id, true);
            DDI d;
            mgr.CreateDevice(DeviceTypes.i9250, port, 1, "9250", id, out d, false);
            try
            {
                // Output Parm ID (337): raw 5 is kvarh export, raw 7 kVAh total
                d.Regs[337].Valuememcpy(new byte[] { 5, 0 }, 2);
                Assert.Equal("kvarh export", Text(d, 337));
                d.Regs[337].Valuememcpy(new byte[] { 7, 0 }, 2);
                Assert.Equal("kVAh total", Text(d, 337));
            }
            finally
            {
                mgr.DeleteDevice(d);
                silent.Stop();
            }
        }

        [Fact]
        public void SquareDCircuitMonitorOperatingModeShowsTheHighByteFlagsByTheirOwnBits()
        {
            DevMgr mgr = DevMgr.GetInstance();
            int id = Interlocked.Increment(ref s_DevID);
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Port port = mgr.GetConnection(PortTypes.PortTypeSYMAX, ConnectionTypes.Socket, IPAddress.Loopback, (ushort)((IPEndPoint)silent.LocalEndpoint).Port, 0, 0, "Circuit Monitor " + id, true);
            DDI d;
            mgr.CreateDevice(DeviceTypes.iSQDCM, port, 1, "cm", id, out d, false);
            try
            {
                // Operating Mode (393), high byte first: only "responses disabled" (bit 8) is set
                Register mode = d.Regs[393];
                mode.Valuememcpy(new byte[] { 0x01, 0x00 }, 2);
                string s;
                d.SprintfdValue(mode, d.dValue(mode), out s);
                Assert.Equal("abs, fund, CM1, ThDmd, In 1, stat, CEA off, resp dis, fcomm en, fpset en, file en", s);
            }
            finally
            {
                mgr.DeleteDevice(d);
                silent.Stop();
            }
        }

        [Fact]
        public void ThreeCpRegistersAreEachReachedByTheirOwnDdeName()
        {
            DDI3CP.InitStaticRegInfo();
            string[] shared = Enumerable.Range(0, (int)DDI3CP.RegEnum.NumRegs).Select(r => DDI3CP.RegInfos[r]).Where(i => i != null && i.DDEName != null)
                .GroupBy(i => i.DDEName).Where(g => g.Count() > 1).Select(g => g.Key).ToArray();
            Assert.Empty(shared);
        }

        // a point that holds its last value: after a good raster median, NaN medians in a row all keep that value,
        // marked as held, as the point's current values do
        [Fact]
        public void RasterMedianHoldsTheLastGoodValueOverNaNsInARow()
        {
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "SEA", "", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
            MeasuringDevice meter = new MeasuringDevice("PAC", "", factory.DeviceDriverFactory.DeviceDrivers.Keys.First(di => di.DeviceType == DeviceEntityTypeEnum.MeasuringDevice));
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, meter, null));
            MeasuringPoint point = new MeasuringPoint("V1", "", AcquisitionPriorityEnum.low, SubstituteValueTypeEnum.LastValidValue, -1.0);
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, point, null));
            point.Device = meter;
            point.ID = Interlocked.Increment(ref s_DevID); // message providers are kept by ID for the process
            SEAMeasuringPointRuntime runtime = new SEAMeasuringPointRuntime(new SEAMeasuringPoint(point, new SEAMeasuringPointParams { RegIndex = (uint)DDI3200M.RegEnum.VPhA_PAC3200M }), null);
            try
            {
                Func<double, Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MedianMeasurement> raster = v =>
                {
                    runtime.OnNewMeasurements(new Siemens.Automation.PMC.Base.Datatypes.RuntimeData.Measurement[] {
                        new Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MedianMeasurement(runtime.ID, DateTime.UtcNow, QualityEnum.Valid, v, v, v, MeasurementTypeEnum.MedianRaster) });
                    return runtime.GetCurrentMedianMeasurement(MeasurementTypeEnum.MedianRaster);
                };
                Assert.Equal(230.5, raster(230.5).Value);
                for (int i = 0; i < 3; i++)
                {
                    var held = raster(double.NaN);
                    Assert.Equal(new object[] { QualityEnum.LastValidValue, 230.5 }, new object[] { held.Quality, held.Value });
                }
            }
            finally
            {
                runtime.Dispose();
                factory.CloseProject(project);
            }
        }

        [Fact]
        public void RemovingTheLastCurrentMeasurementSubscriberUnhooksTheRegisterCallback()
        {
            // a point on a PAC3200's voltage register as the SEA driver builds it: its device in a project, with the DDI's ID
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "SEA", "", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
            MeasuringDevice meter = new MeasuringDevice("PAC", "", factory.DeviceDriverFactory.DeviceDrivers.Keys.First(di => di.DeviceType == DeviceEntityTypeEnum.MeasuringDevice));
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, meter, null));
            MeasuringPoint point = new MeasuringPoint("V1", "");
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, point, null));
            point.Device = meter;
            int reg = (int)DDI3200M.RegEnum.VPhA_PAC3200M;
            using (ModbusDevice device = Pac3200())
            {
                DevMgr mgr = DevMgr.GetInstance();
                DDI d;
                mgr.CreateDevice(DeviceTypes.i3200M, mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, IPAddress.Loopback, (ushort)device.Port, 0, 0, "PAC3200 " + device.Port, true), 1, "pac", meter.ID, out d, false);
                try
                {
                    SEAMeasuringPointRuntime runtime = new SEAMeasuringPointRuntime(new SEAMeasuringPoint(point, new SEAMeasuringPointParams { RegIndex = (uint)reg }), null);
                    FieldInfo callBacks = typeof(Register).GetField("callBacks", BindingFlags.NonPublic | BindingFlags.Instance);
                    Func<Delegate[]> hooked = () => ((Delegate)callBacks.GetValue(d.Regs[reg]))?.GetInvocationList() ?? new Delegate[0];
                    EventHandler<MeasurementChangedEventArgs> first = (s, e) => { }, second = (s, e) => { };
                    runtime.MeasurementChanged += first;
                    runtime.MeasurementChanged += second;
                    SEAMeasuringPointDDIDelegate dc = runtime.dc;
                    // a subscriber left keeps the register callback; the last one leaving unhooks it
                    runtime.MeasurementChanged -= first;
                    Assert.Contains(hooked(), c => c.Target == dc);
                    runtime.MeasurementChanged -= second;
                    Assert.Null(runtime.dc);
                    Assert.DoesNotContain(hooked(), c => c.Target == dc);
                }
                finally
                {
                    mgr.DeleteDevice(d);
                    factory.CloseProject(project);
                }
            }
        }
    }
}
