/*
 * A binding converter that applies one arithmetic operation with a fixed Operand to a value that
 * reads as a number, clamps the result at Min, and undoes the operation on the way back. Values
 * are read through ToString and double.TryParse, so strings and any numeric type work, and the
 * result is always a double. Four static instances cover plus one, minus one, times two and
 * halved. They are shared objects, so changing their properties affects every binding that uses
 * them. ProvideValue returns the instance itself, which lets XAML use it as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Diagnostics;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// IValueConverter class to calculate some well known cases
    /// 
    /// The Operand property defines the factor for the calculation.
    ///  
    /// </summary>
    public sealed class ArithmeticConverter :
        MarkupExtension,
        IValueConverter
    {
        public static ArithmeticConverter PlusOne { get; private set; }
        public static ArithmeticConverter MinusOne { get; private set; }
        public static ArithmeticConverter MultiplyByTwo { get; private set; }
        public static ArithmeticConverter DivideByTwo { get; private set; }

        static ArithmeticConverter()
        {
            PlusOne = new ArithmeticConverter() {Operator = "+", Operand = 1 };
            MinusOne = new ArithmeticConverter() {Operator = "-", Operand = 1 };
            MultiplyByTwo = new ArithmeticConverter() {Operator = "*", Operand = 2 };
            DivideByTwo = new ArithmeticConverter() {Operator = "/", Operand = 2 };
        }

        /// <summary>
        /// Operand for calculation
        /// </summary>
        public double Operand { get; set; }
        /// <summary>
        /// Operator for the calculation
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// Minimum return value of the calculation
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// A new instance has Min 0, Operand 0 and no Operator, and Convert leaves the target
        /// unchanged until an Operator is set.
        /// </summary>
        public ArithmeticConverter()
        {
            this.Min = 0;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(this.Operator)
            && value != null)
            {
                double valueToCalculate;
                double retval = 0;
                // Both ToString and TryParse use the current culture, so a double value makes the
                // round trip through text. Input that does not parse gives Binding.DoNothing.
                if (double.TryParse(value.ToString(), out valueToCalculate))
                {
                    switch (this.Operator)
                    {
                        case "+":
                            retval = valueToCalculate + this.Operand;
                            break;
                        case "-":
                            retval = valueToCalculate - this.Operand;
                            break;
                        case "*":
                            retval = valueToCalculate * this.Operand;
                            break;
                        case "/":
                            retval = valueToCalculate / this.Operand;
                            break;
                        // An unknown operator leaves retval at 0, so the result becomes
                        // Math.Max(Min, 0), which is 0 with the default Min.
                        default:
                            Trace.WriteLine("Unexpected operator: " + this.Operator);
                            break;
                    }

                    // The clamp applies after every operator: MinusOne turns 0 into -1, which is
                    // clamped back to 0. A lower Min allows negative results.
                    return Math.Max(this.Min, retval);
                }
            }
            return Binding.DoNothing;
        }

        /// <summary>
        /// The inverse is applied without clamping. DivideByTwo maps 100 to 50 and back from 50 to
        /// 100, but MinusOne's clamped 0 goes back to 1, not to the original 0. A null Operator
        /// falls to the default branch and gives Binding.DoNothing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double inputValue;
            if (value != null && double.TryParse(value.ToString(), out inputValue))
            {
                switch (this.Operator)
                {
                    case "+":
                        return inputValue - this.Operand;
                    case "-":
                        return inputValue + this.Operand;
                    case "*":
                        return inputValue / this.Operand;
                    case "/":
                        return inputValue * this.Operand;
                    default:
                        Trace.WriteLine("Unexpected operator: " + this.Operator);
                        break;
                }
            }
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
