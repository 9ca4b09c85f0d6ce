using System.Web.Http;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Helpers;
using Unity;

namespace NorveTor.WebApi
{
    /// <summary>
    /// Sets up the API when the host starts it: the controllers and their services come from the
    /// Unity container, the routes from the controllers' Route attributes, and no endpoint answers
    /// without the API licence.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            var container = new UnityContainer();
            container.Add100Contractor();
            config.DependencyResolver = new UnityResolver(container);

            config.MapHttpAttributeRoutes();

            config.Filters.Add(new LicenseAttribute());
        }
    }
}
