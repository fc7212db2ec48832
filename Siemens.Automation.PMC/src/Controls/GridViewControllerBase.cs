namespace Siemens.Automation.PMC.Controls {
   using System;
   using System.Drawing;
   using System.Linq;
   using System.Windows.Forms;
   using DevExpress.Utils;
   using DevExpress.XtraGrid.Views.Base;
   using DevExpress.XtraGrid.Views.Grid;
   using DevExpress.XtraGrid.Views.Grid.ViewInfo;
   using Siemens.Automation.PMC.Business;


   #region Event arguments

   #region BeforeAcceptedEventArgs

   /// <summary>
   ///   Event arguments for <see cref="WorkbenchSelectorSettings.BeforeAccepted"/>.
   /// </summary>
   public class BeforeAcceptedEventArgs : EventArgs {

      #region auto properties

      /// <summary>
      ///   Gets the handles of the checked objects that can be muted.
      /// </summary>
      /// <value>
      ///   The checked handles.
      /// </value>
      public IProjectItemHandle[] CheckedHandles { get; private set; }

      #endregion

      /// <summary>
      ///   Initializes a new instance of the <see cref="BeforeAcceptedEventArgs"/> class.
      /// </summary>
      /// <param name="checkedHandles">The checked handles.</param>
      public BeforeAcceptedEventArgs(IProjectItemHandle[] checkedHandles) {
         CheckedHandles = checkedHandles;
      }
   }

   #endregion BeforeAcceptedEventArgs

   #region QueryCheckedDevicesEventArgs

   /// <summary>
   ///   Event arguments for <see cref="DialogConfigurationSettings.QueryCheckedDevices"/>.
   /// </summary>
   public class QueryCheckedDevicesEventArgs : EventArgs {

      #region auto properties

      /// <summary>
      ///   Gets the names of the checked devices.
      /// </summary>
      /// <value>
      ///   The names of the checked devices.
      /// </value>
      public String[] DeviceNames { get; set; }

      #endregion

   }

   #endregion QueryCheckedDevicesEventArgs

   #region QueryHasCheckBoxEventArgs

   /// <summary>
   ///   Event arguments for <see cref="WorkbenchSelectorSettings.QueryHasCheckBox"/>.
   /// </summary>
   public class QueryHasCheckBoxEventArgs : EventArgs {

      #region auto properties

      /// <summary>
      ///   Gets the <see cref="IProjectItemHandle"/> the check box visibility has to be queried for.
      /// </summary>
      /// <value>
      ///   The handle.
      /// </value>
      public IProjectItemHandle Handle { get; private set; }

      /// <summary>
      ///   Gets or sets a value indicating whether the check box shall be shown for the current row.
      /// </summary>
      /// <value>
      ///   <c>true</c> if the check box shall be shown; otherwise, <c>false</c>.
      /// </value>
      public Boolean HasCheckBox { get; set; }

      #endregion

      /// <summary>
      ///   Initializes a new instance of the <see cref="QueryHasCheckBoxEventArgs"/> class.
      /// </summary>
      /// <param name="handle">The handle.</param>
      public QueryHasCheckBoxEventArgs(IProjectItemHandle handle) {
         Handle = handle;
      }
   }

   #endregion QueryHasCheckBoxEventArgs

   #endregion Event arguments

   /// <summary>
   ///   Implements common behavior for controlling the <see cref="GridView"/>.
   /// </summary>
   public class GridViewControllerBase<T> {

      #region fields

      /// <summary>
      /// Press hit info; null means no drag is pending.
      /// </summary>
      private readonly GridView m_GridView;
      private GridHitInfo m_DownHitInfo;

      #endregion

      /// <summary>
      /// The controller keeps the view for its lifetime; its mouse handlers must be forwarded from
      /// the view's events by the owner.
      /// </summary>
      internal protected GridViewControllerBase(GridView gridView) {
         m_GridView = gridView;
      }


      #region properties

      /// <summary>
      ///   Gets the grid view.
      /// </summary>
      /// <value>
      ///   The grid view.
      /// </value>
      protected GridView GridView {
         get { return m_GridView; }
      }

      #endregion properties

      #region public event receivers

      #region OnMouseDown

      /// <summary>
      ///   Called when the user presses a mouse button over the <see cref="GridView"/>.
      /// </summary>
      /// <param name="e">The event arguments.</param>
      public void OnMouseDown(MouseEventArgs e) {
         // Reset on every press so a drag can only follow a press that passed the checks below.
         m_DownHitInfo = null;

         GridHitInfo hitInfo = m_GridView.CalcHitInfo(new Point(e.X, e.Y));

         // Only a plain left click on a data row arms a drag; modifier clicks stay with
         // multi-selection, and negative handles (group rows, headers, empty area) are excluded.
         if (Control.ModifierKeys == Keys.None && e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0) {
            m_DownHitInfo = hitInfo;
         }
      }

      #endregion OnMouseDown

      #region OnMouseMove

      /// <summary>
      ///   Called when the user moves a mouse pointer over the <see cref="GridView"/>.
      /// </summary>
      /// <param name="e">The event arguments.</param>
      public void OnMouseMove(MouseEventArgs e) {
         if (e.Button == MouseButtons.Left && m_DownHitInfo != null) {
            Size dragSize = SystemInformation.DragSize;
            // The drag starts only once the pointer leaves a system drag-size rectangle centred on
            // the press point; e.g. with a 4x4 drag size the pointer must move more than 2 pixels
            // from the press point, so small jitter during a click does not start a drag.
            Rectangle dragRect = new Rectangle(new Point(m_DownHitInfo.HitPoint.X - dragSize.Width / 2,
                                                         m_DownHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

            if (!dragRect.Contains(new Point(e.X, e.Y))) {
               // Drags the selected rows' objects as a T[], not only the pressed row; rows whose
               // object is not a T (or is null) are dropped by OfType, so the array may be shorter
               // than the selection or empty. DoDragDrop blocks until the drop ends.
               m_GridView.GridControl.DoDragDrop(
                  m_GridView.GetSelectedRows().Select(x => m_GridView.GetRow(x)).OfType<T>().ToArray(),
                  DragDropEffects.Copy);

               // Clearing the hit info stops one press from starting a second drag; Handled keeps
               // the grid from also treating the move as its own selection drag.
               m_DownHitInfo = null;
               DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
         }
      }

      #endregion OnMouseMove

      #endregion public event receivers
   }
}
