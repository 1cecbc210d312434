using System;
using System.Collections.Generic;
using System.Linq;
using EntityModel;
namespace Services
{
    public class CategoryService
    {

        ShopDbEntities bdContext = DbContextHelper.GetCurrentDbContext();
        public IQueryable<Category> GetAllList()
        {
            return bdContext.Categories.OrderByDescending(c => c.Id);
        }
        public IEnumerable<Category> GetList()
        {
            return bdContext.Categories.Where(c=>c.Status==1).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(Category model)
        {
            bdContext.Categories.AddObject(model);
            bdContext.SaveChanges();
        }

        public Category GetModel(int id)
        {
            return bdContext.Categories.FirstOrDefault(c => c.Id == id);
        }
        public IEnumerable<Category> GetListById(int id)
        {
            var parentId = GetModel(id).ParentCategoryId;
            int byId = 0;
            if (parentId == 1)
                byId = id;
            else
                byId = parentId;
            return bdContext.Categories.Where(c => c.ParentCategoryId == byId).OrderByDescending(c => c.DisplayOrder);
        }


        /// <summary> 
        /// 取得父节点 递归方法  查到父节点ID=1 为根节点
        /// </summary> 
        public Category GetParentCategoryName(int id)
        {
            int byId = 0;
            int pid = GetModel(id).ParentCategoryId;
            if (pid == 1)
            {
                byId = id;
            }
            else {
                byId = pid;
            }

            return bdContext.Categories.FirstOrDefault(c => c.Id == byId);
        }



        public IList<int> FindChiledRoles(IList<int> ids, Category c)//查询出本菜单下所有子菜单并加入队列
        {
            IQueryable<Category> resuilt = bdContext.Categories.Where(m => m.ParentCategoryId == c.Id);
            foreach (Category item in resuilt)
            {
                ids.Add(item.Id);//找到对应菜单并新加队列
                var result1 = bdContext.Categories.Where(m => m.ParentCategoryId == item.Id);
                if (result1.Count() > 0)
                {
                    FindChiledRoles(ids, item);
                }
            }
            return ids;
        }
    }



}
