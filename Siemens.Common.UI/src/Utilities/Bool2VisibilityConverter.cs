/*
 * Maps a bound value to one of two Visibility values, TrueCase or FalseCase, using the check named
 * by the binding's ConverterParameter. An unset value, an unknown check and every input that fails
 * its check give FalseCase. Any exception thrown by a check becomes null through
 * OneSidedConverter. Both properties default to Visibility.Visible, the enum's zero value, so both
 * must be set for the two outcomes to differ.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Globalization;
using System.Collections;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// Converts a bool value to visibility enum.
    /// Null checks as well as string check are also possible
    /// </summary>
    public class Bool2VisibilityConverter : OneSidedConverter
    {
        /// <summary>
        /// Visibility to be returned in case the check returns false
        /// </summary>
        public Visibility FalseCase { get; set; }

        /// <summary>
        /// Visibility to be returned in case the check returns true.
        /// </summary>
        public Visibility TrueCase { get; set; }

        protected override object InternalConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == DependencyProperty.UnsetValue)
            {
                return FalseCase;
            }
            // A missing parameter, or one of another type such as a plain string, falls back to
            // TrueCheck.
            VisibilityChecks check = VisibilityChecks.TrueCheck;
            if (parameter != null && parameter is VisibilityChecks)
            {
                check = (VisibilityChecks)parameter;
            }

            switch (check)
            {
                case VisibilityChecks.NotNullCheck:
                    if (value != null)
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.NullCheck:
                    if (value == null)
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.TrueCheck:
                    // Convert.ToBoolean turns null into false, any nonzero number into true, and
                    // the strings "True" and "False" into their values regardless of case. Other
                    // strings throw, which makes the base class return null.
                    if (System.Convert.ToBoolean(value))
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.FalseCheck:
                    if (!System.Convert.ToBoolean(value))
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.StringEmptyCheck:
                    // Convert.ToString turns null into an empty string, so null counts as empty
                    // here. Other values are checked through their text: 0 becomes "0", which is
                    // not empty.
                    if (string.IsNullOrEmpty(System.Convert.ToString(value)))
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.StringNotEmptyCheck:
                    if (string.IsNullOrEmpty(System.Convert.ToString(value)))
                    {
                        return FalseCase;
                    }
                    else
                    {
                        return TrueCase;
                    }
                case VisibilityChecks.NotEmptyCheck:
                    // Only an ICollection is counted. A null value or an enumerable that is not an
                    // ICollection gives FalseCase both here and in EmptyCheck, so neither check
                    // comes out true for such values.
                    ICollection collection = value as ICollection;
                    if (collection == null)
                    {
                        return FalseCase;
                    }
                    else if (collection.Count > 0)
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                case VisibilityChecks.EmptyCheck:
                    ICollection mycollection = value as ICollection;
                    if (mycollection == null)
                    {
                        return FalseCase;
                    }
                    else if (mycollection.Count == 0)
                    {
                        return TrueCase;
                    }
                    else
                    {
                        return FalseCase;
                    }
                default:
                    return FalseCase;
            }
        }
    }

}
