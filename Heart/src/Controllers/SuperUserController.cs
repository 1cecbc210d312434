/*
 * Lists super users page by page with the usual 1-based page mapping. Unlike the other lists, it
 * uses a fixed page size of 2 instead of the configured one.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using EntityModel;
using Services;
using Common;
using MvcPaging;

namespace Heart.Controllers
{
    public class SuperUserController : Controller
    {
        //
        // GET: /SuperUser/

        public ActionResult Index(int? page)
        {
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = superUserService.GetAllList().ToPagedList(currentPageIndex, 2);
            return View(list);
        }


        private SuperUserService superUserService = new SuperUserService();
    }
}
