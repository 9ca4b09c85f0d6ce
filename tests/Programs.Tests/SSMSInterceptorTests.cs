using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The interceptor warns of the instances where Database Administration's logon trigger is on,
    /// as Server.LimitSQLConnections records them in the shared settings.
    /// </summary>
    public class SSMSInterceptorTests
    {
        [Fact]
        public void InstancesWithTheLogonTriggerAreTheOnesWhereManagementStudioIsDenied()
        {
            // A default instance: a named one's backslash is a folder separator under MONO_IOMAP.
            const string setting = "INTERCEPTORTEST-SageOnlyAppsEnabled";
            var denial = Assembly.Load("SSMSInterceptor").GetType("SSMSInterceptor.Program")
                .GetMethod("ImpendingTriggerExecutionDenial", BindingFlags.Static | BindingFlags.NonPublic);
            Sage.Settings.Shared.SetSetting(setting, "");
            try
            {
                Assert.Contains("INTERCEPTORTEST", (List<string>)denial.Invoke(null, null));
            }
            finally
            {
                Sage.Settings.Shared.ClearSetting(setting);
            }
            Assert.DoesNotContain("INTERCEPTORTEST", (List<string>)denial.Invoke(null, null));
        }
    }
}
