namespace Sage.ServiceProcess
{
    using Sage.ExtensionMethods;

    using ServiceProcess;

    /// <summary>
    /// Service Control
    /// </summary>
    public static class SerivceControl
    {
        #region Enums

        /// <summary>The startup mode.</summary>
        public enum StartupMode
        {
            /// <summary>The automatic.</summary>
            Automatic = 0,

            /// <summary>The manual.</summary>
            Manual = 1,

            /// <summary>The delayed.</summary>
            Delayed = 2,

            /// <summary>The disabled.</summary>
            Disabled = 3,
        }

        #endregion Enums

        #region Public Methods and Operators

        /// <summary>
        /// Reserved for installing the specified service; performs no action.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="description">Description of the service.</param>
        /// <param name="mode">The startup mode.</param>
        /// <param name="account">The account.</param>
        /// <param name="password">The password.</param>
        /// <param name="executablePath">The executable path.</param>
        /// <param name="arguments">Any command line arguments.</param>
        /// <param name="prerequisiteServices">The service pre-requisites for this service.</param>
        public static void Install(string serviceName, string description, StartupMode mode, string account, string password, string executablePath, string[] arguments, string[] prerequisiteServices)
        {
        }

        /// <summary>
        /// Reserved for uninstalling the specified service; performs no action.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Uninstall(string serviceName)
        {
        }

        /// <summary>
        /// Reserved for reinstalling the specified service; performs no action.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="description">Description of the service.</param>
        /// <param name="mode">The startup mode.</param>
        /// <param name="account">The account.</param>
        /// <param name="password">The password.</param>
        /// <param name="executablePath">The executable path.</param>
        /// <param name="arguments">Any command line arguments.</param>
        /// <param name="prerequisiteServices">The service pre-requisites for this service.</param>
        public static void Reinstall(string serviceName, string description, StartupMode mode, string account, string password, string executablePath, string[] arguments, string[] prerequisiteServices)
        {
        }

        /// <summary>
        /// Reserved for determining whether the specified service is installed.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>Always returns false.</returns>
        public static bool IsServiceInstalled(string serviceName)
        {
            // This returns false for any name, so callers always see the service as not installed.
            return false;
        }

        /// <summary>Reserved for setting the startup mode; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="mode">The startup mode.</param>
        public static void SetStartupMode(string serviceName, StartupMode mode)
        {
        }

        /// <summary>Reserved for starting the specified service; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Start(string serviceName)
        {
        }

        /// <summary>Reserved for stopping the specified service; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Stop(string serviceName)
        {
        }

        /// <summary>Reserved for restarting the specified service; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Restart(string serviceName)
        {
        }

        /// <summary>Reserved for pausing the specified service; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Pause(string serviceName)
        {
        }

        /// <summary>Reserved for continuing the specified paused service; performs no action.</summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Continue(string serviceName)
        {
        }

        #endregion Public Methods and Operators
    }
}
