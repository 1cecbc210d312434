using System.Collections.Generic;
using System.Linq;
using EntityModel;

namespace Services
{
    public class ProductAlbumService
    {

        ShopDbEntities bdContext =DbContextHelper.GetCurrentDbContext();
        ProductService productService = new ProductService();
        //»ñÈ¡ËùÓÐÏà²á

        public IQueryable<ProductAlbum> GetAllList(int pid)
        {
            var c = DbContextHelper.GetCurrentDbContext();
            return c.ProductAlbums.Where(p => p.PruductId == pid).OrderByDescending(p => p.DisplayOrder);
        }

        //»ñÈ¡ÓÐÐ§Ïà²á

        public IEnumerable<ProductAlbum> GetList()
        {
            return bdContext.ProductAlbums.OrderByDescending(c => c.DisplayOrder);
        }

        //Ìí¼ÓÏà²á

        public void Create(ProductAlbum model)
        {
            bdContext.ProductAlbums.AddObject(model);
            bdContext.SaveChanges();
        }

        //É¾³ýÏà²á
        public void Delete(int id)
        {
            var model = bdContext.ProductAlbums.FirstOrDefault(p => p.Id == id);
            bdContext.ProductAlbums.DeleteObject(model);
            bdContext.SaveChanges();
        }


        //ÉèÖÃÍ¼Æ¬ÊÇ·ñÐèÒªÏÔÊ¾ÔÚÍ¼Æ¬½éÉÜÀï
        public void IsHome(int pid, int albumId)
        {
            var model = bdContext.ProductAlbums.FirstOrDefault(p => p.Id == albumId);
            model.IsHome = true;
            bdContext.SaveChanges();

            productService.SetAlbumHome(pid, albumId);
        }
    }
}
