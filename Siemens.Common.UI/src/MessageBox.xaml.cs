/*
 * Shows a modal message box bound to a Message and reports which button closed it. The static Show
 * methods all lead to ShowMessageBoxExt. It copies the text, caption, buttons and check box
 * settings into a new Message, picks an icon from the caption, places the window by its owner or
 * the screen, and blocks in ShowDialog. ButtonClick writes the clicked button into the Message and
 * closes the window. Afterwards a default result is chosen if none was recorded, and the check box
 * state goes back to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Siemens.Common.UI
{
    /// <summary>
    /// Optional check box settings of a message box.
    /// </summary>
    public class MsgBoxExtension
    {
        /// <summary>
        /// Flag Message CheckBox content. An empty text hides the check box.
        /// </summary>
        public string strCheckboxContent;        
        /// <summary>
        /// Flag Message CheckBox state. 
        /// </summary>
        public bool bCheckboxState;

        /// <summary>
        /// Empty content and unchecked state, which ShowMessageBoxExt turns into a hidden, unticked
        /// check box.
        /// </summary>
        public MsgBoxExtension()
        {
            strCheckboxContent = string.Empty;
            bCheckboxState = false;
        }
        public MsgBoxExtension(string strContent, bool bIsChecked)
        {
            strCheckboxContent = strContent;
            bCheckboxState = bIsChecked;
        }
    }
    /// <summary>
    /// Features selectable Buttons and Icons.
    /// </summary>
    public partial class MessageBox : Siemens.Common.UI.Controls.ToolWindow
    {
        /// <summary>
        /// Uses the application's main window as owner; if there is none, ShowMessageBoxExt centres
        /// the box on the screen instead.
        /// </summary>
        public static MessageBoxButtons ShowModalMessageBox(string textRN, MessageBoxCaption caption, MessageBoxButtons buttons)
        {
            MsgBoxExtension extStruct = new MsgBoxExtension();

            return ShowMessageBoxExt(System.Windows.Application.Current.MainWindow,
                textRN, caption, buttons, ref extStruct);
        }

        public static MessageBoxButtons ShowMessageBox(Window parent, string textRN, MessageBoxCaption caption,
            MessageBoxButtons buttons)
        {
            MsgBoxExtension extStruct = new MsgBoxExtension();
            return ShowMessageBoxExt(parent, textRN, caption, buttons, ref extStruct);
        }

        /// <summary>
        /// Blocks until the box closes. The caller's MsgBoxExtension receives the final check box
        /// state, except when the no-result fallback below returns early, which leaves it as passed
        /// in.
        /// </summary>
        public static MessageBoxButtons ShowMessageBoxExt(Window parent, string textRN, MessageBoxCaption caption,
            MessageBoxButtons buttons, ref MsgBoxExtension msgBoxExtension)
        {
            Message msg = new Message();
            msg.Buttons = buttons;
            msg.Caption = caption;
            msg.MessageResourceName = textRN;
            // Only the empty string hides the check box; the checked state is copied in either
            // way.
            if (msgBoxExtension.strCheckboxContent != string.Empty)
            {
                msg.wpf_bEnableCheckBox = true;
                msg.wpf_CbText = msgBoxExtension.strCheckboxContent;
            }
            else
            {
                msg.wpf_bEnableCheckBox = false;
                msg.wpf_CbText = string.Empty;
            }
            msg.wpf_bCheckBoxIsChecked = msgBoxExtension.bCheckboxState;

            MessageBox messageBox = new MessageBox(msg);

            Uri bitmapUri = null;
            // Captions without a case here leave bitmapUri null, so no icon is set below.
            switch (caption)
            {
                case MessageBoxCaption.Error:
                    bitmapUri = new System.Uri("Error.ico", UriKind.RelativeOrAbsolute);
                    break;
                case MessageBoxCaption.Information:
                    bitmapUri = new System.Uri("Information.ico", UriKind.RelativeOrAbsolute);
                    break;
                case MessageBoxCaption.Question:
                    bitmapUri = new System.Uri("Question.ico", UriKind.RelativeOrAbsolute);
                    break;
                case MessageBoxCaption.Warning:
                    bitmapUri = new System.Uri("Warning.ico", UriKind.RelativeOrAbsolute);
                    break;
            }

            if (bitmapUri != null)
            {
                // A file that cannot be loaded is swallowed so the dialog still opens, just
                // without this icon.
                try
                {
                    messageBox.Icon = BitmapFrame.Create(bitmapUri);
                }
                catch { }
            }

            if (parent != null)
            {
                messageBox.Owner = parent;
                messageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                messageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            messageBox.ShowDialog();

            // If closed by late-bound control, e.g. HCC
            if (msg.Result == MessageBoxButtons.None)
            {
                // None means the window closed without ButtonClick recording a button, so a
                // substitute comes from the offered set: YesNo becomes No, OKCancel or YesNoCancel
                // becomes Cancel, OK becomes OK; Cancel alone and OK|Yes|No fall through and
                // return None.
                switch (buttons)
                {
                    case MessageBoxButtons.Cancel:
                        break;
                    case MessageBoxButtons.OK | MessageBoxButtons.Yes | MessageBoxButtons.No:
                        break;
                    case MessageBoxButtons.OK:
                        return (msg.Result = MessageBoxButtons.OK);
                    case MessageBoxButtons.OKCancel:
                        return (msg.Result = MessageBoxButtons.Cancel);
                    case MessageBoxButtons.YesNo:
                        return (msg.Result = MessageBoxButtons.No);
                    case MessageBoxButtons.YesNoCancel:
                        return (msg.Result = MessageBoxButtons.Cancel);
                }

            }
            msgBoxExtension.bCheckboxState = msg.wpf_bCheckBoxIsChecked;
            return msg.Result;
        }

        /// <summary>
        /// Creates the message box for the given message.
        /// </summary>
        /// <param name="msg"></param>
        public MessageBox(Message msg)
        {
            this.InitializeComponent();

            this.DataContext = msg;

            if (System.Windows.Application.Current.MainWindow != null)
            {
                // The title is the main window's title passed through HelperTool.ShrinkMainTitle;
                // without a main window it is left unset here.
                Title = new HelperTool().ShrinkMainTitle(System.Windows.Application.Current.MainWindow.Title);
            }
        }

        /// <summary>
        /// Event handler for ButtonIsClicked.
        /// Identifies buttonresult and triggers closing procedure.
        /// </summary>
        private void ButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            MessageBoxButtons result = MessageBoxButtons.None;
            Button button = sender as Button;
            // A button with no Tag is ignored and the box stays open; a Tag of another type closes
            // it with a None result, which the fallback in ShowMessageBoxExt then maps.
            if (button.Tag == null) return;

            if (button.Tag is MessageBoxButtons)
            {
                result = (MessageBoxButtons)button.Tag;
            }

            Message msg = this.DataContext as Message;
            if (msg == null) return;

            msg.Result = result;
            this.Close();
        }
        private void CbButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
