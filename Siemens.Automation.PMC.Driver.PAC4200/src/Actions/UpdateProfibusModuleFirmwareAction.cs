using System;
using System.IO;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action updates the firmware of the PROFIBUS module in slot 1: after the start command the
    /// file goes in 16384 byte blocks, the last block first, each in 69 frames of 239 bytes (the last
    /// frame of a block 132), a frame being its number, the number of frames, its length and its data.
    /// </summary>
    internal class UpdateProfibusModuleFirmwareAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int frameAddress = 61502;
        private const int commandAddress = 65307;
        private const ushort startCommandSlot1 = 41;

        public UpdateProfibusModuleFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UpdateProfibusModuleFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            DeviceActionParameter dap = null;
            Parameters.TryGetValue("NewFilePath", out dap);
            if (dap == null || dap.Value == null)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strWrongFirmwareUpdateFilePath;
                return false;
            }
            if (!File.Exists(dap.Value.ToString()))
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strFirmwareFileNotFound;
                return false;
            }

            var firmBin = File.ReadAllBytes(dap.Value.ToString());
            int frameCount = 69 * (firmBin.Length / 16384);

            // the register addresses are kept 1-based, the write goes to address minus 1
            if (!SendToDevice(Convert.ToUInt16(commandAddress - 1), startCommandSlot1)) return false;

            for (int frame = 0; frame < frameCount; frame++)
            {
                int blockOffset = (frame % 69) * 239;
                int dataOffset = firmBin.Length - (frame / 69 + 1) * 16384 + blockOffset;
                byte dataLength = (byte)((16384 - blockOffset > 239) ? 239 : 132);
                var data = new byte[244];
                data[1] = (byte)(frame / 256);
                data[0] = (byte)(frame % 256);
                data[3] = (byte)(frameCount / 256);
                data[2] = (byte)(frameCount % 256);
                data[4] = dataLength;
                Array.Copy(firmBin, dataOffset, data, 5, dataLength);

                var registers = new ushort[122];
                for (int i = 0; i < registers.Length; i++)
                {
                    registers[i] = (ushort)(data[2 * i] * 256 + data[2 * i + 1]);
                }
                if (!SendToDevice(Convert.ToUInt16(frameAddress - 1), registers)) return false;
            }
            return true;
        }
    }
}
