/*
 * Reads and adds Article rows through the ShopDbEntities context that DbContextHelper keeps for
 * each request, so every service used in one request shares one context and its change tracking.
 * The list methods return deferred queries that run only when enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;

namespace Services
{
    public class ArticleService
    {
        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();


        //获取所有文章
        public IQueryable<Article> GetAllList()
        {
            var dbContext = DbContextHelper.GetCurrentDbContext();
            return dbContext.Articles.OrderByDescending(c => c.Id);
        }


        /// <summary>
        /// 获取有效文章
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Article> GetList()
        {
            // Keeps only rows whose Status equals the Show enum value, with the highest
            // DisplayOrder first.
            return dbContext.Articles.Where(c => c.Status == (int)EnumModel.Status.Show).OrderByDescending(c => c.DisplayOrder);
        }


        public void Create(Article model)
        {
            dbContext.Articles.AddObject(model);
            dbContext.SaveChanges();
        }


        /// <summary>
        /// 根据文章类别获取文章
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public IQueryable<Article> GetListByCategoryId(int categoryId)
        {
            var dbContext = DbContextHelper.GetCurrentDbContext();
            return dbContext.Articles.Where(a => a.ArticleTypeId == categoryId);
        }


        public Article GetModel(int id) {
          // Loads ArticleType together with the article, and returns null when no row has this id.
          return dbContext.Articles.Include("ArticleType").FirstOrDefault(a=>a.Id==id);
        }
    }
}
