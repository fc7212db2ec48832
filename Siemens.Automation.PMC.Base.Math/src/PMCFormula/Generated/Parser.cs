using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Siemens.Automation.PMC.Base.Math.PMCFormula.Generated {

    /// <summary>
    /// Recursive descent parser of the formula grammar:
    ///   PMCMath = Exp EOF.
    ///   Exp     = Term { ("+" | "-") Term }.
    ///   Term    = Factor { ("*" | "/") Factor }.
    ///   Factor  = ["-"] ( Literal | Funlit "(" Exp ")" | "(" Exp ")" ).
    ///   Literal = number | float | floatcom | varname | ident.
    ///   Funlit  = abs | acos | asin | atan | cos | cot | degrees | exp | radians | round | sin | sqrt | tan.
    /// While parsing, buf receives the formula as a C# expression over "vals" and varlist maps
    /// each variable, as written, to its index in vals (in order of first use).
    /// </summary>
    public class Parser {
        const int _EOF = 0;
        const int _ident = 1;
        const int _number = 2;
        const int _varname = 3;
        const int _float = 4;
        const int _floatcom = 5;
        const int _abs = 6;
        const int _tan = 18;
        const int _minus = 19;
        const int _plus = 20;
        const int _times = 21;
        const int _slash = 22;
        const int _lpar = 23;
        const int _rpar = 24;

        static readonly string[] functions = {
            "System.Math.Abs", "System.Math.Acos", "System.Math.Asin", "System.Math.Atan", "System.Math.Cos",
            "PMCMath.Cot", "PMCMath.Degrees", "System.Math.Exp", "PMCMath.Radians", "System.Math.Round",
            "System.Math.Sin", "System.Math.Sqrt", "System.Math.Tan" };

        public Scanner scanner;
        public Errors errors;
        public Token t;    // last recognized token
        public Token la;   // lookahead token

        public StringBuilder buf = new StringBuilder();
        public IDictionary<string, int> varlist = new Dictionary<string, int>();

        public Parser(Scanner scanner) {
            this.scanner = scanner;
            errors = new Errors();
        }

        void SynErr(int n) {
            errors.SynErr(la.line, la.col, n);
        }

        void Get() {
            t = la;
            la = scanner.Scan();
        }

        void Expect(int n) {
            if (la.kind == n) {
                Get();
            } else {
                SynErr(n);
            }
        }

        void Exp() {
            Term();
            while (la.kind == _plus || la.kind == _minus) {
                Get();
                buf.Append(" " + t.val + " ");
                Term();
            }
        }

        void Term() {
            Factor();
            while (la.kind == _times || la.kind == _slash) {
                Get();
                buf.Append(" " + t.val + " ");
                Factor();
            }
        }

        void Factor() {
            if (la.kind == _minus) {
                Get();
                buf.Append("-");
            }
            if (la.kind >= _ident && la.kind <= _floatcom) {
                Literal();
            } else if (la.kind >= _abs && la.kind <= _tan) {
                Funlit();
                Expect(_lpar);
                buf.Append("(");
                Exp();
                Expect(_rpar);
                buf.Append(")");
            } else if (la.kind == _lpar) {
                Get();
                buf.Append("(");
                Exp();
                Expect(_rpar);
                buf.Append(")");
            } else {
                SynErr(26);
                if (la.kind != _EOF) {
                    Get();
                }
            }
        }

        void Literal() {
            switch (la.kind) {
                case _number:
                case _float:
                case _floatcom:
                    Get();
                    string number = t.val.Replace(',', '.');
                    bool percent = number.EndsWith("%");
                    double value = double.Parse(percent ? number.TrimEnd('%') : number, CultureInfo.InvariantCulture);
                    if (percent) {
                        value = value / 100.0;
                    }
                    buf.Append(value.ToString("R", CultureInfo.InvariantCulture) + "D");
                    break;
                case _varname:
                case _ident:
                    Get();
                    int index;
                    if (!varlist.TryGetValue(t.val, out index)) {
                        index = varlist.Count;
                        varlist.Add(t.val, index);
                    }
                    buf.Append("vals[" + index + "]");
                    break;
                default:
                    SynErr(27);
                    break;
            }
        }

        void Funlit() {
            if (la.kind >= _abs && la.kind <= _tan) {
                Get();
                buf.Append(functions[t.kind - _abs]);
            } else {
                SynErr(28);
            }
        }

        public void Parse() {
            la = new Token();
            la.val = "";
            Get();
            Exp();
            Expect(_EOF);
        }
    }
}
