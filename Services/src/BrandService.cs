/*
 * Follows the same pattern for Brand rows: queries over the request-shared context, with GetList
 * filtered to the Show status and Create saving at once.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;
namespace Services
{
    public class BrandService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        public IQueryable<Brand> GetAllList()
        {
            // Within one request this local holds the same context object as the field it shadows.
            var dbContext = DbContextHelper.GetCurrentDbContext();
            return dbContext.Brands.OrderByDescending(c => c.Id);
        }
        public IEnumerable<Brand> GetList()
        {
            return dbContext.Brands.Where(c=>c.Status==(int)EnumModel.Status.Show).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(Brand model)
        {
            dbContext.Brands.AddObject(model);
            dbContext.SaveChanges();
        }
    }
}
