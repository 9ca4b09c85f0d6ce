using System;

namespace Sage.Diagnostics
{
    /// <summary>
    /// Argument checks used by the licensing and entitlement contracts. Each throws the usual
    /// argument exception, naming the argument and the member (context) that checked it.
    /// </summary>
    public static class ArgumentValidator
    {
        public static void ValidateNonNullReference(Object value, String argumentName, String context)
        {
            if (value == null)
            {
                throw new ArgumentNullException(argumentName, String.Format("{0}: {1} must not be null.", context, argumentName));
            }
        }

        public static void ValidateNonEmptyString(String value, String argumentName, String context)
        {
            ValidateNonNullReference(value, argumentName, context);
            if (value.Length == 0)
            {
                throw new ArgumentException(String.Format("{0}: {1} must not be empty.", context, argumentName), argumentName);
            }
        }

        public static void ValidateIntegerRange(Int32 value, String argumentName, String context, Int32 minimum, Int32 maximum)
        {
            if (value < minimum || value > maximum)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, String.Format("{0}: {1} must be from {2} to {3}.", context, argumentName, minimum, maximum));
            }
        }
    }
}
