using System.Threading;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Lets the calling thread wait; the firmware and module updates wait through its one instance.
    /// </summary>
    public class Sleep
    {
        private static readonly Sleep s_Instance = new Sleep();

        public static Sleep Instance
        {
            get { return s_Instance; }
        }

        public void Wait(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
