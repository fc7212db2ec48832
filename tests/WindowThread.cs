using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace PowerConfig.Tests
{
    /// <summary>
    /// A window thread for the whole test run, as the program has its main window's: Mono's
    /// WindowsFormsSynchronizationContext posts to the thread that made the first one, so that thread is one that keeps
    /// handling messages. A progress dialog's worker then reports its end there, and the dialog, shown on a test's
    /// thread, is closed through its own Invoke.
    /// </summary>
    internal static class WindowThread
    {
        private static Control s_Control;

        [ModuleInitializer]
        internal static void Start()
        {
            // no X input method: Mono's windows on several test threads share one X connection, and the input method's
            // event filtering from two threads at once brought the test host down
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            // the main window tests' domains stay loaded, and in each 009's logger and its buffers hold a pool thread
            // until a dump: with the pool at its minimum every other work item (a Modbus answer's, a timer's) waited
            // for the pool to grow
            ThreadPool.SetMinThreads(200, 200);
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                s_Control = new Control();
                s_Control.CreateControl();
                ready.Set();
                // windows made on a test's own thread share the X connection: Mono's invalid-area list of a window may be
                // changed by that thread while this one reads it, which throws out of the loop (a changed list, or an area
                // gone); the loop goes on
                // and so it does after a quit: Mono answers an exception in a window's message handling, on any thread, with
                // Application.Exit, whose quit goes to the thread of the first window, this one
                while (true)
                {
                    try { Application.Run(); }
                    catch (Exception e) when (e is InvalidOperationException || e is NullReferenceException) { }
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
        }

        /// <summary>Runs a test's body on the window thread, where the windows of a singleton an earlier test made live.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            s_Control.Invoke(new Action(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
