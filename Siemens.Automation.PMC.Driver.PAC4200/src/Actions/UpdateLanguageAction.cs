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
    /// This action loads a language pack into the device: blocks of 35 registers, the block number,
    /// the number of blocks, the data length and up to 64 bytes of the file.
    /// </summary>
    internal class UpdateLanguageAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int storageAddress = 61802;

        public UpdateLanguageAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UpdateLanguageAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            DeviceActionParameter dap = null;
            Parameters.TryGetValue("NewFilePath", out dap);
            if (dap == null || dap.Value == null)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strWrongLanguageUpdateFilePath;
                return false;
            }
            if (!File.Exists(dap.Value.ToString()))
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strLanguagePackNotFound;
                return false;
            }

            var langBin = File.ReadAllBytes(dap.Value.ToString());
            var numberOfBlocks = (ushort)((langBin.Length + 63) / 64);

            for (ushort block = 0; block < numberOfBlocks; block++)
            {
                var dataBlock = new ushort[35];
                int offset = block * 64;
                int length = Math.Min(64, langBin.Length - offset);
                dataBlock[0] = block;
                dataBlock[1] = numberOfBlocks;
                dataBlock[2] = (ushort)length;
                for (int i = 0; i < length; i += 2)
                {
                    dataBlock[3 + i / 2] = (ushort)(langBin[offset + i] * 256 + (i + 1 < length ? langBin[offset + i + 1] : 0));
                }
                // the register address is kept 1-based, the write goes to address minus 1
                if (!SendToDevice(Convert.ToUInt16(storageAddress - 1), dataBlock))
                {
                    Parameters["FeedbackInfoFail"].Value = Resources.strLanguagePackUpdatedFailed;
                    return false;
                }
            }
            return true;
        }
    }
}
