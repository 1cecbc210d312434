/*
 * Admin pages for methods: a paged list, an empty create form, and a post handler that stores a
 * Method from the form's Name and Contents before returning to the list.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EntityModel;
using Services;
using MvcPaging;
using Common;

namespace Heart.Controllers
{
    public class MethodController : Controller
    {
        //
        // GET: /Method/

        private MethodService methodService = new MethodService();
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = methodService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /Method/Create

        public ActionResult Create()
        {
            return View();
        }

        //
        // POST: /Method/Create

        [AcceptVerbs("POST"), ActionName("Create"), ValidateInput(false)]
        public ActionResult Create(FormCollection collection)
        {
            // Request validation is off for this post, so markup in Contents is accepted. The
            // markup is HTML-encoded before storage, so <b> is saved as &lt;b&gt; and shows as
            // literal text.
            ValidateRequest = false;
            Method method = new Method();
            method.Name = WebBase.GetForm("Name");
            method.Contents = Server.HtmlEncode(WebBase.GetForm("Contents"));
            methodService.Create(method);
            return RedirectToAction("Index");
        }
    }
}
