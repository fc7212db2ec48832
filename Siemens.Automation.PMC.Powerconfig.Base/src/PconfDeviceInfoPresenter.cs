/*
 * Shows a set of device parameters as a list-style grid in its own titled view, with help and open
 * and close notifications. Both Show overloads set the title, either from the resource format
 * filled with the current device name or from the caller's text. They then go through ShowView,
 * which clears the grid, adds columns and rows, binds, and raises ShownView. Closing the view
 * raises ClosedView, and help requests use the supplier saved by the latest Show.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.Interfaces;
using log4net;
using System;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Presenter class for the PconfDeviceInfoView
    /// </summary>
    public class PconfDeviceInfoPresenter : PconfBaseGridExPresenter
    {
        /// <summary>
        /// The logger object for the PconfDeviceInfoPresenter class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private PconfDeviceInfoView _view;

        /// <summary>
        /// Set by each ShowView and read later when help is requested, so help follows the most
        /// recent Show.
        /// </summary>
        private HelpSupplierEnum _helpSupplier;

        private string _titleLocalized = PMC.Properties.Resources.PconfDeviceInfoGridExViewTitle;
        public System.EventHandler ClosedView;

        public System.EventHandler ShownView;

        public PconfDeviceInfoPresenter()
            : base(new PconfDeviceInfoView(), PconfBaseGridExPresenter.PropertiesStyle.List)
        {
            // The base holds the view created in the constructor call; this typed reference gives
            // access to its Title and Close members.
            _view = (PconfDeviceInfoView)this.View;
        }

        public void Show(System.Collections.Generic.IEnumerator<IDeviceParameter> deviceParameters, HelpSupplierEnum helpSupplier)
        {
            _view.Title = string.Format(_titleLocalized, this.CurDeviceName);
            ShowView(deviceParameters, helpSupplier);
        }

        public void Show(System.Collections.Generic.IEnumerator<IDeviceParameter> deviceParameters,string localizedTitle, HelpSupplierEnum helpSupplier)
        {
            _view.Title = localizedTitle;
            ShowView(deviceParameters, helpSupplier);
        }

        private void ShowView(System.Collections.Generic.IEnumerator<IDeviceParameter> deviceParameters, HelpSupplierEnum helpSupplier)
        {
            logger.Info("PconfDeviceInfoPresenter::ShowView");
            _helpSupplier = helpSupplier;

            // Cleared first so that a repeat Show replaces the columns and rows from an earlier
            // call rather than adding to them.
            ClearGridExView();
            base.AddDeviceParametersColumns(deviceParameters, null, null);
            base.AddDeviceParametersData(deviceParameters, null);

            // Added on every ShowView after removing any earlier one, so at most one subscription
            // exists; view_Closed removes it when the view closes.
            _view.Close -= new System.EventHandler(view_Closed);
            _view.Close += new System.EventHandler(view_Closed);

            Bind();
            if (ShownView != null)
            {
                ShownView(this, null);
            }
        }

        private void view_Closed(object sender, EventArgs e)
        {
            if (ClosedView != null)
            {
                ClosedView(sender, e);
            }
            // A new delegate for the same method and target compares equal, so this removes the
            // subscription made in ShowView.
            _view.Close -= new System.EventHandler(view_Closed);
        }

        protected override void View_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            PconfHelpManager helpManager = PconfHelpManager.Instance();
            helpManager.ShowHelp(_helpSupplier);
        }
    }
}
