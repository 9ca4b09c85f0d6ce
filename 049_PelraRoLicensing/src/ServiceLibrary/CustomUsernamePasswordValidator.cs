using PelraRo.Licensing.ServiceLibrary.Internal;
using System.IdentityModel.Selectors;

namespace PelraRo.Licensing.ServiceLibrary
{
    /// <summary>
    /// A custom validator to allow the loading of an embedded assembly that performs the validation
    /// using an assembly resolve Event as their are issues with loading
    /// dlls at runtime when using WSHttpBindings - it is only able to load the first
    /// dll in the Trusted Path and cannot then load any extras.
    /// </summary>
    internal sealed class CustomUsernamePasswordValidator : UserNamePasswordValidator
    {
        /// <summary>
        /// This custom validator will explicitly load the PelraRo.Licensing.CredentialsValidator.dll embedded within the
        /// Licensing Service DLL when it is first accessed this fixes the issue with loading assembly within a TrustedPath
        /// when using a WSHttpBinding as described above.
        /// </summary>
        /// <param name="userName">The username of the licensing.service file</param>
        /// <param name="password">The password of the licensing.service file</param>
        public override void Validate(string userName, string password)
        {
            Sage.Diagnostics.VerboseTrace.WriteLine(this, "invoked");

            // Loading happens on every validation, not just the first, so any caching has to live
            // inside CredentialsValidatorAssembly.Load.
            var credentialsValidator = CredentialsValidatorAssembly.Load();
            // GetType returns null if the type is missing, which makes the next line throw
            // NullReferenceException and fail the login.
            var credentialValidationType = credentialsValidator.GetType("PelraRo.Licensing.EmbeddedCredentialsValidator");

            // The target must be a public static Validate(string, string). Rejection is signalled
            // by an exception, and any exception it throws reaches WCF wrapped in
            // TargetInvocationException.
            credentialValidationType.InvokeMember("Validate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { userName, password });
        }
    }
}
