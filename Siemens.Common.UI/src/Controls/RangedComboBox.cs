using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Siemens.Common.Localization;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// This combobox implementation it supports raising an event if the shown value is valid or not.
    /// </summary>
    public class RangedComboBox : ComboBox
    {
        #region Dependency properties
        /// <summary>
        /// Identifies the <see cref="MinValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int),
            typeof(RangedComboBox), new FrameworkPropertyMetadata(int.MinValue));

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="MaxValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int),
            typeof(RangedComboBox), new FrameworkPropertyMetadata(int.MaxValue));
        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsTextValid"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextValidProperty =
            DependencyProperty.Register("IsTextValid", typeof(bool), typeof(RangedComboBox),
            new FrameworkPropertyMetadata(BooleanBoxes.TrueBox, OnIsTextValidChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the text is valid.
        /// </summary>
        /// <value><c>true</c> if the text is valid; otherwise, <c>false</c>.</value>
        public bool IsTextValid
        {
            get { return (bool)GetValue(IsTextValidProperty); }
            set { SetValue(IsTextValidProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="InvalidValueStateChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent InvalidValueStateChangedEvent = NumericUpDown.InvalidValueStateChangedEvent.AddOwner(typeof(RangedComboBox));
        #endregion

        private ToolTip _errorTip;

        /// <summary>
        /// Invoked whenever the effective value of any dependency property on this <see cref="T:System.Windows.FrameworkElement"/> has been updated. The specific dependency property that changed is reported in the event data.
        /// </summary>
        /// <param name="e">Event data that will contain the dependency property identifier of interest, the property metadata for the type, and old and new values.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Every change of Text is validated here, whether it was typed or came from picking an
            // item.
            if (e.Property == TextProperty)
               TextChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RangedComboBox"/> class.
        /// </summary>
        public RangedComboBox():base()
        {
            // One tooltip is reused. Non-null Content marks the invalid state, and the focus
            // handlers open the tip only then.
            this._errorTip = new ToolTip();   
            this.GotFocus += (sender,e) => {if(_errorTip.Content != null) _errorTip.IsOpen = true; };
            this.GotKeyboardFocus += (sender, e) => { if (_errorTip.Content != null) _errorTip.IsOpen = true; };
            this.LostFocus += (sender, e) => { _errorTip.IsOpen = false; };
            this.LostKeyboardFocus += (sender, e) => { _errorTip.IsOpen = false; };
        }

        /// <summary>
        /// Occurs when the <see cref="IsTextValid"/> property changes.
        /// </summary>
        public event EventHandler<InvalidValueStateChangedEventArgs> InvalidValueStateChanged
        {
            add { AddHandler(InvalidValueStateChangedEvent, value); }
            remove { RemoveHandler(InvalidValueStateChangedEvent, value); }
        }

        /// <summary>
        /// Handles the <see cref="IsTextValidProperty"/> dependency property change. Raises the 
        /// <see cref="NumericUpDown.InvalidValueStateChangedEvent"/>.
        /// </summary>
        /// <param name="sender">The instance where the property has changed.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsTextValidChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RangedComboBox control = sender as RangedComboBox;
            RoutedEventArgs args = new InvalidValueStateChangedEventArgs();
            control.RaiseEvent(args);

        }
        /// <summary>
        /// Handles a change of the text of the ComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TextChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // validate input here
            string s = cb.Text;

            int i;
            // Accepts only integers from MinValue through MaxValue inclusive, the same numbers shown in the
            // message. Values outside that range, empty text and non-numbers are invalid.
            if(int.TryParse(s, out i) && i >= MinValue && i <= MaxValue)
            {
                IsTextValid = true;
                // Clearing Content stops the focus handlers from reopening the tip.
                _errorTip.Content = null;
                _errorTip.IsOpen = false;
            }
            else
            {
                IsTextValid = false;
                // show info in error tip
                var border = new Border()
                {
                    BorderBrush = Brushes.DarkGray,
                    BorderThickness = new Thickness(1),
                    Background = Brushes.White
                };

                var text = string.Format(LocalizationManager.GetString("MSG_RANGECONTROL_VALUEINVALID"),MinValue,MaxValue);
                border.Child = new TextBlock()
                {
                    Margin = new Thickness(3),
                    Text = text,
                    FontStyle = FontStyles.Italic
                };

                // The content is rebuilt on every change that leaves the text invalid.
                _errorTip.Content = border;
                _errorTip.Background = Brushes.Transparent;
                _errorTip.Padding = new Thickness(0);
                _errorTip.BorderThickness = new Thickness(0);
                _errorTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                _errorTip.PlacementTarget = cb;
                // The tip opens now only while the edit box has focus; otherwise the focus
                // handlers open it later.
                if (IsTextBoxFocused())
                    _errorTip.IsOpen = true;
            }

        }
        /// <summary>
        /// Determines whether the internal text box has the focus.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the internal text box has the focus; otherwise, <c>false</c>.
        /// </returns>
        private bool IsTextBoxFocused()
        {
            // A missing text box counts as not focused, so the tip then opens only through the
            // focus handlers.
            var tb = VisualTreeHelperEx.FindVisualChild<TextBox>(this);
            return tb != null && tb.IsFocused;
        }

    }
}
