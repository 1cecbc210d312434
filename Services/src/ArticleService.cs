using System.Collections.Generic;
using System.Linq;
using EntityModel;

namespace Services
{
    public class ArticleService
    {
        ShopDbEntities bdContext = DbContextHelper.GetCurrentDbContext();


        //获取所有文章
        public IQueryable<Article> GetAllList()
        {
            var bdContext = DbContextHelper.GetCurrentDbContext();
            return bdContext.Articles.OrderByDescending(c => c.Id);
        }


        /// <summary>
        /// 获取有效文章
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Article> GetList()
        {
            return bdContext.Articles.Where(c => c.Status == 1).OrderByDescending(c => c.DisplayOrder);
        }


        public void Create(Article model)
        {
            bdContext.Articles.AddObject(model);
            bdContext.SaveChanges();
        }


        /// <summary>
        /// 根据文章类别获取文章
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public IQueryable<Article> GetListByCategoryId(int categoryId)
        {
            var bdContext = DbContextHelper.GetCurrentDbContext();
            return bdContext.Articles.Where(a => a.ArticleTypeId == categoryId);
        }


        public Article GetModel(int id) {
          return bdContext.Articles.Include("ArticleType").FirstOrDefault(a=>a.Id==id);
        }
    }
}
