// SQL Server stand-in: splits T-SQL text into tokens.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStub
{
    public enum TokKind { Word, QuotedId, String, Number, Var, Op, Semicolon }

    public class Tok
    {
        public TokKind Kind;
        public string Text;    // as written
        public string Value;   // identifier name without brackets, string contents without quotes
        public int Start, End; // offsets in the source text
        public bool Unicode;   // N'...'

        public string Upper => Kind == TokKind.Word ? Text.ToUpperInvariant() : null;
        public bool Is(string word) => Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == TokKind.Op && Text == op;
        public bool IsName => Kind == TokKind.Word || Kind == TokKind.QuotedId;
        public override string ToString() => Text;
    }

    public static class Lexer
    {
        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    // If a block comment is never closed, this loop simply stops at the end of the
                    // text. SQL Server reports error 113 for a missing end comment mark.
                    int depth = 0;
                    do
                    {
                        if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && i + 1 < s.Length && s[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (depth > 0 && i < s.Length);
                    continue;
                }
                int start = i;
                var t = new Tok { Start = start };
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') { t.Unicode = true; i++; }
                    i++;
                    var sb = new StringBuilder();
                    while (true)
                    {
                        if (i >= s.Length) throw new TsqlException(105, 15, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'')
                        {
                            if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++; break;
                        }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TokKind.String; t.Value = sb.ToString();
                }
                else if (c == '[' || c == '"')
                {
                    // Double quotes always delimit an identifier here. SQL Server treats them as
                    // string quotes when QUOTED_IDENTIFIER is OFF.
                    char close = c == '[' ? ']' : '"';
                    i++;
                    var sb = new StringBuilder();
                    while (true)
                    {
                        if (i >= s.Length) throw new TsqlException(105, 15, "Unclosed quotation mark after the identifier '" + sb + "'.");
                        if (s[i] == close)
                        {
                            if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++; break;
                        }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TokKind.QuotedId; t.Value = sb.ToString();
                }
                else if (c == '@')
                {
                    i++;
                    if (i < s.Length && s[i] == '@') i++;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    t.Kind = TokKind.Var;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    }
                    else
                    {
                        while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                        {
                            i++;
                            if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
                            while (i < s.Length && char.IsDigit(s[i])) i++;
                        }
                    }
                    t.Kind = TokKind.Number;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < s.Length && (IsWordChar(s[i]) || s[i] == '#')) i++;
                    t.Kind = TokKind.Word;
                }
                else if (c == ';') { i++; t.Kind = TokKind.Semicolon; }
                else
                {
                    // Only these pairs become one operator token, so T-SQL's %=, &=, |= and ^= are
                    // each split into two Op tokens.
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>"
                        || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "||") i += 2;
                    else i++;
                    t.Kind = TokKind.Op;
                }
                t.End = i;
                t.Text = s.Substring(start, i - start);
                if (t.Kind == TokKind.Word || t.Kind == TokKind.Var) t.Value = t.Text;
                list.Add(t);
            }
            return list;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';
    }

    /// <summary>An error to report to the client with a SQL Server error number.</summary>
    public class TsqlException : Exception
    {
        public int Number;
        public byte Severity;
        public byte State = 1;
        public bool AbortsBatch;
        public bool RolledBack;
        public TsqlException(int number, byte severity, string message, bool abortsBatch = true) : base(message)
        {
            Number = number; Severity = severity; AbortsBatch = abortsBatch;
        }
    }
}
