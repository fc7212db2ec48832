using System;
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Carries a status message of the device to the StatusCallback.
    /// </summary>
    public class PAC3200SStatus_EventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries the tariff counters read from the device to the TariffCallback.
    /// </summary>
    public class PAC3200STariff_EventArgs : EventArgs
    {
        public readonly DDI3200S Device;

        public double WhImp1, WhImp2, WhExp1, WhExp2, VARhImp1, VARhImp2, VARhExp1, VARhExp2, VAhEng1, VAhEng2;

        public PAC3200STariff_EventArgs(DDI3200S device)
        {
            Device = device;
        }
    }

    /// <summary>
    /// Carries the configuration uploaded from the device to the UploadCallback.
    /// </summary>
    public class PAC3200SConfigModel_EventArgs : EventArgs
    {
        public readonly PAC3200Config Config;

        public PAC3200SConfigModel_EventArgs(PAC3200Config config)
        {
            Config = config;
        }
    }
}
