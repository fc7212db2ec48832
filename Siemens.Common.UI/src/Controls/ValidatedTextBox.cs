/*
 * Extends TextBox with a replaceable TextValidation rule and keeps the read-only IsTextValid in
 * step with the text. ValidateData is the single entry point: text edits, visibility changes and
 * changes of IsEnabled, IsReadOnly, ValidationEnabled, AllowEmpty or the rule all run it. It
 * either short-circuits to valid or asks the rule. When validity flips, the
 * InvalidValueStateChanged routed event is raised, and while the text is invalid and the box has
 * focus a tooltip below it shows the rule's error text. The rule is held as a logical child, so
 * its Parent is this box.
 */
using Siemens.Common.UI.Utilities;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Extends the default textbox by a validation rule.
    /// </summary>
    public class ValidatedTextBox : TextBox
    {
        /// <summary>
        /// A disabled box always reports valid: the coercion forces true while IsEnabled is false,
        /// and OnIsEnabledChanged revalidates so the real value is computed again once the box is
        /// enabled.
        /// </summary>
        private static readonly DependencyPropertyKey IsTextValidPropertyKey =
                DependencyProperty.RegisterReadOnly("IsTextValid", typeof(bool), typeof(ValidatedTextBox),
                new FrameworkPropertyMetadata(BooleanBoxes.TrueBox, new PropertyChangedCallback(OnIsTextValidChanged), new CoerceValueCallback(CoerceIsTextValid)));

        /// <summary>
        /// Outside code can read and bind this property, but only this class holds the key needed
        /// to set it.
        /// </summary>
        public static readonly DependencyProperty IsTextValidProperty = IsTextValidPropertyKey.DependencyProperty;

        public static readonly DependencyProperty ValidationEnabledProperty =
                 DependencyProperty.Register("ValidationEnabled", typeof(bool), typeof(ValidatedTextBox),
                 new FrameworkPropertyMetadata(BooleanBoxes.TrueBox, new PropertyChangedCallback(OnValidationEnabledChanged)));

        public static readonly DependencyProperty AllowEmptyProperty =
                 DependencyProperty.Register("AllowEmpty", typeof(bool), typeof(ValidatedTextBox),
                 new FrameworkPropertyMetadata(BooleanBoxes.FalseBox, new PropertyChangedCallback(OnAllowEmptyChanged)));

        public static readonly DependencyProperty ValidationRuleProperty =
                 DependencyProperty.Register("ValidationRule", typeof(TextValidation), typeof(ValidatedTextBox), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValidationRuleChanged)));

        /// <summary>
        /// AddOwner makes this the same routed event as NumericUpDown's, so a handler registered
        /// for that event also receives it from this box.
        /// </summary>
        public static readonly RoutedEvent InvalidValueStateChangedEvent = NumericUpDown.InvalidValueStateChangedEvent.AddOwner(typeof(ValidatedTextBox));

        /// <summary>
        /// The rule writes this text on each validation, and SetErrorTipContent reads it. With no
        /// rule it keeps its previous value, but the text is then valid and the value is not shown.
        /// </summary>
        private string m_errorText;
        /// <summary>
        /// A single tooltip per box is created once and reused, and only its content is rebuilt.
        /// </summary>
        private ToolTip _errorTip;

        static ValidatedTextBox()
        {
            IsEnabledProperty.OverrideMetadata(typeof(ValidatedTextBox), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnIsEnabledChanged)));
            IsReadOnlyProperty.OverrideMetadata(typeof(ValidatedTextBox), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnReadOnlyChanged)));
            VisibilityProperty.OverrideMetadata(typeof(ValidatedTextBox), 
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnVisibilityChanged)));
            
        }

        private static object CoerceIsTextValid(DependencyObject d, object value)
        {
            ValidatedTextBox me = d as ValidatedTextBox;

            if (me.IsEnabled == false)
            {
                return true;
            }
            
            return value;
        }   

        public TextValidation ValidationRule
        {
            get { return (TextValidation)GetValue(ValidationRuleProperty); }
            set { SetValue(ValidationRuleProperty, value); }
        }

        public bool ValidationEnabled
        {
            get { return (bool)GetValue(ValidationEnabledProperty); }
            set { SetValue(ValidationEnabledProperty, value); }
        }

        public bool AllowEmpty
        {
            get { return (bool)GetValue(AllowEmptyProperty); }
            set { SetValue(AllowEmptyProperty, value); }
        }

        public bool IsTextValid
        {
            get { return (bool)GetValue(IsTextValidProperty); }

            private set { SetValue(IsTextValidPropertyKey, value); }
        }

        public ValidatedTextBox()
        {
            _errorTip = new ToolTip();
            TextChanged += new TextChangedEventHandler(ValidatedTextBox_TextChanged);
            // Hidden boxes are forced valid, so becoming visible again must recheck the text.
            IsVisibleChanged += (sender, e) =>
            {
                ValidateData(); 
            };
            // Focus only reopens the tip for text that is already invalid. ValidateData opens the
            // tip itself only when the box has focus, so an unfocused invalid box waits for this
            // handler.
            GotFocus += (sender, e) =>
            {
                if (!IsTextValid)
                {
                    _errorTip.IsOpen = true;
                }
            };
            LostFocus += ValidatedTextBox_LostFocus;
            _errorTip.IsOpen = false;
        }

        private void ValidatedTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as ValidatedTextBox)._errorTip.IsOpen = false;
        }

        public event EventHandler<InvalidValueStateChangedEventArgs> InvalidValueStateChanged
        {
            add { AddHandler(InvalidValueStateChangedEvent, value); }
            remove { RemoveHandler(InvalidValueStateChangedEvent, value); }
        }

        /// <summary>
        /// A property-changed callback runs only when the value really changes, so the event fires
        /// once per flip and not on every validation.
        /// </summary>
        private static void OnIsTextValidChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).RaiseEvent(new InvalidValueStateChangedEventArgs());
        }      

        /// <summary>
        /// The old rule is removed as a logical child before the new one is added, so each rule has
        /// this box as Parent only while it is active. The text is then checked again, and a null
        /// rule makes any text valid.
        /// </summary>
        private static void OnValidationRuleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ValidatedTextBox me = sender as ValidatedTextBox;
            if (e.OldValue != null)
            {
                me.RemoveLogicalChild(e.OldValue);
            }

            if (e.NewValue != null)
            {
                me.AddLogicalChild(e.NewValue);
            }

            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnIsHexadecimalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnIsEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnReadOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnValidationEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private static void OnAllowEmptyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ValidatedTextBox).ValidateData();
        }

        private void ValidatedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateData();
        }

        public void ValidateData()
        {
            // Validation that is switched off, design mode, a hidden box and a read-only box all
            // count as valid and close the tip without calling the rule.
            if (!ValidationEnabled ||
                DesignerProperties.GetIsInDesignMode(this) ||
                !IsVisible ||
                IsReadOnly)
            {
                IsTextValid = true;
                _errorTip.IsOpen = false;
                return;
            }

            // The || skips Validate when there is no rule, so m_errorText stays unchanged in that
            // case.
            bool result = ValidationRule == null || ValidationRule.Validate(Text, out m_errorText);
            // Example: with AllowEmpty true, a RangeValidation rule and empty text, the parse
            // fails, but the zero length makes IsTextValid true. The assignment also passes
            // through CoerceIsTextValid, so a disabled box ends up true either way.
            IsTextValid = result || ((Text.Length == 0) && AllowEmpty);
            
            if (IsTextValid)
            {
                _errorTip.IsOpen = false;
            }
            else
            {
                // The content is rebuilt on every failed validation so the message follows the
                // latest result of the rule.
                SetErrorTipContent();

                if (IsFocused)
                {
                    _errorTip.IsOpen = true;
                }
            }

        }

        /// <summary>
        /// The tooltip's own background, padding and border are cleared so that only the
        /// gray-bordered white box built here shows, placed directly under the text box.
        /// </summary>
        private void SetErrorTipContent()
        {
            Border border = new Border () 
            {
                BorderBrush = Brushes.DarkGray,
                BorderThickness = new Thickness (1),
                Background = System.Windows.Media.Brushes.White
            };

            TextBlock errorText = new TextBlock() 
            { 
                Margin = new Thickness(3),
                Text = m_errorText,
                FontStyle = System.Windows.FontStyles.Italic
            };

            border.Child = errorText;

            _errorTip.Content = border;
            _errorTip.Background = System.Windows.Media.Brushes.Transparent;
            _errorTip.Padding = new Thickness(0);
            _errorTip.BorderThickness = new Thickness(0);
            _errorTip.Placement = PlacementMode.Bottom;
            _errorTip.PlacementTarget = this;
        }
    }

}
