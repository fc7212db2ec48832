using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Represents a <see cref="Control"/> that allows users to select an integer range
    /// through a numeric spinner control and a userinput text box.
    /// </summary>
    /// <remarks>
    /// Interaction rules:
    /// - If an arrow of the spinner is clicked, the value is incremented/decrement by steps.
    /// - If the text in the text box is changed by the user and can be represented by a valid integer
    ///   within the allowed range, <see cref="Value"/> is updated; otherwise an error tip is shown.
    /// </remarks>
    public class NumericUpDown : Control
    {
        #region Static constructor

        /// <summary>
        /// Runs after the static field initializers, so MinValueProperty, MaxValueProperty and
        /// ValueProperty already exist here. Fields declared without an initializer (the commands,
        /// the read-only keys, the routed event) get their values only here.
        /// </summary>
        static NumericUpDown()
        {
            // Makes the theme look up a style keyed by NumericUpDown, whose template supplies the
            // PART_TextBox and PART_errorTb parts read in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown),
                new FrameworkPropertyMetadata(typeof(NumericUpDown)));


            IncreaseValue = new RoutedUICommand("IncreaseValue", "IncreaseValue", typeof(NumericUpDown));
            DecreaseValue = new RoutedUICommand("DecreaseValue", "DecreaseValue", typeof(NumericUpDown));

            // Only the control can set Text, through TextPropertyKey; outside code and bindings
            // can only read it.
            TextPropertyKey = DependencyProperty.RegisterReadOnly("Text", typeof(string),
                typeof(NumericUpDown),new FrameworkPropertyMetadata(string.Empty,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));
            TextProperty = TextPropertyKey.DependencyProperty;


            // IsTextValid starts true, so InvalidValueStateChanged is first raised when the text
            // first becomes invalid.
            IsTextValidPropertyKey = DependencyProperty.RegisterReadOnly("IsTextValid", typeof(bool), typeof(NumericUpDown),
                new FrameworkPropertyMetadata(BooleanBoxes.TrueBox, OnIsTextValidChanged));
            IsTextValidProperty = IsTextValidPropertyKey.DependencyProperty;

            // The event bubbles, so a container can watch the valid state of many inputs in one
            // place. RangedComboBox registers as a second owner of this same event.
            InvalidValueStateChangedEvent = EventManager.RegisterRoutedEvent
               ("InvalidValueStateChanged", RoutingStrategy.Bubble, typeof(EventHandler<InvalidValueStateChangedEventArgs>), typeof(NumericUpDown));

            // The control itself never takes focus; the text box in the template does. GotFocus
            // still reaches this control because that routed event bubbles up from the text box.
            NumericUpDown.FocusableProperty.OverrideMetadata(typeof(NumericUpDown),
                new FrameworkPropertyMetadata(false));
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericUpDown"/> class.
        /// </summary>
        public NumericUpDown()
        {
            // The bindings live on the control so template buttons that issue IncreaseValue or
            // DecreaseValue are routed here. CanExecute disables each button at its end of the
            // range.
            CommandBinding cmdBindingIncrease = new CommandBinding(IncreaseValue);
            cmdBindingIncrease.Executed += IncreaseBinding_Execute;
            cmdBindingIncrease.CanExecute += IncreaseBinding_CanExecute;
            this.CommandBindings.Add(cmdBindingIncrease);

            CommandBinding cmdBindingDecrease = new CommandBinding(DecreaseValue);
            cmdBindingDecrease.Executed += DecreaseBinding_Execute;
            cmdBindingDecrease.CanExecute += DecreaseBinding_CanExecute;
            this.CommandBindings.Add(cmdBindingDecrease);
            
            // The tip is built while MinValue and MaxValue still hold their defaults.
            // SetErrorTipVisibility rewrites its text each time it is used. In design mode no tip
            // is created, and _errorToolTip stays null.
            CreateErrorTip();

            this.GotFocus += NumericUpDown_GotFocus;
        }

        #endregion

        #region Properties
        #region MinValue
        /// <summary>
        /// Identifies the <see cref="MinValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int), typeof(NumericUpDown),
            new PropertyMetadata(default(int), MinValueChanged));

        /// <summary>
        /// Minimum value of the range.
        /// </summary>
        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
        #endregion

        #region MaxValue

        /// <summary>
        /// Identifies the <see cref="MaxValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(NumericUpDown),
            new PropertyMetadata(int.MaxValue, MaxValueChanged, CoerceMaxValue));

        /// <summary>
        /// Maximum value of the range.
        /// </summary>
        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
        #endregion

        #region Increment

        /// <summary>
        /// Identifies the <see cref="Increment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(int), typeof(NumericUpDown),
            new PropertyMetadata(1));

        /// <summary>
        /// Specifies the step size of a single up or down. Default is 1.
        /// </summary>
        public int Increment
        {
            get { return (int)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        #endregion

        #region Value

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(NumericUpDown),
            new PropertyMetadata(default(int), ValueChanged, CoerceValue));

        /// <summary>
        /// The current value.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        #endregion

        #region Text

        private static readonly DependencyPropertyKey TextPropertyKey;

        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty;

        /// <summary>
        /// String representation of any value entered in the user input box.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            private set { SetValue(TextPropertyKey, value); }
        }
        #endregion

        #region IsTextValid

        private static readonly DependencyPropertyKey IsTextValidPropertyKey;

        /// <summary>
        /// Identifies the <see cref="IsTextValid"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextValidProperty;

        /// <summary>
        /// Returns <c>true</c> if the text value entered is a valid integer.
        /// </summary>
        public bool IsTextValid
        {
            get { return (bool)GetValue(IsTextValidProperty); }
            private set { SetValue(IsTextValidPropertyKey, value); }
        }

        #endregion

        #region BaseUID
        /// <summary>
        /// Identifies the <see cref="BaseUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BaseUIDProperty =
            DependencyProperty.Register("BaseUID", typeof(string), typeof(NumericUpDown),
            new PropertyMetadata(string.Empty, UpdateUIDs));
        /// <summary>
        /// Base UID for assingning separate AutomationID for individual controls.
        /// </summary>
        public string BaseUID
        {
            get { return (string)GetValue(BaseUIDProperty); }
            set { SetValue(BaseUIDProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="UpUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UpUIDProperty =
            DependencyProperty.Register("UpUID", typeof(string), typeof(NumericUpDown),
            new PropertyMetadata(string.Empty));
        /// <summary>
        /// AutomationID for Up button.
        /// </summary>
        public string UpUID
        {
            get { return (string)GetValue(UpUIDProperty); }
            set { SetValue(UpUIDProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DownUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DownUIDProperty =
            DependencyProperty.Register("DownUID", typeof(string), typeof(NumericUpDown),
            new PropertyMetadata(string.Empty));
        /// <summary>
        /// AutomationID for Down button.
        /// </summary>
        public string DownUID
        {
            get { return (string)GetValue(DownUIDProperty); }
            set { SetValue(DownUIDProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ValueUID"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueUIDProperty =
            DependencyProperty.Register("ValueUID", typeof(string), typeof(NumericUpDown),
            new PropertyMetadata(string.Empty));
        /// <summary>
        /// AutomationID for value control.
        /// </summary>
        public string ValueUID
        {
            get { return (string)GetValue(ValueUIDProperty); }
            set { SetValue(ValueUIDProperty, value); }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Identifies the <see cref="InvalidValueStateChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent InvalidValueStateChangedEvent;
        /// <summary>
        /// Occurs when the <see cref="IsTextValid"/> property changes.
        /// </summary>
        public event EventHandler<InvalidValueStateChangedEventArgs> InvalidValueStateChanged
        {
            add { AddHandler(InvalidValueStateChangedEvent, value); }
            remove { RemoveHandler(InvalidValueStateChangedEvent, value); }
        }

        #endregion

        #region Methods

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The text box part is optional. Without it, ValueChanged and Reset leave the display
            // alone.
            _textBox = this.GetTemplateChild("PART_TextBox") as TextBox;
            if(_textBox != null)
            {
                // ValueChanged writes to the box only once _textBox is set, so the box is filled
                // here from the Value set before the template was applied.
                _textBox.Text = this.Value.ToString();
                _textBox.TextChanged += TextBox_TextChanged;
                _textBox.LostFocus += TextBox_LostFocus;
                // Both events close the tip. Keyboard focus can leave without logical focus
                // changing, and the reverse.
                _textBox.LostKeyboardFocus += TextBox_LostFocus;
                _textBox.PreviewTextInput += TextBox_PreviewTextInput;
            }

            _errorTextBlock = this.GetTemplateChild("PART_errorTb") as TextBlock;
        }

        #endregion
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;
            // Empty text and non-numbers fail and count as invalid. A leading sign and surrounding
            // whitespace are accepted.
            if (int.TryParse(_textBox.Text, out value))
            {
                // Text holds the parsed number even when it is out of range, so it can differ from
                // the typed text. For example, " 007" gives "7".
                this.Text = value.ToString();
                // Only if the values are within allowed range we assign the value to the NUD.
                // This prevents that the display text is corrected every time the text box content changes.
                if (value >= this.MinValue && value <= this.MaxValue)
                {
                    // Setting Value runs ValueChanged, which rewrites the box, for example "007"
                    // to "7". Detaching the handler keeps that rewrite from re-entering this
                    // method. If the number equals the current Value, nothing is rewritten.
                    _textBox.TextChanged -= TextBox_TextChanged;
                    this.Value = value;
                    _textBox.TextChanged += TextBox_TextChanged;
                    
                    SetErrorTipVisibility(false);
                    this.IsTextValid = true;
                }
                else
                {
                    // Out-of-range input leaves Value at the last accepted number while the box
                    // keeps showing what was typed.
                    SetErrorTipVisibility(true);
                    this.IsTextValid = false;
                }
            }
            else
            {
                SetErrorTipVisibility(true);
                this.IsTextValid = false;
            }
        }

        private static void OnIsTextValidChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Raised on every real change of IsTextValid, in either direction; handlers read
            // IsTextValid to tell which. Setting the same value again raises nothing.
            NumericUpDown control = sender as NumericUpDown;

            RoutedEventArgs args = new InvalidValueStateChangedEventArgs();
            control.RaiseEvent(args);
        }


        /// <summary>
        /// Creates the error tip.
        /// </summary>
        private void CreateErrorTip()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            var border = new Border()
            {
                BorderBrush = Brushes.DarkGray,
                BorderThickness = new Thickness(1),
                Background = Brushes.White
            };

            // The localized message gets MinValue and MaxValue as its two format arguments.
            var toolTipText = string.Format(Common.Localization.LocalizationManager.GetString("MSG_RANGECONTROL_VALUEINVALID"), MinValue, MaxValue);
            border.Child = new TextBlock()
            {
                Margin = new Thickness(3),
                Text = toolTipText,
                FontStyle = FontStyles.Italic
            };

            // The chrome is transparent with no padding or border, so only the bordered text block
            // shows, below the control.
            _errorToolTip = new ToolTip()
            {
                Content = border,
                Background = Brushes.Transparent,
                Padding = new Thickness(0),
                BorderThickness = new Thickness(0),
                Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                PlacementTarget = this
            };
        }
        /// <summary>
        /// Handles LostFocus and LostKeyboardFocus events of the text box. Closes the error tooltip.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SetErrorTipVisibility(false);
        }

        // Command Binding for increase value by clicking the Up-arrow
        private void IncreaseBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // When Value reaches MaxValue the command is disabled, and so is the button bound to
            // it.
            e.CanExecute = this.Value < this.MaxValue;
        }

        private void DecreaseBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.Value > this.MinValue;
        }

        private void IncreaseBinding_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Clamped to the bound. With Value 8, Increment 5 and MaxValue 10, the result is 10,
            // not 13.
            this.Value = (int)Math.Min((long)this.Value + Increment, MaxValue);
        }

        private void DecreaseBinding_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Value = Math.Max(this.Value - Increment, MinValue);
        }

        /// <summary>
        /// Handles the <see cref="MinValueProperty"/> dependency property change. 
        /// Causes an update of the <see cref="MaxValue"/> and the <see cref="Value"/> property in case the value is no longer valid.
        /// </summary>
        /// <param name="sender">The instance where the property has changed.</param>
        /// <param name="e">Event data for the event.</param>
        private static void MinValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // MaxValue is coerced before Value, so Value is checked against the corrected maximum.
            // Raising MinValue to 20 while MaxValue is 10 lifts the effective MaxValue to 20, then
            // Value to at least 20. Lowering MinValue again re-coerces from the stored MaxValue of
            // 10.
            sender.CoerceValue(MaxValueProperty);
            sender.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Handles the <see cref="MaxValueProperty"/> dependency property change. 
        /// Causes an update of the <see cref="Value"/> property in case the value is no longer valid.
        /// </summary>
        /// <param name="sender">The instance where the property has changed.</param>
        /// <param name="e">Event data for the event.</param>
        private static void MaxValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Coercion starts from the value last set, not the clamped one. Value set to 50 with
            // MaxValue 30 shows 30. Raising MaxValue to 100 brings back 50.
            sender.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Handles the <see cref="ValueProperty"/> dependency property change.
        /// Sets the <see cref=" Text"/> accordingly.
        /// </summary>
        /// <param name="sender">The instance where the property has changed.</param>
        /// <param name="e">Event data for the event.</param>
        private static void ValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown c = sender as NumericUpDown;
            if(c != null && c._textBox != null)
            {
                // The caret is kept across the rewrite so typing does not jump to the start. If
                // the old index cannot be applied to the new text, the caret stays where the
                // assignment left it.
                var index = c._textBox.CaretIndex;
                c._textBox.Text = e.NewValue.ToString();
                try 
                {
                    c._textBox.CaretIndex = index;
                }
                catch {}
            }
            if (c != null)
                c.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Callback method which validates the value to be assigned to <see cref="NumericUpDown.MaxValue"/>.
        /// </summary>
        /// <param name="d">Ther depenendncy object on which the value is coerced.</param>
        /// <param name="baseValue">The value to be coerced.</param>
        /// <returns>The coerced value.</returns>
        private static object CoerceMaxValue(DependencyObject d, object baseValue)
        {
            NumericUpDown c = d as NumericUpDown;
            // MaxValue is never below MinValue. With MinValue 10, setting MaxValue to 5 gives an
            // effective 10.
            if ((int)baseValue < c.MinValue)
                return (c.MinValue);
            else
                return ((int)baseValue);
        }

        /// <summary>
        /// Callback method which validates the value to be assigned to <see cref="Value"/>.
        /// </summary>
        /// <param name="d">Ther depenendncy object on which the value is coerced.</param>
        /// <param name="baseValue">The base value.</param>
        /// <returns></returns>
        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            NumericUpDown nud = d as NumericUpDown;
            int value = (int) baseValue;
            // CoerceMaxValue keeps MaxValue >= MinValue, so the result always lies in [MinValue,
            // MaxValue]. With range 0..10, 15 gives 10 and -3 gives 0.
            if(value > nud.MaxValue)
                value = nud.MaxValue;
            else if (value < nud.MinValue)
                value = nud.MinValue;
            
            return value;
        }
        /// <summary>
        /// Handles the GotFocus event of the NumericUpDown control in order to show the tool tip if
        /// <see cref="Text"/> is not valid.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NumericUpDown_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!this.IsTextValid)
            {
                // Open the popup without any animations
                SetErrorTipVisibility(false);
                // Closing first makes the open a real change of IsOpen, so the tip shows on every
                // focus while the text is invalid.
                SetErrorTipVisibility(true);
            }
        }

        private void SetErrorTipVisibility(bool visible)
        {
            try
            {
                // Update
                var child = (_errorToolTip.Content as Border).Child as TextBlock;
                // The message is rebuilt each time so it shows the current range, not the defaults
                // from construction.
                child.Text = string.Format(Common.Localization.LocalizationManager.GetString("MSG_RANGECONTROL_VALUEINVALID"), MinValue, MaxValue);
                _errorToolTip.IsOpen = visible;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the UIDs.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        static void UpdateUIDs(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown obj = d as NumericUpDown;
            if(obj != null)
            {
                // For example, BaseUID "Speed" gives "Speed_UP", "Speed_DOWN" and "Speed_VALUE".
                // This runs only when BaseUID changes, so until then the three IDs stay empty.
                // Later BaseUID changes overwrite IDs set directly.
                obj.UpUID = obj.BaseUID + "_UP";
                obj.DownUID = obj.BaseUID + "_DOWN";
                obj.ValueUID = obj.BaseUID + "_VALUE";
            }
        }

        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }

        #region Commands
        /// <summary>
        /// Defines the routed command <see cref="IncreaseValue"/> which causes an increment of <see cref="Value"/> by the amount specified with <see cref="Increment"/>.
        /// </summary>
        public static readonly RoutedUICommand IncreaseValue;
        /// <summary>
        /// Defines the routed command <see cref="DecreaseValue"/> which causes a decrement of <see cref="Value"/> by the amount specified with <see cref="Increment"/>.
        /// </summary>
        public static readonly RoutedUICommand DecreaseValue;
        #endregion 

        /// <summary>
        /// Resets the content of the internal text box with <see cref="Value"/>.
        /// </summary>
        public void Reset()
        {
            // To assure that the textbox is updated, we wait for some Idle time on the GUI thread to process the update.
            DispatcherCache.CachedDispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action(() =>
                {
                    // Runs at ApplicationIdle, after pending work, and uses Value as it is when
                    // the callback runs, not when Reset was called. Detaching the handler skips
                    // validation of the rewritten text. IsTextValid is forced to true either way.
                    if (_textBox != null)
                    {
                        _textBox.TextChanged -= TextBox_TextChanged;
                        _textBox.Text = this.Value.ToString();
                        _textBox.TextChanged += TextBox_TextChanged;
                    }
                    SetErrorTipVisibility(false);
                    this.IsTextValid = true;
                }));
        }
        #endregion

        #region Private fields
        private TextBox _textBox;
        private TextBlock _errorTextBlock;
        private ToolTip _errorToolTip;
        #endregion
    }
}
