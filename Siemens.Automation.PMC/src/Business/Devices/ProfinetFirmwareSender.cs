/*
 * Sends a firmware image to a device over Modbus TCP in numbered blocks, then restarts the device
 * and waits until it accepts TCP connections again. ProcessAction opens the transport, master and
 * request processor from the device's Ethernet interface, runs Execute either directly or through
 * RunActionProgressBar, and then disposes the master. FirmwareFile must be set before
 * ProcessAction, because Execute reads its Data. Progress climbs to 95% across the blocks, is set
 * to 97% while rebooting, and reaches 100% when done.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Wrapper for PAC device actions like FW update
    /// </summary>
    public abstract class ProfinetFirmwareSender : PacDeviceAction
    {
        #region ProfinetFirmwareSender public fields
        private ModuleFirmwareFile mModuleFirmwareFile;
        public ModuleFirmwareFile FirmwareFile
        {
            set { mModuleFirmwareFile = value; }
        }

        #endregion
        #region ProfinetFirmwareSender Constructors
        public ProfinetFirmwareSender(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region DeviceAction Class overridden properties
        public override bool IsStoppable
        {
            get { return false; }
        }
        #endregion

        #region FirmwareSender  provide ProcessAction and execute Method
        public override void ProcessAction()
        {
            this.EthernetInterface = Device.GetEthernetInterface();
            // start communication
            Transport = CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(),
                                                 EthernetInterface.Port,
                                                 KernelSettings.Default.TimeoutForModbusTcp);
            Master = CreateTcpMaster(255, Transport);
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);

            // On this path Execute runs directly, and a manual 0–100 progress bar is created only
            // if none exists yet, since Execute writes to ProgressBarDialog.
            if (DisableProgressBar)
            {
                if (ProgressBarDialog == null)
                    ProgressBarDialog = new PercentageProgressBar(Text, ProgressBarUpdateMode.Manual, 0, 100, this);
                Execute();
            }
            else
            {
                RunActionProgressBar();
            }

            Master.Dispose();
            Master = null;
        }

        public override void Execute()
        {
            byte[] firmwareData       = mModuleFirmwareFile.Data;
            ProgressBarDialog.ShowControlBox(false);
            ushort numberOfDataBlocks = GetNumberOfFwBlDataBlocks(firmwareData.Length);
            ushort actBlock           = 0;
            int actByteToRead         = 0;
            // Each loop pass replaces this array with the block returned by CreateFwBlDataBlock.
            ushort[] actBlockToSend   = new ushort[122];

            // One pass per block, and the block count comes from the image length.
            for (; actBlock < numberOfDataBlocks; actBlock++)
            {
                Array.Clear(actBlockToSend, 0, actBlockToSend.Length);
                actBlockToSend = CreateFwBlDataBlock(numberOfDataBlocks, actBlock, actByteToRead, firmwareData);
                if ((logger.IsInfoEnabled))
                {
                    StringBuilder SBSource = new StringBuilder("Device Firmware Update: writing block #");
                    SBSource.Append(actBlock + 1);
                    SBSource.Append(" of ");
                    SBSource.Append(numberOfDataBlocks);
                    SBSource.Append(" blocks.");
                    logger.Info(SBSource.ToString());
                }
                // Each block is written to address 0xEF12. A failed send ends Execute at once,
                // with no restart and no final progress update.
                if (!SendToDevice(new Address(0xEF12), new ActionCommand(actBlockToSend)))
                    return;

                // The 95d keeps the division in floating point. For example, with 10 blocks, block
                // index 4 reports 95*4/10 = 38%, and the last block reports 85.5%.
                double currentProgress = (95d * actBlock / numberOfDataBlocks);
                ProgressBarDialog.SetCurrentProgress(currentProgress, Resource.ActUpdDev_TransferFw);
                if ((logger.IsInfoEnabled))
                {
                    StringBuilder SBSource = new StringBuilder("Device Firmware Update: Current block #");
                    SBSource.Append(actBlock + 1);
                    SBSource.Append(Status);
                    logger.Info(SBSource.ToString());
                }
                // The read offset moves 239 bytes per block, so block k starts at byte 239*k, for
                // example byte 478 for block 2.
                actByteToRead += 239;
            }
            // These two steps run only after every block was sent successfully.
            ProgressBarDialog.SetCurrentProgress(97d, Resource.ActUpdDev_RebootDev);
            RestartModule();
            ProgressBarDialog.SetCurrentProgress(100d, Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Restarts the module by sending the disable command. 
        /// Then wait until the module has booted and is reachable again.
        /// </summary>
        private void RestartModule()
        {
            //
            // Restart device
            //
            Master.Transport.BeginRequest(new ReadInputRegistersRequest(0xFF, 4000, 0xFDF1, 2, 4), null);
            // BeginRequest is given a null callback, so no reply is waited for. Instead there is a
            // fixed 5-second pause to let the device go down before polling starts.
            Thread.Sleep(5000);

            EthernetInterface eth       = Device.GetEthernetInterface();
            IPEndPoint     ipEndpoint   = new IPEndPoint(eth.HostAddress.GetIpAddress(), (int)eth.Port);
            bool rebooted = false;
            // Allows up to 10 failed connection attempts 1 second apart. If none succeeds, the
            // method returns without reporting an error.
            int timeout = 10;

            using (Socket socket = new Socket(ipEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                while (!rebooted && timeout > 0)
                {
                    try
                    {
                        // A successful connect counts as proof that the device has booted, so the
                        // connection is dropped at once and polling stops.
                        socket.Connect(ipEndpoint);
                        if (socket.Connected)
                        {
                            socket.Disconnect(false);
                            rebooted = true;
                        }
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                        timeout--;
                    }
                }
            }
        }

        #endregion
    }
}
