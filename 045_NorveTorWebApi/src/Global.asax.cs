using System.Web;
using System.Web.Http;

namespace NorveTor.WebApi
{
    /// <summary>
    /// The application IIS starts (Global.asax).
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
