using System.Linq;
using System.Data.Entity.Core.Objects;
using EntityModel;

namespace Services
{
    public class MemberService
    {

        ShopDbEntities bdContext =DbContextHelper.GetCurrentDbContext();

        public IQueryable<Member> GetAllList()
        {
            return bdContext.Members.OrderByDescending(m => m.Id);
        }

        public void Create(Member model)
        {
            bdContext.Members.AddObject(model);
            bdContext.SaveChanges();
        }

        /// <summary>
        /// 会员注册
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        public void Register(string email, string password) {
          Member entity = new Member();
          entity.Email = email;
          entity.PassWord = password;
          bdContext.Members.AddObject(entity);
          bdContext.SaveChanges();

        }
    }
}
