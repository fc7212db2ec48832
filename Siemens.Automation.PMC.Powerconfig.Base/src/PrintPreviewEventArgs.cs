using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Carries data for the PconfPrintPreview event.
    /// </summary>
    [Serializable]
    public class PrintPreviewEventArgs : EventArgs
    {
        /// <summary>
        /// The form that owns the preview window. The constructor does not check it, so it holds
        /// whatever the raiser passes, null included.
        /// </summary>
        private Form ownerForm;

        /// <summary>
        /// Gets the form which owns the print preview.
        /// </summary>
        /// <value>The owner form.</value>
        public Form OwnerForm
        {
            get { return ownerForm; }
        } //OwnerForm

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPreviewEventArgs"/> class
        /// with the given owner form.
        /// </summary>
        /// <param name="ownerForm">The owner form.</param>
        public PrintPreviewEventArgs(Form ownerForm)
        {
            this.ownerForm = ownerForm;
        } //PrintPreviewEventArgs
    } //class PrintPreviewEventArgs
}
