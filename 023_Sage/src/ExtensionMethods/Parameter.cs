namespace Sage.ExtensionMethods
{
    using System;

    /// <summary>
    /// Parameter Validation
    /// </summary>
    public static class Parameter
    {
        #region Public Methods and Operators

        /// <summary>Ensures the parameter is NOT null.  Throws an ArgumentNullException if the parameter IS null.</summary>
        /// <param name="parameters">The parameters.</param>
        public static void EnsureNotNull(params object[] parameters)
        {
            // Arguments alternate between a name and a value, for example EnsureNotNull("path",
            // path, "name", name).
            for (var i = 0; i < parameters.Length; i += 2)
            {
                if (parameters[i + 1] == null)
                {
                    // The name must be a string, because it becomes the parameter name of the
                    // ArgumentNullException.
                    if (!(parameters[i] is string))
                    {
                        throw new ArgumentException("parameters need to be passed as key, value pairs of type string, object");
                    }

                    throw new ArgumentNullException(parameters[i] as string);
                }
            }
        }

        #endregion Public Methods and Operators
    }
}
