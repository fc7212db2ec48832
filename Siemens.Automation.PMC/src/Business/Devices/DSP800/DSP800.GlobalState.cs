/*
 * Gives the parameter-set names of the device's global state channel and its update mode element.
 */
namespace Siemens.Automation.PMC.Business.Devices.DSP800
{
    using System.Diagnostics.CodeAnalysis;

    internal class DSPGlobalSate : IGlobalState
    {
        string IGlobalState.GetGlobalStateName()
        {
            return "DSP_STATE";
        }

        string IGlobalState.GetUpdateModeName()
        {
            return "DSP_STATE_UPDATE_MODE";
        }

        string IGlobalState.GetBootloaderModeName()
        {
            return "";
        }

        string IGlobalState.GetIsReadyName()
        {
            return "";
        }
    }
}
