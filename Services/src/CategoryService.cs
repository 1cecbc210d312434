/*
 * Reads the category tree, where a ParentCategoryId of 1 marks a top-level category. The other
 * methods build on the single-row lookup in GetModel. GetListById and GetParentCategoryName step
 * one level from a given category, and FindChiledRoles walks down through every descendant, which
 * ProductService uses to collect the products of a whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;
namespace Services
{
    public class CategoryService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        public IQueryable<Category> GetAllList()
        {
            return dbContext.Categories.OrderByDescending(c => c.Id);
        }
        public IEnumerable<Category> GetList()
        {
            return dbContext.Categories.Where(c=>c.Status==(int)EnumModel.Status.Show).OrderByDescending(c => c.DisplayOrder);
        }
        public void Create(Category model)
        {
            dbContext.Categories.AddObject(model);
            dbContext.SaveChanges();
        }

        public Category GetModel(int id)
        {
            return dbContext.Categories.FirstOrDefault(c => c.Id == id);
        }
        public IEnumerable<Category> GetListById(int id)
        {
            // GetModel returns null for an unknown id, so the property access throws. For example,
            // category 5 under parent 1 lists the children of 5, and category 8 under parent 5
            // also lists the children of 5, which are its siblings.
            var parentId = GetModel(id).ParentCategoryId;
            int byId = 0;
            if (parentId == 1)
                byId = id;
            else
                byId = parentId;
            return dbContext.Categories.Where(c => c.ParentCategoryId == byId).OrderByDescending(c => c.DisplayOrder);
        }


        /// <summary> 
        /// 取得父节点 递归方法  查到父节点ID=1 为根节点
        /// </summary> 
        public Category GetParentCategoryName(int id)
        {
            int byId = 0;
            // Moves up only one level: a top-level category returns itself and any other category
            // returns its direct parent.
            int pid = GetModel(id).ParentCategoryId;
            if (pid == 1)
            {
                byId = id;
            }
            else {
                byId = pid;
            }

            return dbContext.Categories.FirstOrDefault(c => c.Id == byId);
        }



        /// <summary>
        /// Works depth-first, adding each child id before that child's own descendants into the
        /// caller's list, which is then returned. For example, with children 3 and 4 and child 7
        /// under 3, it appends 3, 7, 4.
        /// </summary>
        public IList<int> FindChiledRoles(IList<int> ids, Category c)//查询出本菜单下所有子菜单并加入队列
        {
            IQueryable<Category> children = dbContext.Categories.Where(m => m.ParentCategoryId == c.Id);
            foreach (Category item in children)
            {
                ids.Add(item.Id);//找到对应菜单并新加队列
                var grandchildren = dbContext.Categories.Where(m => m.ParentCategoryId == item.Id);
                if (grandchildren.Count() > 0)
                {
                    FindChiledRoles(ids, item);
                }
            }
            return ids;
        }
    }



}
