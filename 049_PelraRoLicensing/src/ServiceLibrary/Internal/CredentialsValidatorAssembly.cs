/*
 * Reads the validator assembly's bytes from a manifest resource of this assembly and loads them
 * with Assembly.Load(byte[]). The result is cached in a static field, so after the first
 * successful call, every call returns the same Assembly without opening the resource again.
 */
using System;
using System.IO;
using System.Reflection;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Loads the credentials validator assembly embedded in this assembly, once.
    /// </summary>
    internal static class CredentialsValidatorAssembly
    {
        private const string ResourceName = "PelraRo.Licensing.CredentialsValidator.dll";
        /// <summary>
        /// Stays null until a Load call succeeds.
        /// </summary>
        private static Assembly _assembly;

        public static Assembly Load()
        {
            if (_assembly == null)
            {
                using (Stream stream = typeof(CredentialsValidatorAssembly).Assembly.GetManifestResourceStream(ResourceName))
                {
                    // A missing resource throws before _assembly is set, so each later call looks
                    // for the resource again.
                    if (stream == null)
                        throw new InvalidOperationException(ResourceName + " is not embedded; no credentials can be validated.");
                    byte[] raw = new byte[stream.Length];
                    stream.Read(raw, 0, raw.Length);
                    _assembly = Assembly.Load(raw);
                }
            }
            return _assembly;
        }
    }
}
