/*
 * Lists Method rows with the newest Id first and adds new ones, saving each insert at once on the
 * request-shared context.
 */
using System.Linq;
using EntityModel;

namespace Services
{
    public class MethodService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();

        /// <summary>
        /// 获取所有支付方式
        /// </summary>
        /// <returns></returns>
        public IQueryable<Method> GetAllList()
        {
            // Shadows the field with the same per-request context.
            var dbContext = DbContextHelper.GetCurrentDbContext();
            return dbContext.Methods.OrderByDescending(c => c.Id);
        }

        public void Create(Method model)
        {
            dbContext.Methods.AddObject(model);
            dbContext.SaveChanges();
        }
    }
}
