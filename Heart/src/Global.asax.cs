/*
 * Sets up the application at start. It registers areas, a global HandleErrorAttribute and one
 * default route, then points DataDirectory at the folder named in SHOP_DATA when that is set. At
 * the end of each request, it asks DbContextHelper to dispose the current database context.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Heart
{
    // 注意: 若要启用 IIS6 或 IIS7 经典模式的 URL 重写, 
    // 请访问 http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // An empty path maps to Home/Index, and id is optional, so /Product/Index matches
            // without one.
            routes.MapRoute(
                "Default", // 路由名称
                "{controller}/{action}/{id}", // 带有参数的 URL
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // 参数默认值
            );

        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);

            // The start script names the folder that holds the database in SHOP_DATA.
            string dataDirectory = Environment.GetEnvironmentVariable("SHOP_DATA");
            // When SHOP_DATA is unset or empty, DataDirectory keeps its default. Connection
            // strings that use |DataDirectory| resolve through this value.
            if (!string.IsNullOrEmpty(dataDirectory))
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            }
        }

        protected void Application_EndRequest()
        {
            // Runs after every request, so the database context DbContextHelper holds for that
            // request is released before the next one.
            Services.DbContextHelper.DisposeCurrentDbContext();
        }
    }
}
