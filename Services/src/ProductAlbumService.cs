/*
 * Handles a product's album images: listing them by product, adding, deleting, and marking one as
 * the product's home image. IsHome updates the album row and then calls its own ProductService to
 * point the product's AlbumId at that image, and both services use the same request context.
 */
using System.Collections.Generic;
using System.Linq;
using EntityModel;

namespace Services
{
    public class ProductAlbumService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();
        ProductService productService = new ProductService();
        //»ñÈ¡ËùÓÐÏà²á

        public IQueryable<ProductAlbum> GetAllList(int pid)
        {
            var dbContext = DbContextHelper.GetCurrentDbContext();
            // Returns one product's images, with the highest DisplayOrder first.
            return dbContext.ProductAlbums.Where(p => p.PruductId == pid).OrderByDescending(p => p.DisplayOrder);
        }

        //»ñÈ¡ÓÐÐ§Ïà²á

        public IEnumerable<ProductAlbum> GetList()
        {
            return dbContext.ProductAlbums.OrderByDescending(c => c.DisplayOrder);
        }

        //Ìí¼ÓÏà²á

        public void Create(ProductAlbum model)
        {
            dbContext.ProductAlbums.AddObject(model);
            dbContext.SaveChanges();
        }

        //É¾³ýÏà²á
        public void Delete(int id)
        {
            // The id must exist, because the lookup otherwise yields null.
            var model = dbContext.ProductAlbums.FirstOrDefault(p => p.Id == id);
            dbContext.ProductAlbums.DeleteObject(model);
            dbContext.SaveChanges();
        }


        //ÉèÖÃÍ¼Æ¬ÊÇ·ñÐèÒªÏÔÊ¾ÔÚÍ¼Æ¬½éÉÜÀï
        public void IsHome(int pid, int albumId)
        {
            var model = dbContext.ProductAlbums.FirstOrDefault(p => p.Id == albumId);
            // Only this album's flag is set, and the product's other images keep theirs. Two
            // separate SaveChanges calls follow, so if the second one fails, this flag stays
            // saved.
            model.IsHome = true;
            dbContext.SaveChanges();

            productService.SetAlbumHome(pid, albumId);
        }
    }
}
