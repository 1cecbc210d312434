/*
 * Manages the pictures of one product. Create(pid) loads the product and its album for the view.
 * Adding, deleting and setting the home picture each go through ProductAlbumService and then
 * redirect back to Create with the same pid, so the page always reopens on that product's album.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Services;
using EntityModel;
using Common;

namespace Heart.Controllers
{
    public class ProductAlbumController : Controller
    {
        //
        // GET: /ProductAlbum/

        private ProductService productService = new ProductService();
        private ProductAlbumService productAlbumService = new ProductAlbumService();

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>

        /// 产品图片管理

        /// </summary>
        public ActionResult Create(int pid)
        {
            // pid must name an existing product, since the product's Name and Id are read directly
            // from the returned model.
            Product product = productService.GetModel(pid);
            ViewData["Name"] = product.Name;
            ViewData["PruductId"] = product.Id;
            ViewData["AlbumList"] = productAlbumService.GetAllList(pid);
            return View();
        }
        /// <summary>

        /// 产品图片新增

        /// </summary>
        [HttpPost]
        public ActionResult Create(FormCollection collection)
        {
            ProductAlbum model = new ProductAlbum();
            model.Url = WebBase.GetForm("Url");
            // New pictures are always marked IsHome with DisplayOrder 1. The product id comes from
            // the posted PruductId field and is reused as the redirect's pid.
            model.IsHome = true;
            model.DisplayOrder = 1;
            int pid=WebBase.GetFormInt("PruductId");
            model.PruductId = pid;
            productAlbumService.Create(model);

            return RedirectToAction("Create", new { pid });
        }

        /// <summary>

        /// 删除产品图片

        /// </summary>
        public ActionResult Delete(int pid, int id)
        {
            productAlbumService.Delete(id);
            return RedirectToAction("Create", new { pid });
        }
        /// <summary>

        /// 改变主页显示状态

        /// </summary>
        public ActionResult IsHome(int pid, int id)
        {
            productAlbumService.IsHome(pid, id);
            return RedirectToAction("Create", new { pid });
        }
    }
}
