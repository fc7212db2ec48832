/*
 * Computes a value from two operands and writes it to the owning parameter's value, minimum or
 * maximum. The constructor reads the attributes once, passing each through ReplaceWithPattern, and
 * uses the element's first If expression as the guard. Evaluate resolves each operand either as a
 * literal number or as the Value, MinValue or MaxValue of a named parameter. It then applies one
 * of six operators and stores the result in OpResultF and OpResultS, which
 * ParameterDependencyMaxValue reads after a successful call. GetReferencedNames reports the
 * operand names as the parameters this dependency refers to.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using log4net;
    using System.Globalization;
    using System.Reflection;
    using System.Xml.Linq;
    using Utils;
    using System.Collections.Generic;
    using System;
    using System.Linq;

    /// <summary>
    /// Evaluate normalises FieldA, FieldB, FieldTarg, Corrector and TargetRound in place. After the
    /// first evaluation, these properties can therefore differ from the text read from XML.
    /// </summary>
    internal class ParameterDependencyCalculatedValue
        : ParameterDependencyBase
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        internal string OperandA { get; set; }

        internal string FieldA { get; set; }

        internal string OperandB { get; set; }

        internal string FieldB { get; set; }

        /// <summary>
        /// Guard built from the first If expression of the element. When it is false, Evaluate
        /// writes nothing and still returns true.
        /// </summary>
        internal ParameterDependencyIfExpression If { get; set; }

        internal string FieldTarg { get; set; }

        internal string Operator { get; set; }

        internal string FormatterText { get; set; }

        /// <summary>
        /// Divisor applied to operand A when it is read from a parameter. An empty corrector
        /// becomes "1" at evaluation. For example, a corrector of "1000" turns a parameter value of
        /// 2500 into 2.5.
        /// </summary>
        internal string Corrector { get; set; }

        /// <summary>
        /// Number of decimal places for ADD, SUB, MUL and DIV results. When it is empty, the first
        /// evaluation fills it from the target parameter's absolute scale, and that value is kept
        /// from then on.
        /// </summary>
        internal string TargetRound { get; set; }

        /// <summary>
        /// As a field rather than a local, this keeps the numeric result of the last evaluation
        /// between calls.
        /// </summary>
        double opResultNum = 0;
        internal double OpResultF { get; set; }

        string opResultStr = "";
        internal string OpResultS { get; set; }

        /// <summary>
        /// Accepted operator names. Any other Operator value makes Evaluate log and return false.
        /// </summary>
        internal string[] operators = new string[] { "ADD", "SUB", "MUL", "DIV", "APP", "MAX" };
        /// <summary>
        /// Accepted field selectors. The empty entry and "Value" both mean the parameter's current
        /// value.
        /// </summary>
        internal string[] fields = new string[] { "", "Value", "MinValue", "MaxValue" };

        public ParameterDependencyCalculatedValue(IParameterDependencyItem item, XElement element)
            : base(item)
        {
            OperandA = this.ReplaceWithPattern(element.GetAttributeValue("operandA", ""), "");
            FieldA = this.ReplaceWithPattern(element.GetAttributeValue("fieldA", ""), "");
            OperandB = this.ReplaceWithPattern(element.GetAttributeValue("operandB", ""), "");
            FieldB = this.ReplaceWithPattern(element.GetAttributeValue("fieldB", ""), "");
            FieldTarg = this.ReplaceWithPattern(element.GetAttributeValue("fieldTarg", ""), "");
            Operator = this.ReplaceWithPattern(element.GetAttributeValue("operator", ""), "");
            FormatterText = this.ReplaceWithPattern(element.GetAttributeValue("formatterText", ""), "");
            Corrector = this.ReplaceWithPattern(element.GetAttributeValue("corrector", ""), "");
            TargetRound = this.ReplaceWithPattern(element.GetAttributeValue("targetRound", ""), "");
            // Only the first If expression built from this element is used, and First throws if
            // Create yields none.
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        /// <summary>
        /// Returns null for a missing element, so a caller can pass the result of an optional child
        /// lookup directly, as ParameterDependencyMaxValue does.
        /// </summary>
        internal static ParameterDependencyCalculatedValue Create(ParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyCalculatedValue(item, element);
            }

            return null;
        }

        /// <summary>
        /// Builds one instance per element lazily, and a null sequence yields nothing. Because of
        /// yield, no element is parsed until the result is enumerated.
        /// </summary>
        internal static IEnumerable<ParameterDependencyCalculatedValue> Create(IParameterDependencyItem item, IEnumerable<XElement> elements)
        {
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    yield return new ParameterDependencyCalculatedValue(item, element);
                }
            }
        }

        //  Output text we are evaluating
        // OperandA            OperandB                Operator          Result
        // -----------------------------------------------------------------------
        // "5"                 "6"                     "ADD"            "11"
        // "5" "Value"         "6" "Value"             "ADD"            "11"
        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            IProperty propertyA = null;
            IProperty propertyB = null;
            string strNumA = "";
            string strNumB = "";
            double numA = 0;
            double numB = 0;
            double cor = 0;
            int nTargetRound = 0;

            bool isNumeratedA = false;
            bool isNumeratedB = false;
            bool hasError = false;

            // Default rounding for operands read from a parameter. It is replaced by the
            // parameter's absolute scale when the parameter exists, and a scale of 0 skips
            // rounding.
            int scaleA = 2;
            int scaleB = 2;

            // All reading and writing below runs only when the guard holds.
            if (If.Evaluate(device))
            {

                // Empty or unrecognised field selectors are reset to the empty string, which the
                // branches below treat like "Value".
                if (!(FieldA.IsNotNullOrEmpty()) || !(FieldA.Contains(fields))) FieldA = "";
                if (!(FieldB.IsNotNullOrEmpty()) || !(FieldB.Contains(fields))) FieldB = "";
                if (!(FieldTarg.IsNotNullOrEmpty()) || !(FieldTarg.Contains(fields))) FieldTarg = "";

                // An empty corrector becomes "1", so dividing by cor leaves operand values
                // unchanged.
                if (!Corrector.IsNotNullOrEmpty()) Corrector = "1";

                double.TryParse(Corrector, NumberStyles.Any, CultureInfo.InvariantCulture, out cor);

                // The owning item's parameter receives the result and supplies the default
                // rounding.
                IProperty targetProperty = (IProperty)device.GetParameterSetItem(this.Item.Name);

                if (TargetRound.IsNullOrEmpty())
                {
                    // Example: a target scale of -3 gives TargetRound "3". The value is stored in
                    // the property, so later evaluations skip this step.
                    TargetRound = (Math.Abs(targetProperty.GetScale())).ToString(CultureInfo.InvariantCulture);
                }
                int.TryParse(TargetRound, NumberStyles.Any, CultureInfo.InvariantCulture, out nTargetRound);

                //  OPERAND A --------------------------------
                if (OperandA.IsNotNullOrEmpty())
                {
                    if (FieldA == "" || FieldA == "Value")
                    {
                        // A literal number is used as it is, with no corrector or rounding; for
                        // example, "5" gives numA 5.
                        if (double.TryParse(OperandA.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out numA))
                        {
                            isNumeratedA = true;
                            strNumA = numA.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            propertyA = (IProperty)device.GetParameterSetItem(OperandA);
                            if (propertyA != null) scaleA = Math.Abs(propertyA.GetScale());

                            if (propertyA != null && propertyA.Value.Value != null)
                            {
                                // The parameter's value is parsed from its text, and isNumeratedA
                                // records whether that worked. A failed parse later stops every
                                // operator except APP.
                                isNumeratedA = double.TryParse(propertyA.Value.Value.ToString(), out numA);
                                // Example: value 2500, corrector 1000 and scale 2 give 2.5 after
                                // the division and rounding below.
                                numA = numA / cor;

                                if (scaleA > 0)
                                {
                                    numA = Math.Round(numA, scaleA);
                                }

                                strNumA = numA.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    else
                    {
                        propertyA = (IProperty)device.GetParameterSetItem(OperandA);
                        // After the normalisation above, any selector other than MaxValue reaching
                        // here is MinValue, so the minimum is read. A missing parameter gives
                        // null, which leaves operand A empty and not numeric.
                        float? valTmp = FieldA == "MaxValue" ? propertyA?.MaxValue : propertyA?.MinValue;

                        if(valTmp != null)
                        {
                            // The float is formatted and parsed with the invariant culture to
                            // obtain a double. The result is then divided by the corrector but not
                            // rounded.
                            isNumeratedA = double.TryParse(valTmp.Value.ToString(CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out numA);

                            numA = numA / cor;
                            strNumA = numA.ToString(CultureInfo.InvariantCulture);
                        }   
                    }
                }

                // OPERAND B   ---------------------------------
                if (OperandB.IsNotNullOrEmpty())
                {
                    if (FieldB == "" || FieldB == "Value")
                    {
                        // Operand B follows the same steps as A, except that values read from a
                        // parameter are not divided by the corrector.
                        if (double.TryParse(OperandB.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out numB))
                        {
                            isNumeratedB = true;
                            strNumB = numB.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            propertyB = (IProperty)device.GetParameterSetItem(OperandB);
                            if (propertyB != null) scaleB = Math.Abs(propertyB.GetScale());

                            if (propertyB != null && propertyB.Value.Value != null)
                            {
                                isNumeratedB = double.TryParse(propertyB.Value.Value.ToString(), out numB);

                                if (scaleB > 0)
                                {
                                    numB = Math.Round(numB, scaleB);
                                }

                                strNumB = numB.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    else
                    {
                        propertyB = (IProperty)device.GetParameterSetItem(OperandB);
                        float? valTmp = FieldB == "MaxValue" ? propertyB?.MaxValue : propertyB?.MinValue;

                        if(valTmp != null)
                        {
                            isNumeratedB = double.TryParse(valTmp.Value.ToString(CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out numB);

                            strNumB = numB.ToString(CultureInfo.InvariantCulture);
                        }
                    }
                }

                // An empty or unknown operator is an error. Every numeric operator also needs both
                // operands parsed as numbers, while APP accepts text.
                if (!(Operator.IsNotNullOrEmpty()) || !operators.Contains(Operator))
                {
                    hasError = true;
                }
                else
                {
                    if (Operator != "APP" && !(isNumeratedA && isNumeratedB))
                        hasError = true;

                }
                if (hasError)
                {
                    // The failure is logged only at debug level. The caller sees false, and the
                    // target is left unchanged.
                    s_Logger.DebugFormat("CalculatedValue: Wrong Operator ({0}) or the Operandus is not numeric: A ({1}), B ({2})", Operator, strNumA, strNumB);
                    return false;
                }


                switch (Operator)
                {
                    case "APP":
                        // APP joins the two operand texts with a space, so "5" and "6" give "5 6".
                        // A formatter text has {0}, {1} and {2} replaced by A, B and the joined
                        // text, so "{0} x {1}" gives "5 x 6".
                        opResultStr = strNumA + " " + strNumB;
                        if (FormatterText.IsNotNullOrEmpty())
                        {
                            opResultStr = FormatterText.Replace("{0}", strNumA).Replace("{1}", strNumB).Replace("{2}", opResultStr);
                        }
                        break;
                    case "ADD":
                        // Example: numA 5 and numB 6 with TargetRound 0 give 11.
                        opResultNum = Math.Round(numA + numB, nTargetRound);
                        opResultStr = opResultNum.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "SUB":
                        opResultNum = Math.Round(numA - numB, nTargetRound);
                        opResultStr = opResultNum.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "MUL":
                        opResultNum = Math.Round(numA * numB, nTargetRound);
                        opResultStr = opResultNum.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "DIV":
                        // When numB is 0, no division is done and the result fields are not
                        // updated in this call.
                        if (numB != 0)
                        {
                            opResultNum = Math.Round(numA / numB, nTargetRound);
                            opResultStr = opResultNum.ToString(CultureInfo.InvariantCulture);
                        }
                        break;
                    case "MAX":
                        // MAX is the only numeric result not rounded to TargetRound.
                        opResultNum = Math.Max(numA, numB);
                        opResultStr = opResultNum.ToString(CultureInfo.InvariantCulture);
                        break;
                }

                // Published for callers such as ParameterDependencyMaxValue, which read OpResultF
                // after Evaluate returns true.
                OpResultS = opResultStr;
                OpResultF = opResultNum;

                // APP writes text to the target's value. Numeric results go to the value, MaxValue
                // or MinValue according to FieldTarg, with the bounds narrowed to float.
                if (Operator == "APP")
                    targetProperty.SetValue(opResultStr);
                else if (FieldTarg == "" || FieldTarg == "Value")
                    targetProperty.SetValue(opResultNum);
                else if (FieldTarg == "MaxValue")
                {
                    targetProperty.MaxValue = (float)opResultNum;
                }
                else 
                {
                    targetProperty.MinValue = (float)opResultNum;
                }
            }
            return true;
        }

        /// <summary>
        /// Yields the operand texts as the names this dependency refers to, including literal
        /// numbers such as "5".
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            if (OperandA.IsNotNullOrEmpty())
            {
                yield return OperandA;
            }

            if (OperandB.IsNotNullOrEmpty())
            {
                yield return OperandB;
            }
        }
    }
}
