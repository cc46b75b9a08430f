/*
 * On start, registers the global filters and one route, controller/action/id, which defaults to
 * Home/Index with an optional id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace DienChanV1
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
