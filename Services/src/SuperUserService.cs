/*
 * Adds super users and lists them with the newest first on the request-shared context. Create
 * returns the key that SaveChanges fills in.
 */
using System.Linq;
using EntityModel;

namespace Services
{
    public class SuperUserService
    {
        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        public int Create(SuperUser model)
        {
            dbContext.SuperUsers.AddObject(model);
            dbContext.SaveChanges();
            return model.Id;
        }


        public IQueryable<SuperUser> GetAllList()
        {
            return dbContext.SuperUsers.OrderByDescending(p => p.Id);
        }
    }
}
