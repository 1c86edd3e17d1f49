/*
 * Registers one default route at startup, so a bare URL reaches BookController.List and the id
 * segment may be left out.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Library.Presentation
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Book", action = "List", id = UrlParameter.Optional });
        }
    }
}
