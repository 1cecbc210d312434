using System.Linq;
using EntityModel;

namespace Services
{
    public class SuperUserService
    {
        ShopDbEntities bdContext =DbContextHelper.GetCurrentDbContext();
        public int Create(SuperUser model)
        {
            bdContext.SuperUsers.AddObject(model);
            bdContext.SaveChanges();
            return model.Id;
        }


        public IQueryable<SuperUser> GetAllList()
        {
            return bdContext.SuperUsers.OrderByDescending(p => p.Id);
        }
    }
}
