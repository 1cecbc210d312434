/*
 * Reads and writes products on the request-shared context, loading Brand, Category, Method and
 * ProductAlbum wherever a full product is needed. Each edit loads the tracked row, copies fields
 * onto it and calls SaveChanges, so only the copied fields change. GetAllPruductById combines the
 * CategoryService tree walk with a product query to list the visible products of a category and
 * all of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;
using System.Linq.Expressions;

namespace Services
{
    public class ProductService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        private CategoryService categoryService = new CategoryService();
        /// <summary>
        /// Holds the Show status as an int, so the query filters compare against a plain int.
        /// </summary>
        private int show = (int)EnumModel.Status.Show;

        //获取所有商品
        public IQueryable<Product> GetAllList()
        {
            return dbContext.Products.OrderByDescending(p => p.Id);
        }



        //添加商品
        /// <summary>
        /// 添加商品返回最新ID
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Create(Product model)
        {
            dbContext.Products.AddObject(model);
            dbContext.SaveChanges();
            // SaveChanges writes the store-generated key back onto model, which is why the Id can
            // be returned here.
            return model.Id;
        }


        /// <summary>
        /// 获取单个商品
        /// 根据ID查询商品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Product GetModel(int id)
        {
            return dbContext.Products.Include("Brand").Include("Category").Include("Method").Include("ProductAlbum").FirstOrDefault(p => p.Id == id);
        }


        /// <summary>
        /// 编辑商品时，选择首页图片，将商品对应的相册地址赋给商品
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="albumId"></param>
        public void SetAlbumHome(int pid,int albumId)
        {
            var result = dbContext.Products.FirstOrDefault(p => p.Id == pid);
            // Throws when no product has pid, because result is then null.
            result.AlbumId = albumId;
            dbContext.SaveChanges();
        }



        #region 我的
        /// <summary>
        /// 根据分类iD显示商品
        /// 
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public IQueryable<Product> GetListByCategoryId(int cid)
        {
            // Returns only visible products of exactly this category; unlike GetAllPruductById, it
            // leaves out subcategories.
            return dbContext.Products.Include("ProductAlbum").Where(p => p.CategoryId == cid && p.Status == show).OrderByDescending(c => c.Id);
        }


        #endregion

        public void EditContents(int id, string content)
        {
            var result = dbContext.Products.Include("Brand").Include("Category").Include("Method").Include("ProductAlbum").FirstOrDefault(p => p.Id == id);
            result.Contents = content;
             dbContext.SaveChanges();
        }


        /// <summary>
        /// 修改商品属性
        /// </summary>
        /// <param name="model"></param>
        public void Edit(Product model)
        {
            
            // Fields not listed below, such as DisplayOrder and AlbumId, keep their stored values,
            // while CreateOn is overwritten from the model.
            var result = dbContext.Products.Include("Brand").Include("Category").Include("Method").Include("ProductAlbum").FirstOrDefault(p => p.Id == model.Id);
            result.Name = model.Name;
            result.ShortUrl = model.ShortUrl;
            result.ShowPlace = model.ShowPlace;
            result.Sku = model.Sku;
            result.Status = model.Status;
            result.SalePrice = model.SalePrice;
            result.Quantity = model.Quantity;
            result.MethodId = model.MethodId;
            result.BrandId = model.BrandId;
            result.CategoryId = model.CategoryId;
            result.BeginTime = model.BeginTime;
            result.Contents = model.Contents;
            result.MetaKeywords = model.MetaKeywords;
            result.MetaDescription = model.MetaDescription;
            result.IsPost = model.IsPost;
            result.EndTime = model.EndTime;
            result.CreateOn = model.CreateOn;
            result.CostPrice = model.CostPrice;
            dbContext.SaveChanges();
        }





        //获取分类下所有商品
        public IQueryable<Product> GetAllPruductById(int id)
        {
            var category=categoryService.GetModel(id);
            // Starting the list with id makes the category's own products count along with those
            // of its descendants.
            IList<int> ids = new List<int> { id };
            var list=categoryService.FindChiledRoles(ids, category).AsQueryable();
            // A null CategoryId becomes 0, so uncategorized products match only if 0 is in the
            // list. For example, id 2 with descendants 3, 7 and 4 selects visible products in
            // categories 2, 3, 7 and 4.
            return dbContext.Products.Include("Brand").Include("Category").Include("Method").Include("ProductAlbum").Where(p=>p.Status==show&&list.Contains(p.CategoryId??0)).OrderByDescending(p => p.DisplayOrder);
           
        }

    }
}
