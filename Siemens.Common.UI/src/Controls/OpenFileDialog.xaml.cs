using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Interaction logic for OpenFileDialog.xaml
    /// </summary>
    public partial class OpenFileDialog : UserControl
    {
        /// <summary>
        /// A new dialog is created on every browse; this field only keeps the last one.
        /// </summary>
        private Microsoft.Win32.OpenFileDialog openFileDialog;

        /// <summary>
        /// Gets or sets a value indicating whether multiple files can be selected.
        /// </summary>
        [DefaultValue(false)]
        public bool Multiselect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog checks that the selected file exists.
        /// </summary>
        [DefaultValue(false)]
        public bool CheckFileExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog checks that the selected path exists.
        /// </summary>
        [DefaultValue(false)]
        public bool CheckPathExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog validates the file names.
        /// </summary>
        [DefaultValue(false)]
        public bool ValidateNames { get; set; }

        /// <summary>
        /// Identifies the <see cref="SelectedFiles"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedFilesProperty =
            DependencyProperty.Register("SelectedFiles", typeof(string), typeof(OpenFileDialog),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Holds the selected file or directories in the control. The string can contain separators in order to describe multiple files.
        /// </summary>
        public string SelectedFiles
        {
            get { return (string)GetValue(SelectedFilesProperty); }
            set { SetValue(SelectedFilesProperty, value); }
        }

       
        #region ButtonAlignment

        /// <summary>
        /// Identifies the <see cref="ButtonAlignment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonAlignmentProperty =
            DependencyProperty.Register("ButtonAlignment", typeof(Dock), typeof(OpenFileDialog),
            new PropertyMetadata(Dock.Right));
        /// <summary>
        /// Gets or sets the button alignment.
        /// </summary>
        /// <value>The button alignment.</value>
        public Dock ButtonAlignment
        {
            get { return (Dock)GetValue(ButtonAlignmentProperty); }
            set { SetValue(ButtonAlignmentProperty, value); }
        }
        #endregion


        /// <summary>
        /// Identifies the <see cref="FilterPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterPathProperty =
            DependencyProperty.Register("FilterPath", typeof(string), typeof(OpenFileDialog), 
            new UIPropertyMetadata(string.Empty));

        #region BaseUID
        /// <summary>
        /// Identifies the <see cref="BaseUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BaseUIDProperty =
            DependencyProperty.Register("BaseUID", typeof(string), typeof(OpenFileDialog),
            new PropertyMetadata(string.Empty, UpdateUIDs));
        /// <summary>
        /// Gets or sets the base UID.
        /// </summary>
        /// <value>The base UID.</value>
        public string BaseUID
        {
            get { return (string)GetValue(BaseUIDProperty); }
            set { SetValue(BaseUIDProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="TextBoxUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBoxUIDProperty =
            DependencyProperty.Register("TextBoxUID", typeof(string), typeof(OpenFileDialog),
            new PropertyMetadata(string.Empty));
        /// <summary>
        /// Gets or sets the text box UID.
        /// </summary>
        /// <value>The text box UID.</value>
        public string TextBoxUID
        {
            get { return (string)GetValue(TextBoxUIDProperty); }
            set { SetValue(TextBoxUIDProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="ButtonUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonUIDProperty =
            DependencyProperty.Register("ButtonUID", typeof(string), typeof(OpenFileDialog),
            new PropertyMetadata(string.Empty));
        /// <summary>
        /// Gets or sets the button UID.
        /// </summary>
        /// <value>The button UID.</value>
        public string ButtonUID
        {
            get { return (string)GetValue(ButtonUIDProperty); }
            set { SetValue(ButtonUIDProperty, value); }
        }
        #endregion
        /// <summary>
        /// Holds the filter string for the open file dialog. Has to be set on initialization before any other property of the control.
        /// </summary>
        /// <value>The filter path.</value>
        public string FilterPath
        {
            get { return (string)GetValue(FilterPathProperty); }
            set { SetValue(FilterPathProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="Enabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.Register("Enabled", typeof(bool), typeof(OpenFileDialog),
            new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OpenFileDialog"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        public OpenFileDialog()
        {
            this.InitializeComponent();
        }

        private void Browse()
        {
                // Get the previously selected folder and the files in this folder even if we do multiselect
                Tuple<string, string> selectedDirAndSelectedFiles = null;
                try
                {
                    // SelectedFiles supplies both the start folder and the preselected name.
                    // GetDirectoryName throws on empty text and, in .NET Framework, on invalid
                    // path characters. A multi-file value joined with newlines therefore falls
                    // back to empty strings and opens the dialog with no preselection.
                    selectedDirAndSelectedFiles = new Tuple<string, string>(Path.GetDirectoryName(this.SelectedFiles), this.SelectedFiles);
                }
                catch
                {
                    selectedDirAndSelectedFiles = new Tuple<string, string>(string.Empty, string.Empty);
                }

                openFileDialog = new Microsoft.Win32.OpenFileDialog()
                {
                    CheckFileExists = CheckFileExists,
                    Multiselect = Multiselect,
                    CheckPathExists = CheckPathExists,
                    Filter = LocalizationManager.GetString(FilterPath),
                    ValidateNames = ValidateNames,
                    FileName = selectedDirAndSelectedFiles.Item2,
                    InitialDirectory = selectedDirAndSelectedFiles.Item1
                };

            // ShowDialog returns a nullable bool; only true means the user accepted. Cancel or
            // close leaves SelectedFiles unchanged.
            if (openFileDialog.ShowDialog() == true)
            {
                if (openFileDialog.FileNames.Length > 0)
                {
                    // The paths are joined with Environment.NewLine and the trailing separator is
                    // cut off. For example, "a.txt" and "b.txt" give "a.txt\r\nb.txt"; one file
                    // gives just its path.
                    var joinedPaths = openFileDialog.FileNames.Aggregate(string.Empty, (current, filePath) => current + (filePath + System.Environment.NewLine));
                    this.SelectedFiles = joinedPaths.Substring(0, joinedPaths.Length - System.Environment.NewLine.Length);
                }
                else if (File.Exists(openFileDialog.FileName))
                    this.SelectedFiles = openFileDialog.FileName;
            }
        }
            
        /// <summary>
        /// Updates the UI ID automation properties for the Microsoft UI automation.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        static void UpdateUIDs(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OpenFileDialog obj = d as OpenFileDialog;
            if (obj != null)
            {
                // For example, BaseUID "Path" gives "Path_TXB" and "Path_BTN". The XAML binds
                // these to the AutomationId of the text box and the button.
                obj.TextBoxUID = obj.BaseUID + "_TXB";
                obj.ButtonUID = obj.BaseUID + "_BTN";
            }
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            Browse();
        }

    }
}
