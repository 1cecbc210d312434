/*
 * Admin pages for articles. Index shows one page of all articles. The create form gets the article
 * types as a dropdown. The create post may save a cover image to disk, then builds an Article from
 * the posted form fields through the WebBase helpers, hands it to ArticleService and redirects to
 * the list.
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
    public class ArticleController : Controller
    {
        //
        // GET: /Article/

        private ArticleService articleService = new ArticleService();
        private ArticleTypeService articleTypeService = new ArticleTypeService();
        /// <summary>
        /// Read when the controller is created; it sets how many rows each Index page shows.
        /// </summary>
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            // Turns the 1-based page number from the query into the zero-based index that
            // ToPagedList takes: no page or page 0 gives 0, and page 3 gives 2.
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = articleService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /Article/Create

        public ActionResult Create()
        {
            var list = articleTypeService.GetList();
            ViewData["list"] = new SelectList(list, "Id", "Name");
            return View();
        }

        //
        // POST: /Article/Create

        [HttpPost]
        public ActionResult Create(FormCollection model)
        {
            HttpPostedFileBase imgUrl = Request.Files["ImgUrl"];
            string _savePath = "";
            string _url = "";
            // When no file is chosen the upload has zero length, so the save is skipped and ImgUrl
            // stays empty while the article is still created.
            if (imgUrl.ContentLength > 0)
            {
                if (!imgUrl.IsAllowedExtension())
                {
                    return Content("格式不正确！");
                }
                _savePath = Server.MapPath("~/upload/article/");
                // GetFileName drops any client folder, so C:\pics\a.png is stored as
                // /article/a.png, and a later upload with the same name replaces the file on disk.
                _url = "/article/" + System.IO.Path.GetFileName(imgUrl.FileName);
                imgUrl.SaveAs(_savePath + System.IO.Path.GetFileName(imgUrl.FileName));
            }

            Article article = new Article();
            article.ImgUrl = _url;
            article.Title = WebBase.GetForm("Title");
            article.FromUrl = WebBase.GetForm("FromUrl");
            article.MetaDescription = WebBase.GetForm("MetaDescription");
            article.MetaKeywords = WebBase.GetForm("MetaKeywords");
            article.ShortUrl = WebBase.GetForm("ShortUrl");
            // New articles always start with status Show; Clicks, DisplayOrder and ArticleTypeId
            // are read from the form as integers.
            article.Status = (int)EnumModel.Status.Show;
            article.Tags = WebBase.GetForm("Tags");
            article.Clicks = WebBase.GetFormInt("Clicks");
            article.Contents = WebBase.GetForm("Contents");
            article.CreateOn = DateTime.Now;
            article.DisplayOrder = WebBase.GetFormInt("DisplayOrder");
            article.ArticleTypeId = WebBase.GetFormInt("ArticleTypeId");

            articleService.Create(article);
            return RedirectToAction("Index");
        }
    }
}
