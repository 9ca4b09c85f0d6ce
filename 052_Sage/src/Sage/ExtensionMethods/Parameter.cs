/*
 * Checks arguments passed as alternating name and value pairs, and throws for the first value that
 * is null, using the name before it.
 */
using System;

namespace Sage.ExtensionMethods
{
    public static class Parameter
    {
        public static void EnsureNotNull(params object[] parameters)
        {
            // Only the value slots are checked; a name must be a string only when its value is
            // null, or an ArgumentException is thrown instead.
            for (int i = 0; i < parameters.Length; i += 2)
            {
                if (parameters[i+1] == null)
                {
                    // the key of each pair has to be a string
                    if (parameters[i] as string == null)
                    {
                        throw new ArgumentException("parameters need to be passed as key, value pairs of type string, object");
                    }
                    throw new ArgumentNullException(parameters[i] as string);
                }
            }
        }
    }
}
