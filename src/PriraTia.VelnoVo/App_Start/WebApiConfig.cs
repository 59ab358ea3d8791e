/*
 * Registers one Web API route under api/, where the URL names both the controller and the action
 * and a trailing id is optional.
 */
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute(
                "ControllersApi",
                "api/{controller}/{action}/{id}",
                new { id = RouteParameter.Optional }
            );
        }
    }
}
