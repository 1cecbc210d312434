using System.Collections.Generic;
using System.Linq;
using EntityModel;

namespace Services
{
    public class ArticleTypeService
    {
        ShopDbEntities bdContext =DbContextHelper.GetCurrentDbContext();
        public IQueryable<ArticleType> GetAllList()
        {
            var bdContext = DbContextHelper.GetCurrentDbContext();
            return bdContext.ArticleTypes.OrderByDescending(c => c.Id);
        }
        public IEnumerable<ArticleType> GetList()
        {
            return bdContext.ArticleTypes.Where(c => c.Status == 1).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(ArticleType model)
        {
            bdContext.ArticleTypes.AddObject(model);
            bdContext.SaveChanges();
        }
    }
}
