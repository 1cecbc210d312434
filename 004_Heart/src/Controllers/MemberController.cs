using System;
using System.Web;
using System.Web.Mvc;

namespace Heart.Controllers
{
    public class MemberController : Controller
    {
        //
        // GET: /Member/

        public ActionResult Index()
        {
            return View();
        }

        //
        // GET: /Member/Register

        public ActionResult Register()
        {
            return View();
        }
    }
}
