using System;
using System.IO;
using System.Text;

namespace Siemens.Automation.PMC.Base.Math.PMCFormula.Generated {

    public class Token {
        public int kind;    // token kind
        public int pos;     // token position in the source text (starting at 0)
        public int col;     // token column (starting at 1)
        public int line;    // token line (starting at 1)
        public string val;  // token value
    }

    /// <summary>
    /// Splits a formula into the terminals numbered as in Errors.SynErr: 0 EOF, 1 ident,
    /// 2 number, 3 varname, 4 float, 5 floatcom, 6..18 the function names, 19..24 the operators
    /// and brackets, 25 anything else. A number may end with "%".
    /// </summary>
    public class Scanner {
        const int maxT = 25;
        const int noSym = 25;

        static readonly string[] keywords = { "abs", "acos", "asin", "atan", "cos", "cot", "degrees", "exp", "radians", "round", "sin", "sqrt", "tan" };
        const string operators = "-+*/()";

        private string text;
        private int pos = 0;

        public Scanner(Stream s) {
            this.text = new StreamReader(s, Encoding.Default).ReadToEnd();
        }

        public Token Scan() {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) {
                pos++;
            }
            Token t = new Token();
            t.pos = pos;
            t.line = 1;
            t.col = pos + 1;
            int start = pos;
            if (pos >= text.Length) {
                t.kind = 0;
                t.val = string.Empty;
                return t;
            }
            char ch = text[pos];
            if (char.IsLetter(ch) || ch == '_') {
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_')) {
                    pos++;
                }
                t.val = text.Substring(start, pos - start);
                int k = Array.IndexOf(keywords, t.val);
                t.kind = k >= 0 ? 6 + k : 1;
            } else if (IsDigit(ch)) {
                t.kind = 2;
                ScanDigits();
                if (pos + 1 < text.Length && (text[pos] == '.' || text[pos] == ',') && IsDigit(text[pos + 1])) {
                    t.kind = text[pos] == '.' ? 4 : 5;
                    pos++;
                    ScanDigits();
                }
                if (pos < text.Length && text[pos] == '%') {
                    pos++;
                }
                t.val = text.Substring(start, pos - start);
            } else if (ch == '[') {
                int end = text.IndexOf(']', pos + 1);
                if (end < 0) {
                    pos = text.Length;
                    t.kind = noSym;
                } else {
                    pos = end + 1;
                    t.kind = 3;
                }
                t.val = text.Substring(start, pos - start);
            } else {
                pos++;
                int o = operators.IndexOf(ch);
                t.kind = o >= 0 ? 19 + o : noSym;
                t.val = ch.ToString();
            }
            return t;
        }

        private static bool IsDigit(char c) {
            return c >= '0' && c <= '9';
        }

        private void ScanDigits() {
            while (pos < text.Length && IsDigit(text[pos])) {
                pos++;
            }
        }
    }
}
