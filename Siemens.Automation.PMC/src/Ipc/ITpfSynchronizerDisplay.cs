/*
 * Presents a TpfSynchronizer and returns a TpfSynchronizerResult for it.
 */
namespace Siemens.Automation.PMC.Ipc
{
    public interface ITpfSynchronizerDisplay
    {
        TpfSynchronizerResult Show(TpfSynchronizer sync);
    }
}
