/*
 * Admin pages for products. The Create and Edit forms get three dropdowns: categories, methods and
 * brands. The Create and Edit posts build a Product from form fields, pack four display flags into
 * the ShowPlace string, and hand the product to ProductService. After Create, the new id leads to
 * the ProductAlbum page so pictures can be added; Edit returns to the paged list, and Update
 * rewrites only one product's Contents.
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
    public class ProductController : Controller
    {
        //
        // GET: /Product/
        private CategoryService categoryService = new CategoryService();
        private BrandService brandService = new BrandService();
        private MethodService methodService = new MethodService();
        private ProductService productService = new ProductService();
        private int pageSize = ConfigHelper.PageSize();

        public ActionResult Index(int? page)
        {
            // Maps the 1-based page to a zero-based index: no page or page 0 gives 0, and page 4
            // gives 3.
            int currentPageIndex = page.HasValue ? page.Value == 0 ? 0 : page.Value - 1 : 0;
            var list = productService.GetAllList().ToPagedList(currentPageIndex, pageSize);
            return View(list);
        }

        //
        // GET: /Product/Create


        public ActionResult Create()
        {
            var category = categoryService.GetList();
            // Each SelectList uses Id as the value and Name as the text, stored in ViewData under
            // category, method and brand.
            ViewData["category"] = new SelectList(category, "Id", "Name");
            var method = methodService.GetAllList();
            ViewData["method"] = new SelectList(method, "Id", "Name");
            var brand = brandService.GetList();
            ViewData["brand"] = new SelectList(brand, "Id", "Name");
            return View();
        }

        //
        // POST: /Product/Create

        [AcceptVerbs("POST"), ActionName("Create"), ValidateInput(false)]
        public ActionResult Create(FormCollection collection)
        {
            // Request validation is off for this action, so HTML in Contents is accepted and
            // passed on as posted.
            ValidateRequest = false;
            Product model = new Product();
            model.Name = WebBase.GetForm("Name");
            // A flag counts as set when its field is missing or empty, or holds anything other
            // than "false" in any letter case; "true,false" sets it, while "False" clears it.
            bool? IsHot = string.IsNullOrEmpty(collection["IsHot"]) || collection["IsHot"].ToLower()!="false";
            // Set flags are appended in a fixed order, so all four give
            // "isHot|isNew|isPrice|isRecommend", and only IsHot and IsPrice give "isHot|isPrice|".
            model.ShowPlace = "";
            if (IsHot == true)
            {
                model.ShowPlace += "isHot|";
            }

            bool? IsNew = string.IsNullOrEmpty(collection["IsNew"]) || collection["IsNew"].ToLower() != "false";
            if (IsNew == true)
            {
                model.ShowPlace += "isNew|";
            }

            bool? IsPrice = string.IsNullOrEmpty(collection["IsPrice"]) || collection["IsPrice"].ToLower() != "false";
            if (IsPrice == true)
            {
                model.ShowPlace += "isPrice|";
            }

            bool? IsRecommend = string.IsNullOrEmpty(collection["IsRecommend"]) || collection["IsRecommend"].ToLower() != "false";
            if (IsRecommend == true)
            {
                model.ShowPlace += "isRecommend";
            }
            // IsPost is only ever assigned true here; when the field is "false" it keeps the
            // Product default.
            bool? isPost=string.IsNullOrEmpty(collection["isPost"]) || collection["isPost"].ToLower() != "false";
            if (isPost == true)
            {
                model.IsPost = true;
            }
            model.CategoryId = WebBase.GetFormInt("CategoryId");
            model.MethodId = WebBase.GetFormInt("MethodId");
            model.BrandId = WebBase.GetFormInt("BrandId");
            model.CostPrice = WebBase.GetFormDecimal("CostPrice");
            model.CreateOn = DateTime.Now;
            model.SalePrice = WebBase.GetFormDecimal("SalePrice");
            model.Sku = WebBase.GetForm("SKU");
            model.Status = (int)EnumModel.Status.Show;
            model.BeginTime = WebBase.GetFormDateTime("BeginTime");
            model.ShortUrl = WebBase.GetForm("ShortUrl");
            model.Quantity = WebBase.GetFormInt("Quantity");
            model.MetaKeywords = WebBase.GetForm("MetaKeywords");
            model.MetaDescription = WebBase.GetForm("MetaDescription");
            model.Contents = WebBase.GetForm("Contents");
            // ProductService.Create returns the new product's id, which becomes the pid route
            // value for the album page.
            int pid=productService.Create(model);

            return RedirectToAction("Create", "ProductAlbum", new { pid }); 
        }

        //
        // GET: /Product/Update

        public ActionResult Update()
        {
            return View();
        }

        //
        // POST: /Product/Update

        [ValidateInput(false)]
        [HttpPost]
        public void Update(FormCollection f)
        {
            // Writes only Contents for the product named by the posted Id. The action returns no
            // view, so the caller gets an empty response.
            productService.EditContents(WebBase.GetFormInt("Id"), WebBase.GetForm("Contents"));
        }


        /// <summary>
        /// Offers the same dropdowns as Create and passes the stored product as the model, so the
        /// form opens filled in.
        /// </summary>
        public ActionResult Edit(int pid)
        {
            var category = categoryService.GetList();
            ViewData["category"] = new SelectList(category, "Id", "Name");
            var method = methodService.GetAllList();
            ViewData["method"] = new SelectList(method, "Id", "Name");
            var brand = brandService.GetList();
            ViewData["brand"] = new SelectList(brand, "Id", "Name");
            return View(productService.GetModel(pid));
        }

        //
        // POST: /Product/Edit/5

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Edit(FormCollection collection)
        {
            ValidateRequest = false;
            // A fresh Product is built from the form instead of loading the stored one. Edit
            // therefore receives only the posted values plus a CreateOn of now, and the posted Id
            // picks the row.
            Product model = new Product();
            model.Name = WebBase.GetForm("Name");
            // Same flag rules as Create: a missing or empty field, or any value other than
            // "false", sets the flag.
            bool? IsHot = string.IsNullOrEmpty(collection["IsHot"]) || collection["IsHot"].ToLower() != "false";
            model.ShowPlace = "";
            if (IsHot == true)
            {
                model.ShowPlace += "isHot|";
            }

            bool? IsNew = string.IsNullOrEmpty(collection["IsNew"]) || collection["IsNew"].ToLower() != "false";
            if (IsNew == true)
            {
                model.ShowPlace += "isNew|";
            }

            bool? IsPrice = string.IsNullOrEmpty(collection["IsPrice"]) || collection["IsPrice"].ToLower() != "false";
            if (IsPrice == true)
            {
                model.ShowPlace += "isPrice|";
            }

            bool? IsRecommend = string.IsNullOrEmpty(collection["IsRecommend"]) || collection["IsRecommend"].ToLower() != "false";
            if (IsRecommend == true)
            {
                model.ShowPlace += "isRecommend";
            }
            bool? isPost = string.IsNullOrEmpty(collection["isPost"]) || collection["isPost"].ToLower() != "false";
            if (isPost == true)
            {
                model.IsPost = true;
            }
            model.CategoryId = WebBase.GetFormInt("CategoryId");
            model.MethodId = WebBase.GetFormInt("MethodId");
            model.BrandId = WebBase.GetFormInt("BrandId");
            model.CostPrice = WebBase.GetFormDecimal("CostPrice");
            model.CreateOn = DateTime.Now;
            model.SalePrice = WebBase.GetFormDecimal("SalePrice");
            model.Sku = WebBase.GetForm("SKU");
            model.Status = (int)EnumModel.Status.Show;
            model.BeginTime = WebBase.GetFormDateTime("BeginTime");
            model.ShortUrl = WebBase.GetForm("ShortUrl");
            model.Quantity = WebBase.GetFormInt("Quantity");
            model.MetaKeywords = WebBase.GetForm("MetaKeywords");
            model.MetaDescription = WebBase.GetForm("MetaDescription");
            model.Contents = WebBase.GetForm("Contents");
            model.Id = WebBase.GetFormInt("Id");
            productService.Edit(model);

            return RedirectToAction("Index");
        }

    }
}
