/*
 * Defines a Parameter subclass whose constructors pass the name, pattern and optional regex
 * straight through to the base class.
 */
namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class StringParameter : Parameter
    {
        /// <summary>
        /// When no pattern is given, the base class receives a fixed default pattern string.
        /// </summary>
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
