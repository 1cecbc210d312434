/*
 * Checks the entity model against one shared SQLite database. Each test's constructor points
 * ShopDbEntities at it, and most tests save entities in one context and read them back in a fresh
 * one, so the results come from the database rather than from memory. The last two tests drive
 * change trackers with no context, checking state changes, recorded original values and key rules.
 */
using System;
using System.Linq;
using EntityModel;
using Xunit;

namespace Shop.Tests
{
    public class EntityModelTests
    {
        public EntityModelTests()
        {
            // Only the first call creates a database, so every test in the process shares its
            // rows; tests therefore look rows up by the Id they saved or by a name that only they
            // use.
            ShopDatabase.UseInProcess();
        }

        [Fact]
        public void EveryEntitySetSavesAndGetsItsKey()
        {
            using (var context = new ShopDbEntities())
            {
                // Only articles, products and the standalone entities are added directly; the
                // type, brand, category, method and album are reached through references, and the
                // Id check below expects them to be saved too.
                var type = new ArticleType { Name = "News", Status = 1 };
                var article = new Article { Title = "a", ArticleType = type };
                var brand = new Brand { Name = "b" };
                // ParentCategoryId 1 places it under the root category, making it top level.
                var category = new Category { Name = "c", ParentCategoryId = 1 };
                var method = new Method { Name = "m" };
                var album = new ProductAlbum { Url = "u.png", IsHome = true };
                var product = new Product { Name = "p", Brand = brand, Category = category, Method = method, ProductAlbum = album, SalePrice = 9.5m, CreateOn = DateTime.Now, IsPost = true };
                var user = new SuperUser { UserName = "root", Status = true };
                var template = new Template();
                var config = new WebConfig { Name = "w" };
                var advertising = new Advertising { Names = "n" };
                var member = new Member { Email = "e" };
                context.Articles.AddObject(article);
                context.Products.AddObject(product);
                context.SuperUsers.AddObject(user);
                context.Templates.AddObject(template);
                context.WebConfigs.AddObject(config);
                context.Advertisings.AddObject(advertising);
                context.Members.AddObject(member);
                context.SaveChanges();

                // A positive key on every entity shows that SaveChanges wrote the generated keys
                // back to the objects.
                Assert.All(new[] { type.Id, article.Id, brand.Id, category.Id, method.Id, album.Id, product.Id, user.Id, template.Id, config.Id, advertising.Id, member.Id }, id => Assert.True(id > 0));
                // The foreign keys are expected to be filled from the referenced entities' new
                // keys.
                Assert.Equal(type.Id, article.ArticleTypeId);
                Assert.Equal(album.Id, product.AlbumId);
            }
            using (var context = new ShopDbEntities())
            {
                // OrderBy, Skip and Take match the query that ToPagedList builds for page 0 with a
                // page size of 1.
                var product = context.Products.Include("Brand").Include("Category").Include("Method").Include("ProductAlbum")
                    .Where(p => p.Name == "p").OrderBy(p => p.Id).Skip(0).Take(1).Single();
                Assert.Equal("b", product.Brand.Name);
                Assert.Equal("c", product.Category.Name);
                Assert.Equal("m", product.Method.Name);
                Assert.Equal("u.png", product.ProductAlbum.Url);
                Assert.Equal(9.5m, product.SalePrice);
            }
        }

        [Fact]
        public void ReadBackEntityIsUnchangedAndATrackedChangeIsModifiedAndSaved()
        {
            int id;
            using (var context = new ShopDbEntities())
            {
                var user = new SuperUser { UserName = "before" };
                // These match ObjectChangeTracker's defaults for a new object.
                Assert.Equal(ObjectState.Added, user.ChangeTracker.State);
                Assert.False(user.ChangeTracker.ChangeTrackingEnabled);
                context.SuperUsers.AddObject(user);
                context.SaveChanges();
                id = user.Id;
            }
            using (var context = new ShopDbEntities())
            {
                var user = context.SuperUsers.Single(u => u.Id == id);
                Assert.Equal(ObjectState.Unchanged, user.ChangeTracker.State);
                // The tracker ignores state writes while tracking is off, so tracking must start
                // before the edit for it to count as Modified.
                user.StartTracking();
                user.UserName = "after";
                Assert.Equal(ObjectState.Modified, user.ChangeTracker.State);
                context.SaveChanges();
            }
            using (var context = new ShopDbEntities())
            {
                Assert.Equal("after", context.SuperUsers.Single(u => u.Id == id).UserName);
            }
        }

        [Fact]
        public void IncludeJoinsBothEndsAndDeletingAnArticleLeavesItsType()
        {
            int id;
            using (var context = new ShopDbEntities())
            {
                var article = new Article { Title = "joined", ArticleType = new ArticleType { Name = "T" } };
                context.Articles.AddObject(article);
                context.SaveChanges();
                id = article.Id;
            }
            using (var context = new ShopDbEntities())
            {
                var article = context.Articles.Include("ArticleType").Single(a => a.Id == id);
                var type = article.ArticleType;
                Assert.Equal("T", type.Name);
                Assert.Equal(new[] { article }, type.Articles);
                // The context is expected to store the loaded reference's EntityKey, whose first
                // key value is the type's Id.
                Assert.Equal(type.Id, (article.ChangeTracker.ExtendedProperties["ArticleType"] as System.Data.Entity.Core.EntityKey).EntityKeyValues[0].Value);

                article.StartTracking();
                // The state change raises ObjectStateChanging before the new state is set. The
                // asserts expect the reference to be cleared on both ends and the old type to be
                // kept as an original value.
                article.ChangeTracker.State = ObjectState.Deleted;
                Assert.Null(article.ArticleType);
                Assert.Empty(type.Articles);
                Assert.Same(type, article.ChangeTracker.OriginalValues["ArticleType"]);
            }
        }

        [Fact]
        public void TrackedKeyChangesOnlyWhileAdded()
        {
            var article = new Article();
            article.StartTracking();
            article.Id = 5;
            // The key was changed while the article was still Added. Once it is Unchanged, a key
            // change must throw and leave Id at 5.
            article.MarkAsUnchanged();
            Assert.Throws<InvalidOperationException>(() => article.Id = 6);
            Assert.Equal(5, article.Id);
        }

        [Fact]
        public void OriginalValuesAreRecordedOnceAndARestoredReferenceDropsItsRecord()
        {
            var first = new ArticleType { Id = 1 };
            var second = new ArticleType { Id = 2 };
            var article = new Article { ArticleType = first };
            // MarkAsUnchanged turns tracking on and clears the original values, so the next change
            // is the first one recorded.
            article.MarkAsUnchanged();

            // This change is expected to record the old reference and its key, mark the article
            // Modified, turn on tracking for the new type and remove the article from
            // first.Articles.
            article.ArticleType = second;
            Assert.Same(first, article.ChangeTracker.OriginalValues["ArticleType"]);
            Assert.Equal(1, article.ChangeTracker.OriginalValues["ArticleTypeId"]);
            Assert.Equal(ObjectState.Modified, article.ChangeTracker.State);
            Assert.True(second.ChangeTracker.ChangeTrackingEnabled);
            Assert.DoesNotContain(article, first.Articles);

            // RecordOriginalValue keeps only the first value, so ArticleTypeId stays 1. Restoring
            // the original reference is expected to drop its own record.
            article.ArticleType = first;
            Assert.False(article.ChangeTracker.OriginalValues.ContainsKey("ArticleType"));
            Assert.Equal(1, article.ChangeTracker.OriginalValues["ArticleTypeId"]);
        }
    }
}
