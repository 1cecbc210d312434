/*
 * An MVC controller that lists advertisements in pages, creates them from posted form fields and
 * edits existing ones. All storage goes through one AdvertisingService created with each
 * controller instance. Every POST action saves and then redirects to the paged index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EntityModel;
using MvcPaging;
using Common;
using FredCK.FCKeditorV2;

namespace Heart.Controllers
{
    public class AdvertisingController : Controller
    {
        private Services.AdvertisingService advertisingService = new Services.AdvertisingService();
        private int pageSize = ConfigHelper.PageSize();
        //
        // GET: /Advertising/

        public ActionResult Index(int? page)
        {
            // Turns the 1-based page number from the query into the 0-based index ToPagedList
            // takes; null and 0 both give 0, and page 3 gives 2.
            int pageIndex = page.HasValue ? (page.Value != 0 ? page.Value - 1 : 0) : 0;
            var Advertisings = advertisingService.GetAllList().ToPagedList(pageIndex, pageSize);
            return View(Advertisings);
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(FormCollection form)
        {
            var model = new Advertising
            {
                Name = WebBase.GetForm("Name"),
                Names = WebBase.GetForm("Names"),
                Contents = WebBase.GetForm("Contents")
            };
            advertisingService.Create(model);
            return RedirectToAction("Index");
        }

        [ValidateInput(false)]
        public ActionResult Detail(int id)
        {
            var model = advertisingService.GetModel(id);
            return View(model);
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Detail(Advertising model)
        {
            // The model is bound from the posted fields and handed to Update as it stands.
            advertisingService.Update(model);
            return RedirectToAction("Index");
        }
    }
}
