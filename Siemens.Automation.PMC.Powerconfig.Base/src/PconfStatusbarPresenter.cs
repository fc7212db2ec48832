/*
 * Drives the main status bar held by the controller's command controller. It shows text that a
 * one-shot timer clears after ten seconds, a connection icon with text and tooltip, and a looping
 * progress animation. Each method that writes to the status bar checks InvokeRequired and, if
 * needed, re-posts itself with BeginInvoke, so callers and the timer may run on any thread. The
 * constructor needs WorkbenchSingleton.PconfController to be a PconfController whose status bar
 * has at least four panels, in the enum's order. The connection flag persists between calls and
 * decides which icon Disconnected shows.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using Janus.Windows.UI.StatusBar;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Presenter for the statusbar.
	/// </summary>
	internal class PconfStatusbarPresenter : IPresenter
	{
		#region Definitions
		
		// progress bar indexes
		enum StatusBarPanels
		{
			/// <summary>
			/// Each value is used directly as a panel position, so reordering the members changes
			/// which panel gets written.
			/// </summary>
			Text              = 0,
			Licences          = 1,
			CommunicationState= 2,
			ProgressBar       = 3
		}

		#endregion

		#region App variables

		PconfController pconfController;
		System.Windows.Forms.Timer progressBar;
		System.Timers.Timer textTimer;
        /// <summary>
        /// Set true by Connected and false by NeverConnected; Disconnected only reads it, to choose
        /// between yellow and red.
        /// </summary>
        private bool hasBeenConnectedAlready;
		#endregion

		#region Constructors

		public PconfStatusbarPresenter()
		{
			// The "as" cast gives null for any other controller type, and the next statements need
			// a non-null controller.
			this.pconfController = WorkbenchSingleton.PconfController as PconfController;

			// make licences invisible
			int licencesIndex = GetStatusBarPanelIndex(StatusBarPanels.Licences);
			pconfController.CommandController.StatusBar.Panels[licencesIndex].Visible = false;
            // Starts in the NeverConnected state, which also clears the connection flag; this call
            // does not touch the timers, so it may run before they exist.
            this.DisplayCommunicationStateIcon(CommunicationState.NeverConnected, String.Empty);

			// Both timers must exist before any text or progress call, because those methods use
			// the fields without a null check.
			InitializeProgressBar();
			InitializeTextTimer();
		}
		#endregion

		#region Public methods

		public void DisplayLocalizedStatusBarText(string text)
		{
			if (pconfController.CommandController.StatusBar.InvokeRequired)
			{
				DisplayTextViewDelegate d = new DisplayTextViewDelegate(DisplayLocalizedStatusBarText);
				// BeginInvoke returns at once, so the text appears later, when the UI thread runs
				// the posted call.
				pconfController.CommandController.StatusBar.BeginInvoke(d, new object[] { text });
				return;
			}

			// old timer running?
			if ( textTimer.Enabled )
				textTimer.Stop();
			int currentPanelIndex = GetStatusBarPanelIndex(StatusBarPanels.Text);
			pconfController.CommandController.StatusBar.Panels[currentPanelIndex].Text = text;

			// Stopping and then starting restarts the full interval, so each new text gets ten
			// seconds: text at 0 s and again at 7 s is cleared at 17 s, not at 10 s.
			textTimer.Start();			
		}

		public delegate void ResetTextViewDelegate();

		private void ResetStatusBarText()
		{
			if (pconfController.CommandController.StatusBar.InvokeRequired)
			{
				ResetTextViewDelegate d = new ResetTextViewDelegate(ResetStatusBarText);
				pconfController.CommandController.StatusBar.BeginInvoke(d, new object[0] { });
				return;
			}
			int currentPanelIndex = GetStatusBarPanelIndex(StatusBarPanels.Text);
			pconfController.CommandController.StatusBar.Panels[currentPanelIndex].Text = string.Empty;
		}
		
		public void DisplayCommunicationStateIcon(CommunicationState state, string connectedDeviceName)
		{
			if (pconfController.CommandController.StatusBar.InvokeRequired)
			{
				DisplayIconViewDelegate d = new DisplayIconViewDelegate(DisplayCommunicationStateIcon);
				pconfController.CommandController.StatusBar.BeginInvoke(d, new object[] { state, connectedDeviceName });
				return;
			}
            Bitmap image = null;
			string text = String.Empty;

			// A state not handled below leaves image null and text empty, which clears the icon
			// panel.
			switch(state)
			{
				case CommunicationState.Connected :
					image = Resources._070806_STECKER_green;
					text  = connectedDeviceName;

                    hasBeenConnectedAlready = true;
					break;
				case CommunicationState.Disconnected :
                    // A disconnect with no Connected since the last NeverConnected is shown like
                    // never connected, in red.
                    if (hasBeenConnectedAlready)
                    {
                        image = Resources._070806_STECKER_yellow;
                        text = Resources.PconfCommunicationStateDisconnected;
                    }
                    else
                    {
                        image = Resources._070806_STECKER_red;
                        text = Resources.PconfCommunicationStateNeverConnected;
                    }
					break;
				case CommunicationState.NeverConnected :
					image = Resources._070806_STECKER_red;
					text  = Resources.PconfCommunicationStateNeverConnected;
                    
                    hasBeenConnectedAlready = false;
					break;
			}

			int connectIconPanelIndex = GetStatusBarPanelIndex(StatusBarPanels.CommunicationState);
			pconfController.CommandController.StatusBar.Panels[connectIconPanelIndex].Image = image;
			pconfController.CommandController.StatusBar.Panels[connectIconPanelIndex].Text  = text;
			pconfController.CommandController.StatusBar.Panels[connectIconPanelIndex].ToolTipText = text;
		}

        public void StartProgressBar()
        {
            // The Windows Forms timer raises Tick on the UI thread every 100 ms, and each tick
            // moves the bar 5 units.
            this.progressBar.Start();
        }

        public void StopProgressBar()
        {
            this.progressBar.Stop();
            // Resets to the minimum so the next start begins from an empty bar.
            this.ResetProgressBar();
        }
		#endregion

		#region Progress bar

		private void InitializeProgressBar()
		{
			progressBar = new System.Windows.Forms.Timer();
			progressBar.Tick += new EventHandler(progressBar_Tick);
			progressBar.Interval = 100;
		}

		#endregion

		#region Text Label Timer
		/// <summary>
		/// initializes the timer which calls resetTextView when it elapsg
		/// </summary>
		/// <remarks>
		/// this approach avoids exceptions risen by Thread.Sleep(0 and the user still has the 
		/// chance to read the status bar
		/// </remarks>
		private void InitializeTextTimer()
		{
			textTimer = new System.Timers.Timer();
			// AutoReset false makes Elapsed fire once per Start, so the text is cleared once
			// rather than every ten seconds.
			textTimer.AutoReset = false;
			textTimer.Interval = 10000;//10 secs
			textTimer.Elapsed += new ElapsedEventHandler(textTimer_Elapsed);
		}

		#endregion

		#region Delegates

        public delegate void DisplayIconViewDelegate(CommunicationState state, string device);
        public delegate void DisplayTextViewDelegate(string text);
		#endregion

		#region Private methods
        private void ResetProgressBar()
        {
            if (pconfController.CommandController.StatusBar.InvokeRequired)
			{
				ProgressBarTimerDelegate d = new ProgressBarTimerDelegate(this.ResetProgressBar);
				pconfController.CommandController.StatusBar.BeginInvoke(d, new object[0] { });
				return;
			}
            int progressBarPanelIndex = GetStatusBarPanelIndex(StatusBarPanels.ProgressBar);
            // Sets the value to the panel's own minimum rather than to zero, so any configured
            // range works.
            pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarValue = 
                pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarMinValue;
        }

		public delegate void ProgressBarTimerDelegate();
		public void IncrementProgressBarValue()
		{
			if (pconfController.CommandController.StatusBar.InvokeRequired)
			{
				ProgressBarTimerDelegate d = new ProgressBarTimerDelegate(IncrementProgressBarValue);
				pconfController.CommandController.StatusBar.BeginInvoke(d);
				return;
			}
			int progressBarPanelIndex = GetStatusBarPanelIndex(StatusBarPanels.ProgressBar);

			// Wraps around to loop the animation: with min 0 and max 100 the value runs 0, 5, …,
			// 100 and then back to 0, a cycle of 21 ticks, about 2.1 s.
			if (pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarValue >= 
                pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarMaxValue)
			{
				pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarValue = 
                    pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarMinValue;
			}
			else
			{
				pconfController.CommandController.StatusBar.Panels[progressBarPanelIndex].ProgressBarValue += 5;
			}
		}

		
		/// <summary>
		/// Each case returns the member's integer value, the same as a plain cast; a value outside
		/// the enum gives index 0.
		/// </summary>
		private int GetStatusBarPanelIndex(StatusBarPanels panel)
		{
			int index = 0;
			switch (panel)
			{
				case StatusBarPanels.Text :
					index = (int)StatusBarPanels.Text;
					break;

				case StatusBarPanels.Licences :
					index = (int)StatusBarPanels.Licences;
					break;
			
				case StatusBarPanels.CommunicationState :
					index = (int)StatusBarPanels.CommunicationState;
					break;

				case StatusBarPanels.ProgressBar :
					index = (int)StatusBarPanels.ProgressBar;
					break;
			}

			return index;
		}

		#endregion

		#region Event methods

		private void progressBar_Tick(object sender, EventArgs e)
		{
			IncrementProgressBarValue();
		}

		/// <summary>
		/// gets called when the timer elapses
		/// </summary>
		/// <remarks>
		/// this event is necessary as the IPCone SW may generate events too fast to be displayed in the
		/// eventmessagearea.
		/// As the IPCone events are agnostic to scripting we can't use Thread.Sleep(nnn) in the message writer
		/// </remarks>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// System.Timers.Timer raises Elapsed on a thread-pool thread here, so
			// ResetStatusBarText reaches the UI through its InvokeRequired check.
			ResetStatusBarText();
		}

		#endregion
	}
}
