namespace NorveTor.SQL.Exceptions
{
    /// <summary>
    /// A string placeholder in a message template; "%.*ls" (as it reads once the template's
    /// asterisks are escaped) unless another pattern is given.
    /// </summary>
    public class StringParameter : Parameter
    {
        public StringParameter(string name)
            : base(name, @"%.\*ls")
        {
        }

        public StringParameter(string name, string pattern)
            : base(name, pattern)
        {
        }

        public StringParameter(string name, string pattern, string regex)
            : base(name, pattern, regex)
        {
        }
    }
}
