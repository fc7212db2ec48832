/*
 * Holds one process-wide Dispatcher that any caller may read or replace.
 */
namespace Siemens.Common.UI
{
    public class Message : Notifier
    {
        /// <summary>
        /// Message ressource name.
        /// </summary>
        private string msgRN;
        /// <summary>
        /// The string passed to OnPropertyChanged matches the property name in every setter, so
        /// renaming a property needs the string renamed with it.
        /// </summary>
        public string MessageResourceName
        {
            get { return this.msgRN; }
            set
            {
                msgRN = value;
                OnPropertyChanged("MessageResourceName");
            }
        }

        private string uid;
        /// <summary>
        /// Field a channel in parallel to Message ressource name for more detailed comparisons.
        /// </summary>
        public string Uid
        {
            get { return this.uid; }
            set
            {
                uid = value;
                OnPropertyChanged("Uid");
            }
        }

        /// <summary>
        /// Message Box Caption.
        /// </summary>
        private MessageBoxCaption caption;
        public MessageBoxCaption Caption
        {
            get { return this.caption; }
            set
            {
                caption = value;
                OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Message Box Button.
        /// </summary>
        private MessageBoxButtons buttons;
        public MessageBoxButtons Buttons
        {
            get { return this.buttons; }
            set
            {
                buttons = value;
                OnPropertyChanged("Buttons");
            }
        }

        /// <summary>
        /// Message Box Result.
        /// </summary>
        private MessageBoxButtons result;
        /// <summary>
        /// Reuses the button enum to hold the single chosen button; ButtonClick copies it from the
        /// clicked button's Tag.
        /// </summary>
        public MessageBoxButtons Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
                OnPropertyChanged("Result");
            }
        }

        /// <summary>
        /// Flag checkbox text
        /// </summary>
        private string _CbText;
        /// <summary>
        /// These three follow the same store-then-notify pattern; the checked state is the only one
        /// copied back to the caller's MsgBoxExtension after the dialog closes.
        /// </summary>
        public string wpf_CbText { get { return this._CbText; } set { this._CbText = value; OnPropertyChanged("wpf_CbText"); } }

        private bool _bEnableCheckBox;
        public bool wpf_bEnableCheckBox { get { return this._bEnableCheckBox; } set { this._bEnableCheckBox = value; OnPropertyChanged("wpf_bEnableCheckBox"); } }

        private bool _bCheckBoxIsChecked;
        public bool wpf_bCheckBoxIsChecked { get { return this._bCheckBoxIsChecked; } set { this._bCheckBoxIsChecked = value; OnPropertyChanged("wpf_bCheckBoxIsChecked"); } }

    }
}
