/*
 * Lists members with the newest first and inserts them through the request-shared context, either
 * from a full Member or from an email and password alone.
 */
using System.Linq;
using System.Data.Entity.Core.Objects;
using EntityModel;

namespace Services
{
    public class MemberService
    {

        /// <summary>
        /// Taken when the service is constructed, so an instance has to be created while a request
        /// is active.
        /// </summary>
        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();

        public IQueryable<Member> GetAllList()
        {
            return dbContext.Members.OrderByDescending(m => m.Id);
        }

        public void Create(Member model)
        {
            dbContext.Members.AddObject(model);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// 会员注册
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        public void Register(string email, string password) {
          // Only Email and PassWord are assigned, and nothing here checks whether the email
          // already belongs to a member.
          Member entity = new Member();
          entity.Email = email;
          entity.PassWord = password;
          dbContext.Members.AddObject(entity);
          dbContext.SaveChanges();

        }
    }
}
