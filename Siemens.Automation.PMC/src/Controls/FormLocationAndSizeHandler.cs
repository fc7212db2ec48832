/*
 * Keeps a form's position, size and maximized state in step as the user moves and resizes it, so a
 * caller can read the last normal-state bounds. The constructor applies the starting values to the
 * form and subscribes to its LocationChanged, Resize and FormClosing events, and Closing removes
 * all three handlers. Location and Size are updated only while the form is in Normal state, so
 * maximizing or minimizing it does not overwrite the restore bounds. Two static helpers check
 * whether a saved location is usable and center a child form over a main form within the working
 * area of that form's screen.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls {

  public class FormLocationAndSizeHandler {
    #region Properties

    /// <summary>
    /// Each constructor call sets this to the calling thread's ID, so IsMainThread compares against
    /// the thread that created the most recent handler.
    /// </summary>
    private static int s_MainThreadId;
    public static bool IsMainThread { get { return Thread.CurrentThread.ManagedThreadId == s_MainThreadId; } }

    private readonly Form m_FormToHandle;

    public Point Location {
      get;
      private set;
    }

    public Size Size {
      get;
      private set;
    }

    public bool IsMaximized {
      get;
      private set;
    }

    #endregion Properties

    public FormLocationAndSizeHandler(Form formToHandle, Point startLocation, Size startSize, bool isMaximized) {
      s_MainThreadId = Thread.CurrentThread.ManagedThreadId;

      m_FormToHandle = formToHandle;

      Location = startLocation;
      Size = startSize;
      IsMaximized = isMaximized;

      // Manual start position makes the form use the Location assigned below instead of a position
      // chosen by the system.
      formToHandle.StartPosition = FormStartPosition.Manual;
      formToHandle.Location = Location;
      formToHandle.Size = Size;
      formToHandle.WindowState = IsMaximized ? FormWindowState.Maximized : FormWindowState.Normal;


      formToHandle.LocationChanged += LocationChanged;
      formToHandle.Resize += Resize;
      formToHandle.FormClosing += Closing;
    }

    public static bool IsLocationCorrect(Point location, Form formToCheck) {
      // A maximized form is accepted whatever the point. Otherwise X and Y must be non-negative
      // and X must not exceed the working-area width, e.g. X = 2000 fails on an area 1920 wide. Y
      // is not checked against the height.
      return formToCheck.WindowState == FormWindowState.Maximized || (location.X >= 0 && location.Y >= 0 && location.X <= Screen.GetWorkingArea(formToCheck).Width);
    }

    public static void CenterToMainForm(Form mainForm, Form childForm) {
      if (mainForm == null)
        return;

      Rectangle mainFormWorkingArea = Screen.FromControl(mainForm).WorkingArea;
      Rectangle mainFormBounds = mainForm.DesktopBounds;

      // Centers the child over the main form: bounds from 100 to 900 and a child width of 400 give
      // X = (100 + 900 - 400) / 2 = 300. X is then clamped so the child stays inside the working
      // area of the main form's screen.
      Point location = new Point { X = (mainFormBounds.Left + mainFormBounds.Right - childForm.Size.Width) / 2 };
      if (location.X < mainFormWorkingArea.X)
        location.X = mainFormWorkingArea.X;
      else if (location.X + childForm.Size.Width > mainFormWorkingArea.X + mainFormWorkingArea.Width)
        location.X = (mainFormWorkingArea.X + mainFormWorkingArea.Width) - childForm.Size.Width;

      // Vertical centering works the same way, and the result is clamped to the top and bottom of
      // the working area.
      location.Y = (mainFormBounds.Top + mainFormBounds.Bottom - childForm.Size.Height) / 2;
      if (location.Y < mainFormWorkingArea.Y)
        location.Y = mainFormWorkingArea.Y;
      else if (location.Y + childForm.Height > mainFormWorkingArea.Y + mainFormWorkingArea.Height)
        location.Y = (mainFormWorkingArea.Y + mainFormWorkingArea.Height) - childForm.Size.Height;

      childForm.Location = location;
    }

    #region EventHandlers

    private void Closing(object sender, FormClosingEventArgs e) {
      // Unsubscribing here stops the handlers from running after the form starts closing, so the
      // stored bounds stay as they were before closing.
      m_FormToHandle.LocationChanged -= LocationChanged;
      m_FormToHandle.Resize -= Resize;
      m_FormToHandle.FormClosing -= Closing;
    }

    private void Resize(object sender, EventArgs e) {
      // IsMaximized follows every resize, but Size changes only in Normal state, so after
      // minimizing it still holds the last restored size.
      IsMaximized = m_FormToHandle.WindowState == FormWindowState.Maximized;
      if (m_FormToHandle.WindowState == FormWindowState.Normal)
        Size = m_FormToHandle.Size;
    }

    private void LocationChanged(object sender, EventArgs e) {
      if (m_FormToHandle.WindowState == FormWindowState.Normal) {
        Location = m_FormToHandle.Location;
      }
    }

    #endregion EventHandlers
  }
}
