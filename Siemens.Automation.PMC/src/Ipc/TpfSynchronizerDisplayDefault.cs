/*
 * Accepts every change without asking: new devices are added, disconnected ones are marked for
 * disconnecting rather than removal, and IsCancel stays false.
 */
namespace Siemens.Automation.PMC.Ipc
{
    public class TpfSynchronizerDisplayDefault : ITpfSynchronizerDisplay
    {
        TpfSynchronizerResult ITpfSynchronizerDisplay.Show(TpfSynchronizer sync)
        {
            var result = new TpfSynchronizerResult();
            result.AddDevicesToAdd(sync.NewDevices);
            result.AddDevicesToDisconnect(sync.DisconnectedDevices);
            return result;
        }
    }
}
