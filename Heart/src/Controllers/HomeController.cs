/*
 * Serves views that need no data. Index, Login, Left, Right, Right_Top, Table and Top each only
 * render the view of the same name.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Heart.Controllers
{
    public class HomeController : Controller
    {
        //
        // GET: /Home/

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Login()
        {
            return View();
        }


        public ActionResult Left()
        {
            return View();
        }

        public ActionResult Right()
        {
            return View();
        }

        public ActionResult Right_Top()
        {
            return View();
        }

        public ActionResult Table()
        {
            return View();
        }

        public ActionResult Top()
        {
            return View();
        }

    }
}
