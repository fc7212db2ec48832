using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Shown while one or more devices signal themselves (blink). The devices are started when the
    /// box opens; Start starts them again, Stop (when a stop is given) and closing the box stop
    /// them.
    /// </summary>
    public class SetBlinkingBox : XtraForm
    {
        private readonly Func<CancellationToken, bool> m_Start;
        private readonly Func<bool> m_Stop;
        private readonly Label m_StateLabel;
        private readonly SimpleButton m_StartButton;
        private CancellationTokenSource m_Cancellation;
        private bool m_IsBlinking;

        private SetBlinkingBox(string title, Func<CancellationToken, bool> start, Func<bool> stop)
        {
            m_Start = start;
            m_Stop = stop;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);

            m_StateLabel = new Label { Location = new Point(12, 12), Size = new Size(336, 48) };
            m_StartButton = new SimpleButton { Text = "Start", Location = new Point(111, 68), Size = new Size(75, 23) };
            var stopButton = new SimpleButton { Text = "Stop", Location = new Point(192, 68), Size = new Size(75, 23), Visible = stop != null };
            var closeButton = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(273, 68), Size = new Size(75, 23) };
            m_StartButton.Click += (sender, e) => StartBlinking();
            stopButton.Click += (sender, e) => StopBlinking();
            Controls.Add(m_StateLabel);
            Controls.Add(m_StartButton);
            Controls.Add(stopButton);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            Shown += (sender, e) => StartBlinking();
            FormClosing += (sender, e) => StopBlinking();
        }

        private void StartBlinking()
        {
            m_StartButton.Enabled = false;
            m_StateLabel.Text = "...";
            m_Cancellation = new CancellationTokenSource();
            CancellationToken token = m_Cancellation.Token;
            Task.Factory.StartNew(() => m_Start(token)).ContinueWith(task =>
            {
                m_IsBlinking = !task.IsFaulted && task.Result;
                m_StateLabel.Text = m_IsBlinking ? "The device signals itself." : "The device could not be made to signal itself.";
                m_StartButton.Enabled = true;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void StopBlinking()
        {
            m_Cancellation?.Cancel();
            if (m_IsBlinking && m_Stop != null)
            {
                m_Stop();
            }
            m_IsBlinking = false;
        }

        private static void ShowBox(string title, Func<CancellationToken, bool> start, Func<bool> stop)
        {
            using (var box = new SetBlinkingBox(title, start, stop))
            {
                box.ShowDialog();
            }
        }

        public static void Show(IProjectItemHandle handle, Func<bool> start, Func<bool> stop)
        {
            ShowBox(handle.Name, token => start(), stop);
        }

        /// <summary>
        /// For a device that is not in the project (e.g. a breaker behind a gateway).
        /// </summary>
        public static void Show(string deviceName, TypeId typeId, Func<bool> start, Func<bool> stop)
        {
            ShowBox(string.IsNullOrEmpty(deviceName) ? typeId.GetDefaultText() : deviceName, token => start(), stop);
        }

        /// <summary>
        /// For a mass operation: the start goes through all devices and stops when the box is
        /// closed.
        /// </summary>
        public static void Show(Func<CancellationToken, bool> start, Func<bool> stop, int deviceCount)
        {
            ShowBox(deviceCount.ToString(), start, stop);
        }
    }
}
