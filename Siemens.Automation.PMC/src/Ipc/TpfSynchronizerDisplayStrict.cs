/*
 * Builds a result that adds every new device and removes both disconnected and unknown devices.
 * IsCancel is set when ResolveDevices reports failure.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Ipc
{
    public class TpfSynchronizerDisplayStrict : ITpfSynchronizerDisplay
    {
        TpfSynchronizerResult ITpfSynchronizerDisplay.Show(TpfSynchronizer sync)
        {
            bool resolved = ResolveDevices(sync);
            var result = new TpfSynchronizerResult() { IsCancel = !resolved };
            result.AddDevicesToAdd(sync.NewDevices);
            result.AddDevicesToRemove(sync.DisconnectedDevices);
            result.AddDevicesToRemove(sync.UnknownDevices);
            return result;
        }

        protected virtual bool ResolveDevices(TpfSynchronizer sync)
        {
            // The base check throws for any new device with ident number "0x80C0" or flagged
            // IsBds, so Show never returns in that case; subclasses override this to resolve such
            // devices instead.
            if (sync.NewDevices.Any(x => x.IdentNumber == "0x80C0" || x.IsBds))
            {
                throw new Exception("Device cannot be resolved");
            }
            return true;
        }
    }
}
