/*
 * Wires the application's dependency-injection container. Add100Contractor registers the service
 * interfaces, then the repository interfaces, then configuration and the logger. A logger and a
 * configuration instance are also exposed as static fields, so code that runs before the container
 * exists can use them. The container's ILogger registration hands back that same static logger.
 */
using NorveTor.WebApi.Configuration;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Services;
using NorveTor.WebApi.Core.Telemetry;
using NorveTor.WebApi.Infrastructure.Repositories.SQL;
using NorveTor.WebApi.Infrastructure.Services;
using Unity;
using Unity.Lifetime;

namespace NorveTor.WebApi.Helpers
{
    public static class UnityHelper
    {
        /// <summary>
        /// Created when the type initializes and shared, because GetLogImplementation returns this
        /// instance for every ILogger resolution.
        /// </summary>
        public static readonly ILogger PreUnityLogger = new SageLogService();
        /// <summary>
        /// A separate instance from the ApiConfiguration registered below, which the container
        /// creates on each resolution.
        /// </summary>
        public static readonly IConfiguration Configuration = new ApiConfiguration();

        public static void Add100Contractor(this IUnityContainer container)
        {
            container.RegisterServices();
            container.RegisterRepositories();
            container.RegisterMisc();
        }

        private static void RegisterServices(this IUnityContainer container)
        {
            // RegisterType with no lifetime manager gives Unity's default transient lifetime, a
            // new instance per resolution.
            container.RegisterType<IJobService, JobService>();
            container.RegisterType<ICostCodeService, CostCodeService>();
            container.RegisterType<IEmployeeService, EmployeeService>();
            container.RegisterType<IEquipmentService, EquipmentService>();
            container.RegisterType<ITimeCardService, TimeCardService>();
            container.RegisterType<IRSVPService, RSVPService>();
            container.RegisterType<IIdentityService, IdentityService>();
            container.RegisterType<ISettingsService, SettingsService>();
            container.RegisterType<ITimeOffSettingsService, TimeOffSettingsService>();
            container.RegisterType<IEULAService, EULAService>();
            container.RegisterType<ILegaleseService, LegaleseService>();
            container.RegisterType<IFieldReportHeaderService, FieldReportHeaderService>();
            container.RegisterType<IOrderService, OrderService>();
            container.RegisterType<ICertificationService, CertificationService>();
            // ContainerControlledLifetimeManager makes the licensing service a single instance per
            // container, unlike the other registrations here.
            container.RegisterType<ILicensingService, Infrastructure.Services.LicensingService>(new ContainerControlledLifetimeManager());
            // Telemetry resolves to NoOpTelemetryClient, so controllers receive that client for
            // TrackEvent.
            container.RegisterType<ITelemetryClient, NoOpTelemetryClient>();
        }

        private static void RegisterRepositories(this IUnityContainer container)
        {
            // Repositories also use the default transient lifetime.
            container.RegisterType<IJobRepository, JobRepository>();
            container.RegisterType<ICostCodeRepository, CostCodeRepository>();
            container.RegisterType<IEmployeeRepository, EmployeeRepository>();
            container.RegisterType<IEquipmentRepository, EquipmentRepository>();
            container.RegisterType<ITimeCardRepository, TimeCardRepository>();
            container.RegisterType<IRSVPRepository, RSVPRepository>();
            container.RegisterType<IIdentityRepository, IdentityRepository>();
            container.RegisterType<ISettingsRepository, SettingsRepository>();
            container.RegisterType<ITimeOffSettingsRepository, TimeOffSettingsRepository>();
            container.RegisterType<IFieldReportHeaderRepository, FieldReportHeaderRepository>();
            container.RegisterType<IOrderRepository, OrderRepository>();
            container.RegisterType<IEULARepository, EULARepository>();
            container.RegisterType<ILegaleseRepository, LegaleseRepository>();
            container.RegisterType<ICertificationRepository, CertificationRepository>();
        }

        private static void RegisterMisc(this IUnityContainer container)
        {
            container.RegisterType<IConfiguration, ApiConfiguration>();
            // This is a factory rather than a type registration, so the container returns
            // PreUnityLogger instead of constructing a new logger.
            container.RegisterFactory<ILogger>(GetLogImplementation);
        }

        public static ILogger GetLogImplementation(IUnityContainer container)
        {
            return PreUnityLogger;
        }
    }
}
