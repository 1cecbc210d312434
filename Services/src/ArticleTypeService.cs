/*
 * Lists and adds ArticleType rows on the request-shared context. GetAllList returns every type
 * with the newest Id first, while GetList keeps only Show-status types ordered by DisplayOrder,
 * highest first.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;

namespace Services
{
    public class ArticleTypeService
    {
        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        public IQueryable<ArticleType> GetAllList()
        {
            var dbContext = DbContextHelper.GetCurrentDbContext();
            return dbContext.ArticleTypes.OrderByDescending(c => c.Id);
        }
        public IEnumerable<ArticleType> GetList()
        {
            return dbContext.ArticleTypes.Where(c => c.Status == (int)EnumModel.Status.Show).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(ArticleType model)
        {
            dbContext.ArticleTypes.AddObject(model);
            // Because the context is shared, this save also writes any other pending changes made
            // during the request.
            dbContext.SaveChanges();
        }
    }
}
