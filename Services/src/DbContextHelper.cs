/*
 * Keeps one ShopDbEntities for each HTTP request in HttpContext.Current.Items under a fixed key,
 * so every service built during that request shares a single context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityModel;
using System.Web;
using System.Data.Entity;
namespace Services
{
    public class DbContextHelper : DbContext
    {
        //static constants 
        private const string key = "CurrentDbContext";

        /// <summary> 
        /// 获取当前请求中的DbContext 
        /// 如果当前请求未执行过则自动创建一个实例，
        /// 并加入到HttpContext中为当前请求共享。 
        /// </summary> 
        /// <returns></returns> 
        public static ShopDbEntities GetCurrentDbContext()
        {
            // A live request is required: outside one, HttpContext.Current is null and this line
            // throws.
            if (!HttpContext.Current.Items.Contains(key))
                HttpContext.Current.Items.Add(key, new ShopDbEntities());
            return (ShopDbEntities)HttpContext.Current.Items[key];
        }

        /// <summary> 
        /// 释放当前请求中的DbContext 
        /// </summary> 
        public static void DisposeCurrentDbContext()
        {
            // After the key is removed, a later GetCurrentDbContext call in the same request
            // builds a fresh context, while service fields still hold the disposed one.
            if (HttpContext.Current.Items.Contains(key))
            {
                ShopDbEntities entities = (ShopDbEntities)HttpContext.Current.Items[key];
                entities.Dispose();
                HttpContext.Current.Items.Remove(key);
            }
        }
    }
}
