using System.Linq;
using EntityModel;

namespace Services
{
    public class MethodService
    {

        ShopDbEntities bdContext = DbContextHelper.GetCurrentDbContext();

        /// <summary>
        /// 获取所有支付方式
        /// </summary>
        /// <returns></returns>
        public IQueryable<Method> GetAllList()
        {
            var bdContext = DbContextHelper.GetCurrentDbContext();
            return bdContext.Methods.OrderByDescending(c => c.Id);
        }

        public void Create(Method model)
        {
            bdContext.Methods.AddObject(model);
            bdContext.SaveChanges();
        }
    }
}
