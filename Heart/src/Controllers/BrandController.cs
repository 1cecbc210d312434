/*
 * Admin pages for brands: a paged list, a create form and a post handler. When a logo file is
 * sent, the handler saves it under ~/upload/brand/. It then stores a Brand built from the form
 * fields, always with status Show, and redirects to the list.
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
    public class BrandController : Controller
    {
        //
        // GET: /Brand/

        private BrandService brandService = new BrandService();
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = brandService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /Brand/Create

        public ActionResult Create()
        {
            var list = brandService.GetList();
            ViewData["list"] = new SelectList(list, "Id", "Name");
            return View();
        }

        //
        // POST: /Brand/Create

        [HttpPost]
        public ActionResult Create(FormCollection model)
        {
            HttpPostedFileBase LogoUrl = Request.Files["LogoUrl"];
            string _savePath = "";

            // A zero-length upload means no logo, and the brand is still saved. A file that
            // IsAllowedExtension rejects ends the request with a plain-text message, and nothing
            // is stored.
            if (LogoUrl.ContentLength > 0)
            {
                if (!LogoUrl.IsAllowedExtension())
                {
                    return Content("格式不正确！");
                }
                _savePath = Server.MapPath("~/upload/brand/");

                LogoUrl.SaveAs(_savePath + System.IO.Path.GetFileName(LogoUrl.FileName));
            }

            Brand brand = new Brand();
            brand.Name = WebBase.GetForm("Name");
            brand.Status = (int)EnumModel.Status.Show;
            brand.MetaKeywords = WebBase.GetForm("MetaKeywords");
            brand.DisplayOrder = WebBase.GetFormInt("DisplayOrder");
            brand.MetaDescription = WebBase.GetForm("MetaDescription");
            // Only the bare file name is stored, not a folder path; for example, an upload of
            // D:\img\logo.png is written as ~/upload/brand/logo.png and stored as logo.png.
            brand.LogoUrl = System.IO.Path.GetFileName(LogoUrl.FileName);
            brandService.Create(brand);
            return RedirectToAction("Index");
        }
    }
}
