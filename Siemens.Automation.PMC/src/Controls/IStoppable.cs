/*
 * Stop and resume control, with IsStoppable and IsStopped state flags.
 */
namespace Siemens.Automation.PMC.Controls
{

    public interface IStoppable
    {
        bool IsStoppable { get; }

        bool IsStopped { get; }

        void Stop();

        void Resume();
    }
}
