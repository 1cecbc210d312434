/*
 * Reads and writes Advertising rows through an Entity Framework context from DbContextHelper;
 * Create and Update save at once, while the lookups return results without saving.
 */
using System.Linq;
using System.Web;
using EntityModel;


namespace Services
{
    public class AdvertisingService
    {
        public IQueryable<Advertising> GetAllList()
        {
            var dbContext = DbContextHelper.GetCurrentDbContext();
            // Deferred query, highest Id first; it runs only when the caller enumerates it.
            return dbContext.Advertisings.OrderByDescending(c => c.Id);
        }

        public void Create(Advertising model)
        {
            dbContext.Advertisings.AddObject(model);
            dbContext.SaveChanges();
        }

        public void Update(Advertising model)
        {
            // Loads the tracked entity by Id so SaveChanges writes the copied fields.
            var item = dbContext.Advertisings.FirstOrDefault(a => a.Id == model.Id);
            item.Id = model.Id;
            item.Contents = model.Contents;
            item.Name = model.Name;
            item.Names = model.Names;
            dbContext.SaveChanges();
        }

        public Advertising GetModel(int id)
        {
            return dbContext.Advertisings.FirstOrDefault(a => a.Id == id);
        }

        /// <summary>
        /// Context taken once when the service is built and shared by every method except
        /// GetAllList.
        /// </summary>
        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();

        public Advertising GetModule(string names)
        {
            return dbContext.Advertisings.FirstOrDefault(a => a.Names== names);
        }
    }
}
