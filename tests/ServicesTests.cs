/*
 * Checks the services against the shared test database, each test inside one faked request with
 * its own context. Rows are named with a per-instance tag so assertions can filter out rows left
 * by other tests and runs. Helpers create tagged categories and products under a given parent.
 * Each test ends by disposing the request's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using EntityModel;
using MvcPaging;
using Services;
using Xunit;

namespace Shop.Tests
{
    /// <summary>
    /// The services as the site and the example call them: one request, one context.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        /// <summary>
        /// Eight hex characters of a new Guid; xUnit builds a new instance per test, so every test
        /// gets its own tag.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ServicesTests()
        {
            // The query string feeds RequestAndConfigHelpers: name is the tag, id parses to 42,
            // bad does not parse.
            ShopDatabase.NewRequest("name=" + tag + "&id=42&bad=x");
        }

        public void Dispose()
        {
            DbContextHelper.DisposeCurrentDbContext();
        }

        private Category AddCategory(int parentId)
        {
            var category = new Category { Name = tag, Status = 1, ParentCategoryId = parentId };
            new CategoryService().Create(category);
            return category;
        }

        private Product AddProduct(int categoryId, int status)
        {
            var product = new Product { Name = tag, CategoryId = categoryId, Status = status, DisplayOrder = 1 };
            new ProductService().Create(product);
            return product;
        }

        [Fact]
        public void CategoryTreeLookups()
        {
            var service = new CategoryService();
            var top = AddCategory(1);
            var child = AddCategory(top.Id);
            var sibling = AddCategory(top.Id);
            var grandchild = AddCategory(child.Id);

            // A top-level category stands for itself, a subcategory for its parent.
            Assert.Same(top, service.GetParentCategoryName(top.Id));
            Assert.Same(top, service.GetParentCategoryName(child.Id));
            // For a subcategory, GetListById returns its parent's children, so child's result
            // matches top's and includes child itself.
            Assert.Equal(new[] { child.Id, sibling.Id }, service.GetListById(top.Id).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { child.Id, sibling.Id }, service.GetListById(child.Id).Select(c => c.Id).OrderBy(i => i));
            // Descendants at every depth, without the starting category.
            Assert.Equal(new[] { child.Id, sibling.Id, grandchild.Id }, service.FindChiledRoles(new List<int>(), top).OrderBy(i => i));
        }

        [Fact]
        public void ProductsOfACategoryAndOfItsSubcategories()
        {
            var service = new ProductService();
            var top = AddCategory(1);
            var child = AddCategory(top.Id);
            var grandchild = AddCategory(child.Id);
            var shown = AddProduct(grandchild.Id, 1);
            // Status 0, so it appears in neither list below.
            AddProduct(grandchild.Id, 0);
            var inChild = AddProduct(child.Id, 1);
            var inTop = AddProduct(top.Id, 1);

            Assert.Equal(new[] { shown.Id }, service.GetListByCategoryId(grandchild.Id).Select(p => p.Id));
            // Spans all levels below top as well as top itself.
            Assert.Equal(new[] { shown.Id, inChild.Id, inTop.Id }, service.GetAllPruductById(top.Id).Select(p => p.Id).OrderBy(i => i));
            Assert.Equal(new[] { shown.Id }, service.GetAllPruductById(grandchild.Id).Select(p => p.Id));
        }

        [Fact]
        public void AlbumHomeSetsTheProductsPicture()
        {
            var product = AddProduct(1, 1);
            var albums = new ProductAlbumService();
            var album = new ProductAlbum { Url = tag + ".png", PruductId = product.Id, DisplayOrder = 1 };
            albums.Create(album);
            // Sets the product's AlbumId, which GetModel then follows to ProductAlbum.
            albums.IsHome(product.Id, album.Id);

            Assert.Contains(album, albums.GetList());
            Assert.Equal(album.Url, new ProductService().GetModel(product.Id).ProductAlbum.Url);
            albums.Delete(album.Id);
            Assert.Empty(albums.GetAllList(product.Id));
        }

        [Fact]
        public void ArticlesByTypeAndWithTheirType()
        {
            var type = new ArticleType { Name = tag, Status = 1 };
            new ArticleTypeService().Create(type);
            var service = new ArticleService();
            var shown = new Article { Title = tag, ArticleTypeId = type.Id, Status = 1 };
            var hidden = new Article { Title = tag, ArticleTypeId = type.Id, Status = 0 };
            service.Create(shown);
            service.Create(hidden);

            Assert.Contains(shown, service.GetList());
            Assert.DoesNotContain(hidden, service.GetList());
            // Unlike GetList, this list keeps the Status 0 article: both come back.
            Assert.Equal(2, service.GetListByCategoryId(type.Id).Count());
            // The new request brings a context that has not tracked the type, so ArticleType must
            // come from GetModel's own query.
            ShopDatabase.NewRequest();
            Assert.Equal(tag, new ArticleService().GetModel(shown.Id).ArticleType.Name);
        }

        [Fact]
        public void AdvertisingModuleByItsNames()
        {
            var service = new AdvertisingService();
            service.Create(new Advertising { Name = "first", Names = tag });
            service.Create(new Advertising { Name = "second", Names = tag + "x" });
            // Only an exact Names match counts: the tag+"x" entry is skipped, and an unknown name
            // gives null.
            Assert.Equal("first", service.GetModule(tag).Name);
            Assert.Null(service.GetModule("none" + tag));
        }

        [Fact]
        public void MembersAndSuperUsers()
        {
            var members = new MemberService();
            members.Register(tag + "@a", WebBase.Encode("pw"));
            members.Create(new Member { Email = tag + "@b" });
            var mine = members.GetAllList().Where(m => m.Email.StartsWith(tag)).ToList();
            // Members come back newest first: b was created after a.
            Assert.Equal(new[] { tag + "@b", tag + "@a" }, mine.Select(m => m.Email));
            // Register keeps the encoded password as given, so decoding yields the original.
            Assert.Equal("pw", WebBase.Decode(mine[1].PassWord));

            var id = new SuperUserService().Create(new SuperUser { UserName = tag, Pwd = WebBase.Encode("pw") });
            Assert.True(id > 0);
            // The newest super user is listed first.
            Assert.Equal(id, new SuperUserService().GetAllList().First().Id);
        }

        [Fact]
        public void EncodingRoundTripsAndDependsOnTheKey()
        {
            var encoded = WebBase.Encode("密码 secret");
            Assert.Equal("密码 secret", WebBase.Decode(encoded));
            // Encode uses the key from the tests' configuration; another key gives a different
            // result.
            Assert.Equal(HttpSecurity.Encode("密码 secret", "TestsKey"), encoded);
            Assert.NotEqual(HttpSecurity.Encode("密码 secret", "OtherKey"), encoded);
        }

        [Fact]
        public void RequestAndConfigHelpers()
        {
            Assert.Equal(tag, WebBase.GetQuery("name"));
            // A missing name gives an empty string, not null.
            Assert.Equal("", WebBase.GetQuery("missing"));
            Assert.Equal(42, WebBase.GetQueryInt("id"));
            // Unparsable or missing values fall back to the default given.
            Assert.Equal(7, WebBase.GetQueryInt("bad", 7));
            Assert.Equal(7, WebBase.GetQueryInt("missing", 7));
            Assert.Equal("3", WebBase.GetSetConfigValueStr("PageSize"));
            Assert.Equal("&lt;b title=&quot;x&quot;&gt;", WebBase.RepleaseContentStr("<b title=\"x\">"));
        }

        [Fact]
        public void PagingRunsOnTheQuery()
        {
            for (int i = 0; i < 7; i++)
            {
                new MethodService().Create(new Method { Name = tag + i });
            }
            // Ordering by Name is safe here because the suffixes are single digits: tag0 to tag6.
            var query = new MethodService().GetAllList().Where(m => m.Name.StartsWith(tag)).OrderBy(m => m.Name);

            // Page index 1 with size 3 skips three items and takes tag3 to tag5; 7 items make
            // ceiling(7 / 3) = 3 pages, and index 2 holds only tag6.
            var middle = query.ToPagedList(1, 3);
            Assert.Equal(new[] { tag + 3, tag + 4, tag + 5 }, middle.Select(m => m.Name));
            Assert.Equal(3, middle.PageCount);
            Assert.Equal(7, middle.TotalItemCount);
            Assert.Equal(new[] { tag + 6 }, query.ToPagedList(2, 3).Select(m => m.Name));
        }
    }
}
