using System.Collections.Generic;
using System.Linq;
using EntityModel;
namespace Services
{
    public class BrandService
    {

        ShopDbEntities bdContext = DbContextHelper.GetCurrentDbContext();
        public IQueryable<Brand> GetAllList()
        {
            var bdContext = DbContextHelper.GetCurrentDbContext();
            return bdContext.Brands.OrderByDescending(c => c.Id);
        }
        public IEnumerable<Brand> GetList()
        {
            return bdContext.Brands.Where(c=>c.Status==1).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(Brand model)
        {
            bdContext.Brands.AddObject(model);
            bdContext.SaveChanges();
        }
    }
}
