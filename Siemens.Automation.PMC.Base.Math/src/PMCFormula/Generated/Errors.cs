/*
 * Counts and logs parse diagnostics: each report is formatted with errMsgFormat as line, column
 * and text, written to the log at Info level, and counted. The messages themselves are not stored,
 * so count is the only state, and any nonzero value means at least one error was reported.
 */
namespace Siemens.Automation.PMC.Base.Math.PMCFormula.Generated {
    public class Errors {

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public int count = 0;                                                    // number of errors detected
        public string errMsgFormat = "-- line {0} col {1}: {2}"; // 0=line, 1=column, 2=text

        public void SynErr(int line, int col, int n) {
            string s;
            switch (n) {
			case 0: s = "EOF expected"; break;
			case 1: s = "ident expected"; break;
			case 2: s = "number expected"; break;
			case 3: s = "varname expected"; break;
			case 4: s = "float expected"; break;
			case 5: s = "floatcom expected"; break;
			case 6: s = "abs expected"; break;
			case 7: s = "acos expected"; break;
			case 8: s = "asin expected"; break;
			case 9: s = "atan expected"; break;
			case 10: s = "cos expected"; break;
			case 11: s = "cot expected"; break;
			case 12: s = "degrees expected"; break;
			case 13: s = "exp expected"; break;
			case 14: s = "radians expected"; break;
			case 15: s = "round expected"; break;
			case 16: s = "sin expected"; break;
			case 17: s = "sqrt expected"; break;
			case 18: s = "tan expected"; break;
			case 19: s = "\"-\" expected"; break;
			case 20: s = "\"+\" expected"; break;
			case 21: s = "\"*\" expected"; break;
			case 22: s = "\"/\" expected"; break;
			case 23: s = "\"(\" expected"; break;
			case 24: s = "\")\" expected"; break;
			case 25: s = "??? expected"; break;
			case 26: s = "invalid Exp"; break;
			case 27: s = "invalid Literal"; break;
			case 28: s = "invalid Funlit"; break;

			default: s = "error " + n; break;
            }
			logger.Info(string.Format(errMsgFormat, line, col, s));
            count++;
        }

        public void SemErr(int line, int col, int n) {
			logger.Info(string.Format(errMsgFormat, line, col, "error " + n));
            count++;
        }

        public void Error(int line, int col, string s) {
			logger.Info(string.Format(errMsgFormat, line, col, s));
            count++;
        }

        /// <summary>
        /// Logs the text but, unlike the three methods above, does not increase count, so reports
        /// made through it leave the error total unchanged.
        /// </summary>
        public void Exception(string s) {
			logger.Info(s);
        }
    } // Errors
} // end namespace
