/*
 * Turns a message template into a regular expression: each parameter swaps its placeholder for a
 * named capture group, and the text that group matches later fills Value.
 */
using System;

namespace NorveTor.SQL.Exceptions
{
    public class Parameter
    {
        public string Name;
        public string Pattern;
        public string Value = string.Empty;

        public string RegExPattern = @"[A-Za-z0-9\-\ _\.\:]+";

        public Parameter(string name, string pattern)
        {
            Name = name;
            Pattern = pattern;
        }

        public Parameter(string name, string pattern, string regex)
        {
            Name = name;
            Pattern = pattern;
            RegExPattern = regex;
        }

        /// <summary>
        /// Parse the template for the this parameter's pattern, by replacing it with its regular expression.
        /// </summary>
        public string Parse(string template)
        {
            // Only the first occurrence of the placeholder is replaced, so repeated placeholders
            // bind to parameters in order; e.g. "SAGE ERROR %d" becomes "SAGE ERROR
            // (?<ErrorType>...)".
            return template.Substring(0, template.IndexOf(Pattern)) + @"(?<" + Name + @">" + RegExPattern + @")" + template.Substring(template.IndexOf(Pattern) + Pattern.Length);
        }
    }

    public class Integer : Parameter
    {
        public Integer(string name)
            : base(name, "%d")
        {
        }
    }
}
