/*
 * Admin pages for article types. The pages are a paged list, a create form that receives all types
 * as a dropdown, and a post handler. The handler stores a new type from the form's Name and
 * DisplayOrder, always with status Show, then returns to the list.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MvcPaging;
using EntityModel;
using Services;
using Common;

namespace Heart.Controllers
{
    public class ArticleTypeController : Controller
    {
        //
        // GET: /ArticleType/

        private ArticleTypeService articleTypeService = new ArticleTypeService();
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            // Same page mapping as the other lists: no page or page 0 gives index 0, and page 2
            // gives index 1.
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = articleTypeService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /ArticleType/Create

        public ActionResult Create()
        {
            var list = articleTypeService.GetList();
            ViewData["list"] = new SelectList(list, "Id", "Name");
            return View();
        }

        //
        // POST: /ArticleType/Create

        [HttpPost]
        public ActionResult Create(FormCollection model)
        {
            ArticleType articleType = new ArticleType();
            articleType.Name = WebBase.GetForm("Name");
            articleType.Status = (int)EnumModel.Status.Show;
            articleType.DisplayOrder = WebBase.GetFormInt("DisplayOrder");
            articleTypeService.Create(articleType);
            return RedirectToAction("Index");
        }
    }
}
