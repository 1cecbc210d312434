/*
 * Admin pages for product categories: a paged list, a create form with all categories as a
 * dropdown, and a post handler. The handler saves an optional picture under ~/upload/category/,
 * then stores a Category from the form fields, always with status Show. ParentCategoryId is read
 * from the form as an integer.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Services;
using EntityModel;
using MvcPaging;
using Common;

namespace Heart.Controllers
{
    public class CategoryController : Controller
    {
        //
        // GET: /Category/

        private CategoryService categoryService = new CategoryService();
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = categoryService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /Category/Create

        public ActionResult Create()
        {
            var list = categoryService.GetList();
            ViewData["list"] = new SelectList(list, "Id", "Name");
            return View();
        }

        //
        // POST: /Category/Create

        [HttpPost]
        public ActionResult Create(FormCollection model)
        {
            HttpPostedFileBase PictureUrl = Request.Files["PictureUrl"];
            string _savePath = "";
    
            // A zero-length upload skips the save and the category is still created. A rejected
            // extension returns a plain-text message, and no category is stored.
            if (PictureUrl.ContentLength > 0)
            {
                if (!PictureUrl.IsAllowedExtension())
                {
                    return Content("格式不正确！");
                }
                _savePath = Server.MapPath("~/upload/category/");

                PictureUrl.SaveAs(_savePath + System.IO.Path.GetFileName(PictureUrl.FileName));
            }

            Category category = new Category();
            category.Name = WebBase.GetForm("Name");
            category.Status = (int)EnumModel.Status.Show;
            category.MetaKeywords = WebBase.GetForm("MetaKeywords");
            category.DisplayOrder = WebBase.GetFormInt("DisplayOrder");
            category.MetaDescription = WebBase.GetForm("MetaDescription");
            category.ParentCategoryId = WebBase.GetFormInt("ParentCategoryId");
            // PictureUrl keeps only the bare name of the file written above, for example cat.jpg,
            // not its folder.
            category.PictureUrl = System.IO.Path.GetFileName(PictureUrl.FileName);
            categoryService.Create(category);
            return RedirectToAction("Index");
        }

    }
}
