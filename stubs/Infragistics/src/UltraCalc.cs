// Stand-in for the Infragistics calc manager (a commercial control library that is not served here).
// Only the members that MBString calls: UltraCalcManager.Calculate(string) and UltraCalcValue.Value.
// It evaluates the formula for real: numbers, + - * / ^, postfix % (divide by 100), unary signs,
// parentheses, comparisons (= <> != < > <= >=) and the functions sqrt and abs.
using System;
using System.Globalization;

namespace Infragistics.Win.CalcEngine
{
    public class UltraCalcValue
    {
        public UltraCalcValue() { }
        public UltraCalcValue(object value) { Value = value; }

        /// <summary>The result: a double, or a bool for a comparison.</summary>
        public object Value { get; private set; }
    }
}

namespace Infragistics.Win.UltraWinCalcManager
{
    using Infragistics.Win.CalcEngine;

    public class UltraCalcManager
    {
        /// <summary>Evaluates a formula; throws FormatException on a syntax error.</summary>
        public UltraCalcValue Calculate(string formula)
        {
            var parser = new Parser(formula ?? string.Empty);
            object value = parser.Comparison();
            parser.SkipSpaces();
            if (parser.Pos < parser.Text.Length)
                throw new FormatException("Unexpected '" + parser.Text[parser.Pos] + "' in formula '" + formula + "'.");
            return new UltraCalcValue(value);
        }

        private class Parser
        {
            public readonly string Text;
            public int Pos;

            public Parser(string text) { Text = text; }

            public void SkipSpaces()
            {
                while (Pos < Text.Length && char.IsWhiteSpace(Text[Pos])) Pos++;
            }

            private bool Take(string token)
            {
                SkipSpaces();
                if (string.Compare(Text, Pos, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                Pos += token.Length;
                return true;
            }

            private static double Num(object v)
            {
                if (v is bool) return (bool)v ? 1 : 0;
                return (double)v;
            }

            public object Comparison()
            {
                object left = Additive();
                while (true)
                {
                    string op = Take("<>") ? "<>" : Take("!=") ? "<>" : Take("<=") ? "<=" : Take(">=") ? ">="
                              : Take("=") ? "=" : Take("<") ? "<" : Take(">") ? ">" : null;
                    if (op == null) return left;
                    double a = Num(left), b = Num(Additive());
                    switch (op)
                    {
                        case "=": left = a == b; break;
                        case "<>": left = a != b; break;
                        case "<": left = a < b; break;
                        case ">": left = a > b; break;
                        case "<=": left = a <= b; break;
                        default: left = a >= b; break;
                    }
                }
            }

            private object Additive()
            {
                object left = Term();
                while (true)
                {
                    if (Take("+")) left = Num(left) + Num(Term());
                    else if (Take("-")) left = Num(left) - Num(Term());
                    else return left;
                }
            }

            private object Term()
            {
                object left = Power();
                while (true)
                {
                    if (Take("*")) left = Num(left) * Num(Power());
                    else if (Take("/"))
                    {
                        double divisor = Num(Power());
                        if (divisor == 0) throw new DivideByZeroException("#DIV/0!");
                        left = Num(left) / divisor;
                    }
                    else return left;
                }
            }

            private object Power()
            {
                object left = Unary();
                while (Take("^")) left = Math.Pow(Num(left), Num(Unary()));
                return left;
            }

            private object Unary()
            {
                if (Take("-")) return -Num(Unary());
                if (Take("+")) return Num(Unary());
                object value = Primary();
                while (Take("%")) value = Num(value) / 100;
                return value;
            }

            private object Primary()
            {
                SkipSpaces();
                if (Take("("))
                {
                    object inner = Comparison();
                    Expect(")");
                    return inner;
                }
                if (Take("sqrt(")) return Function(Math.Sqrt);
                if (Take("abs(")) return Function(Math.Abs);
                if (Take("true")) return true;
                if (Take("false")) return false;

                int start = Pos;
                while (Pos < Text.Length && (char.IsDigit(Text[Pos]) || Text[Pos] == '.')) Pos++;
                if (Pos < Text.Length && start < Pos && (Text[Pos] == 'e' || Text[Pos] == 'E'))
                {
                    int mark = Pos++;
                    if (Pos < Text.Length && (Text[Pos] == '+' || Text[Pos] == '-')) Pos++;
                    if (Pos < Text.Length && char.IsDigit(Text[Pos]))
                        while (Pos < Text.Length && char.IsDigit(Text[Pos])) Pos++;
                    else
                        Pos = mark;
                }
                double number;
                if (start == Pos || !double.TryParse(Text.Substring(start, Pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    throw new FormatException("Formula syntax error at position " + start + " in '" + Text + "'.");
                return number;
            }

            private object Function(Func<double, double> f)
            {
                double arg = Num(Comparison());
                Expect(")");
                return f(arg);
            }

            private void Expect(string token)
            {
                if (!Take(token))
                    throw new FormatException("Expected '" + token + "' at position " + Pos + " in '" + Text + "'.");
            }
        }
    }
}
