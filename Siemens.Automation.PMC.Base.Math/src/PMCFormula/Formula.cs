/*
 * Parses one-line arithmetic formulas into C# expression text and turns a set of them into the
 * source of one class. SetFormula runs Scanner and Parser over the input, keeps the parser's
 * translated buffer, and records the variables it found with one outer bracket pair stripped.
 * GenerateSourceCode wraps each formula's translation as a case of a CalcByID switch keyed by
 * formulaID, inside a class named Calculator that implements ICalculatorPlugIn. FormulaManager
 * compiles that text and loads the class named by GENERATED_CLASSNAME. The static function table
 * is shared by all instances.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Siemens.Automation.PMC.Base.Math.PMCFormula.Generated;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using log4net;

namespace Siemens.Automation.PMC.Base.Math.PMCFormula {
  
    /// <summary>
    /// A formula represents a one line calculation program like "1+2" or "(2 + 4)*6"
    /// Each Formula is analysed according to the grammar rules
    /// defined in the file PMCMath.ATG
    /// </summary>
    [Serializable]
    public class Formula : ICloneable {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A Formula built with the parameterless constructor is never parsed and keeps these
        /// defaults, so in generated code it becomes case 0 returning 0.
        /// </summary>
        private string originalFormula = "0";
        private string translatedFormula = "0";

        /// <summary>
        /// Becomes the case label in the generated switch, so IDs passed together to
        /// GenerateSourceCode must be distinct; two formulas with the same ID give duplicate case
        /// labels, and the C# compiler rejects the source.
        /// </summary>
        public int formulaID = 0;

        /// <summary>
        /// Keys are variable names with one outer bracket pair removed; the int values come
        /// unchanged from the parser's variable list.
        /// </summary>
        private IDictionary<string, int> variables = new Dictionary<string, int>();
        /// <summary>
        /// Maps each stripped variable name back to the name exactly as the parser reported it,
        /// brackets included.
        /// </summary>
        private IDictionary<string, string> variablesMap = new Dictionary<string, string>();

        /// <summary>
        /// Static and shared by every Formula; the FunctionList getter hands out this same
        /// SortedList, so entries stay ordered by name and any change made through it is seen by
        /// all callers.
        /// </summary>
        private static IDictionary<string, string> functionList = new SortedList<string, string>();
        public static readonly string GENERATED_CLASSNAME = "Siemens.Automation.PMC.EDI.Math.Calculator";

        static Formula(){
            functionList.Add("abs", "abs()");
            functionList.Add("acos", "acos()");
            functionList.Add("asin", "asin()");
            functionList.Add("atan", "atan()");
            functionList.Add("cos", "cos()");
            functionList.Add("cot", "cot()");
            functionList.Add("degrees", "degrees()");
            functionList.Add("exp", "exp()");
            functionList.Add("radians", "radians()");
            functionList.Add("round", "round()");
            functionList.Add("sin", "sin()");
            functionList.Add("sqrt", "sqrt()");
            functionList.Add("tan", "tan()");
        }

        /// <summary>
        /// Formula set by user, for example "1000 * (35% - [MGS34_Quarter1_Current])"
        /// </summary>
        public string OriginalFormula {
            get {
                return this.originalFormula;
            }
        }

        /// <summary>
        /// All variables which are used in the formula
        /// </summary>
        public IDictionary<string, int> Variables {
            get {
                return this.variables;
            }
            private set {
                this.variables = value;
            }
        }

        public IDictionary<string, string> VariablesMap {
            get {
                return this.variablesMap;
            }
            private set {
                this.variablesMap = value;
            }
        }

        /// <summary>
        /// Creates a new, empty formula which calculates for "0"
        /// </summary>
        public Formula() {}

        /// <summary>
        /// Creates a new formula
        /// </summary>
        /// <param name="fromFormula">for example "1000 * (35% - [MGS34_Quarter1_Current])"</param>
        public Formula(string fromFormula)  {          
            this.SetFormula(fromFormula);
        }

        /// <summary>
        /// Creates a new formula
        /// </summary>
        /// <param name="id">The ID formula</param>
        /// <param name="fromFormula">for example "1000 * (35% - [MGS34_Quarter1_Current])"</param>
        public Formula(int id, string fromFormula): this(fromFormula) {
            this.formulaID = id;
            this.SetFormula(fromFormula);
        }

        /// <summary>
        /// Copies only the ID and the original text and parses that text again, so the translation
        /// and variables are rebuilt rather than copied; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public Formula(Formula from) {
            this.formulaID = from.formulaID;
            this.SetFormula(from.originalFormula);
        }


        public static IDictionary<string, string> FunctionList {
            get { 
            	return functionList; 
            }
        }

        /// <summary>
        /// Builds the whole C# source as one string: a header with usings, namespace and class,
        /// then one CalcByID method, then the closing braces. For formulas with IDs 3 and 7 the
        /// switch holds case 3 and case 7, each returning that formula's translation, plus a
        /// default that throws UnknownFormulaException naming the index. An empty array still
        /// yields source whose switch has only the default, so every call would throw.
        /// </summary>
        public static string GenerateSourceCode(Formula[] formulas) {
            StringBuilder sb = new StringBuilder();
            string namepspace = "Siemens.Automation.PMC.EDI.Math";
            string beginning =
			    "using System;\n" +
                "using Siemens.Automation.PMC.Base.Math;\n" +
                "using Siemens.Automation.PMC.Base.Math.Plugins;\n" +
                "using Siemens.Automation.PMC.Base.Datatypes.Exceptions;\n" +
			    "namespace " + namepspace + "\n" +
			    "{\n" +
			    "\tpublic class Calculator : ICalculatorPlugIn\n" +
				"\t{";
			
			string ending =
			    "\n\t}" +
			    "\n};";
			
			string begin_method = 
			    "\n\t\tpublic double CalcByID(int index, double[] vals)" +
			    "\n\t\t{" +
			    "\n\t\t\tswitch (index)" +
			    "\n\t\t\t{";
			
			string end_method =
			    "\n\t\t\t}" +
				"\n\t\t}" +
			    "\n";
			
			sb.AppendLine(beginning);

			StringBuilder calc_method = new StringBuilder();
			// each formula gets the middle part of method CalcByID()
			 calc_method.Append(begin_method);
			
			foreach(Formula f in formulas) {
			    calc_method.Append("\n\t\t\t\tcase ");
			    calc_method.Append(f.formulaID + ":");
                if(logger.IsDebugEnabled) { logger.Debug("Formula id: " + f.formulaID); } 
			    calc_method.Append("\n\t\t\t\treturn  ");
			    // The translated text is inserted verbatim as a return expression, so it has to be
			    // a valid C# expression inside a method whose parameters are index and vals.
			    calc_method.Append(f.translatedFormula + ";");
			    calc_method.Append("\n\t\t\t\tbreak;");		
			}
			calc_method.Append("\n\t\t\t\tdefault:\n\t\t\t\tthrow new UnknownFormulaException(\"There is no formula with index: \" + index);");		
			calc_method.Append(end_method);

            sb.Append(calc_method);
			sb.AppendLine(ending);
            Console.WriteLine(sb.ToString());
            logger.Info("Generated " + formulas.Length + " formulas.");
			return sb.ToString();
        }

        /// <summary>
        /// Resets all parsed state before parsing, so when the parser reports errors the object is
        /// left with the new original text, an empty translation and no variables, and
        /// FormulaNotValidException is thrown.
        /// </summary>
        public void SetFormula(string inFormula) {
            logger.Info("Parsing formula: " + inFormula);
            this.originalFormula = inFormula;
            this.translatedFormula = string.Empty;
            this.variables.Clear();
            this.variablesMap.Clear();

            Scanner scanner = new Scanner(new MemoryStream(Encoding.Default.GetBytes(inFormula)));
            Parser parser = new Parser(scanner);

            parser.Parse(); // real parsing
        
            // Only the error count is checked; the individual messages are not included in the
            // exception.
            if (parser.errors.count != 0) {
                throw new FormulaNotValidException("The formula '" + inFormula + "' is not valid.");
            }

            this.originalFormula = inFormula;
            this.translatedFormula = parser.buf.ToString();
            this.SetVariablesAndAdjustKeys(parser.varlist);
        }

        /// <summary>
        /// Sets the variables of the formula and stripes the leading and
        /// ending rectangular brackets off the variable name.
        /// 
        /// Example 1: [MGS25_Quarter1_Current] -> MGS25_Quarter1_Current
        /// Example 2: [MGS 25/Quarter/1:Current] -> MGS 25/Quarter/1:Current
        /// </summary>
        /// <param name="varlist"></param>
        protected void SetVariablesAndAdjustKeys(IDictionary<string, int> varlist) {
            // Both dictionaries are rebuilt from scratch; if two raw names strip to the same key,
            // for example "[a]" and "a", the second Add throws ArgumentException.
            this.variables.Clear();
            this.variablesMap.Clear();
            foreach(KeyValuePair<string, int> variable in varlist) {
                string new_key = (string) variable.Key.Clone();
                Strip(ref new_key);
                this.variables.Add(new KeyValuePair<string, int>(new_key, variable.Value));
                this.variablesMap.Add(new_key, variable.Key);
            }
        }

        /// <summary>
        /// Cut one opening "[" and one closing "]" bracket.
        /// 
        /// "[a]" -> "a"
        /// [[[a]]] -> [[a]]
        /// [[a]] -> [a]
        /// [a] -> a
        /// a -> a
        /// </summary>
        /// <param name="ioString"></param>
        public static void Strip(ref string ioString) {
            // Each end is checked on its own, so an unbalanced name loses just its one bracket:
            // "[a" gives "a", and "[]" gives "" after both removals. A null string throws
            // NullReferenceException.
            if(ioString.StartsWith("[")) {
                ioString = ioString.Remove(0, 1);
            }
            if(ioString.EndsWith("]")) {
                ioString = ioString.Remove(ioString.Length-1, 1);               
            }
        }

        /// <summary>
        /// Surrounds the identifier with [].
        /// 
        /// a -> [a]
        /// [a] -> [[a]]
        /// </summary>
        /// <param name="ioString"></param>
        public static void Quote(ref string ioString) {
            // Always adds a pair, even when one is already there, so Strip undoes exactly one
            // Quote: Quote turns "a]" into "[a]]" and Strip brings it back to "a]".
            ioString = ioString.Insert(0, "[");
            ioString = ioString.Insert(ioString.Length, "]");
        }

        /// <summary>
        /// Returns the text representation
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder();
            builder.Append("Original:   '");
            builder.Append(this.originalFormula);
            builder.AppendLine("'");
            builder.Append("Translated: '");
            builder.Append(this.translatedFormula);
            builder.AppendLine("'");
            builder.Append("Variables: (There are ");
            builder.Append(this.variables.Count);
            builder.AppendLine(")");
            foreach(KeyValuePair<string, int> var in this.variables) {
                builder.Append("            '");
                builder.Append(var.Key);
                builder.Append("' -> ");
                builder.AppendLine(var.Value.ToString());
            }
            return builder.ToString();
        }

        #region ICloneable Members

        /// <summary>
        /// Performs a deep copy of this Formula object
        /// </summary>
        /// <returns>the deep copy</returns>
        public object Clone() {
            // The clone starts from the parameterless constructor, so it gets its own
            // dictionaries; filling them entry by entry keeps later edits of either object from
            // reaching the other.
            Formula clone = new Formula();
            clone.originalFormula = (string)this.originalFormula.Clone();
            clone.translatedFormula = (string)this.translatedFormula.Clone();
            clone.formulaID = this.formulaID;
            clone.variablesMap.Clear();
            clone.variables.Clear();

            foreach (KeyValuePair<string, int> variable in this.variables) {
                clone.variables.Add((string)variable.Key.Clone(), variable.Value);
            }
            foreach (KeyValuePair<string, string> item in this.variablesMap) {
                clone.variablesMap.Add((string)item.Key.Clone(), (string)item.Value.Clone());
            }
            return clone;
        }

        #endregion

        /// <summary>
        /// Two formulas are equal when ID and original text match; the translation and the
        /// variables are not compared.
        /// </summary>
        public override bool Equals(object obj) {
            Formula f = obj as Formula;
            if (f == null) {
                return false;
            }

            if (this.formulaID != f.formulaID) { return false; }
            if (this.originalFormula != f.originalFormula) { return false; }

            return true;
        }
    }
}
