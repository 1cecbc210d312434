/*
 * Drives the started admin site over HTTP, posting forms as a browser would and checking both the
 * pages returned and the rows written, read straight from the site's database. All tests share one
 * site and one database, so each names its rows with its own tag and filters by it. Uploads land
 * in the shared upload folder and are counted against the fixture's snapshot. HttpClient follows
 * redirects, so a response is the final page of a post.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Common;
using Xunit;

namespace Shop.Tests
{
    /// <summary>
    /// Each screen group through the started site, on input typed into its form.
    /// </summary>
    [Collection("site")]
    public class SiteTests
    {
        private readonly SiteFixture site;
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public SiteTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// RequestUri is the final address after redirects, which
        /// ProductIsCreatedEditedAndGetsPictures checks.
        /// </summary>
        private string Final(HttpResponseMessage response)
        {
            Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + response.RequestMessage.RequestUri);
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void EveryScreenOpensAndTheMenuLinksToThem()
        {
            var left = site.Get("/Home/Left");
            foreach (var list in new[] { "Product", "Category", "Brand", "Method", "Article", "ArticleType", "Advertising" })
            {
                Assert.Contains("/" + list + "/Index", left);
                Assert.Contains("/" + list + "/Create", left);
                // Each Create form must open with status 200; Get asserts it.
                site.Get("/" + list + "/Create");
            }
            Assert.Contains("/Member/Register", left);
            foreach (var screen in new[] { "Index", "Top", "Right", "Right_Top", "Table", "Login" })
            {
                site.Get("/Home/" + screen);
            }
            Assert.Contains("src=\"/Home/Left\"", site.Get("/Home/Index"));
            Assert.Contains("action=\"/Home/Index\"", site.Get("/Home/Login"));
            site.Get("/ProductAlbum/Index");
            site.Get("/Member/Index");
        }

        [Fact]
        public void AdvertisingIsCreatedListedOverPagesAndEdited()
        {
            // Eleven ads, newest first: the oldest, -0, ends up alone on page 2 when a page holds
            // ten rows.
            for (int i = 0; i < 11; i++)
            {
                Final(site.Post("/Advertising/Create", "Name", tag + "-" + i, "Names", tag, "Contents", "<b>" + i + "</b>"));
            }
            var first = Final(site.Client.GetAsync("/Advertising/Index").Result);
            Assert.Contains(tag + "-10", first);
            // The trailing "<" keeps "-0" from also matching "-10".
            Assert.DoesNotContain(tag + "-0<", first);
            Assert.Contains(tag + "-0<", site.Get("/Advertising/Index?page=2"));

            var id = site.Scalar("select Id from Advertising where Name = @p0", tag + "-0");
            Assert.Contains("value=\"" + tag + "\"", site.Get("/Advertising/Detail/" + id));
            Final(site.Post("/Advertising/Detail", "Id", id.ToString(), "Name", tag + "-edited", "Names", tag, "Contents", "<i>new</i>"));
            // Advertising keeps its Contents as raw HTML, unlike Method below.
            Assert.Equal("<i>new</i>", site.Scalar("select Contents from Advertising where Name = @p0", tag + "-edited"));
        }

        [Fact]
        public void CatalogueScreensStoreTheirRowsAndPictures()
        {
            // The picture goes to upload/category under the posted file name.
            Final(site.Post("/Category/Create", "Name", tag, "ParentCategoryId", "1", "DisplayOrder", "x", "PictureUrl", SiteFixture.Png));
            Final(site.Post("/Brand/Create", "Name", tag, "DisplayOrder", "4", "LogoUrl", SiteFixture.Png));
            Final(site.Post("/Method/Create", "Name", tag, "Contents", "<b>cash</b>"));
            Final(site.Post("/ArticleType/Create", "Name", tag, "DisplayOrder", "2"));
            var typeId = site.Scalar("select Id from ArticleType where Name = @p0", tag);
            Assert.Contains(tag, site.Get("/Article/Create"));
            Final(site.Post("/Article/Create", "Title", tag, "ArticleTypeId", typeId.ToString(), "Clicks", "7", "ImgUrl", SiteFixture.Png));

            // A non-number in an int field is stored as 0.
            Assert.Equal(0, site.Scalar("select DisplayOrder from Category where Name = @p0 and ParentCategoryId = 1", tag));
            // The logo is stored as the uploaded file name, not a path.
            Assert.Equal("shop-test.png", site.Scalar("select LogoUrl from Brand where Name = @p0", tag));
            // Method contents are stored HTML-escaped.
            Assert.Equal("&lt;b&gt;cash&lt;/b&gt;", site.Scalar("select Contents from Method where Name = @p0", tag));
            // Clicks posted as 7 is stored as the integer 7.
            Assert.Equal(7, site.Scalar("select Clicks from Article where Title = @p0 and ArticleTypeId = @p1", tag, typeId));
            foreach (var folder in new[] { "category", "brand", "article" })
            {
                Assert.True(File.Exists(Path.Combine(site.Upload, folder, "shop-test.png")), folder);
            }
            foreach (var list in new[] { "Category", "Brand", "Method", "ArticleType", "Article" })
            {
                Assert.Contains(tag, site.Get("/" + list + "/Index"));
            }
        }

        [Fact]
        public void ProductIsCreatedEditedAndGetsPictures()
        {
            // "true,false" is what a ticked MVC checkbox and its hidden field post, so only IsHot
            // is ticked, yet ShowPlace reads isHot|isPrice|isRecommend as asserted below.
            var created = site.Post("/Product/Create", "Name", tag, "IsHot", "true,false", "IsNew", "false", "CategoryId", "1", "SKU", "S1", "SalePrice", "12.5", "Quantity", "3");
            Assert.Contains("Pictures of " + tag, Final(created));
            var pid = site.Scalar("select Id from Product where Name = @p0", tag).ToString();
            // Create redirects to the album screen of the new product.
            Assert.Equal("/ProductAlbum/Create?pid=" + pid, created.RequestMessage.RequestUri.PathAndQuery);
            Assert.Equal("isHot|isPrice|isRecommend", site.Scalar("select ShowPlace from Product where Id = @p0", pid));
            Assert.Contains("/Product/Edit?pid=" + pid, site.Get("/Product/Index"));

            Assert.Contains("value=\"S1\"", site.Get("/Product/Edit?pid=" + pid));
            Final(site.Post("/Product/Edit", "Id", pid, "Name", tag + "-edited", "SKU", "S2", "Quantity", "many"));
            Assert.Equal("S2", site.Scalar("select Sku from Product where Id = @p0", pid));
            // A non-number in Quantity is stored as 0.
            Assert.Equal(0, site.Scalar("select Quantity from Product where Id = @p0", pid));

            // The response body is the saved file's name; both the picture and its small copy must
            // exist.
            var name = Final(site.Post("/Public/Upload", "album", SiteFixture.Png));
            Assert.True(File.Exists(Path.Combine(site.Upload, "product", name)));
            Assert.True(File.Exists(Path.Combine(site.Upload, "product/small", name)));
            Assert.Contains(name, Final(site.Post("/ProductAlbum/Create", "Url", name, "PruductId", pid)));
            var albumId = site.Scalar("select Id from ProductAlbum where Url = @p0 and PruductId = @p1", name, pid);
            // Makes this album the product's home picture, stored in Product.AlbumId.
            Final(site.Client.GetAsync("/ProductAlbum/IsHome?pid=" + pid + "&id=" + albumId).Result);
            Assert.Equal(Convert.ToInt32(albumId), site.Scalar("select AlbumId from Product where Id = @p0", pid));
            Assert.DoesNotContain(name, Final(site.Client.GetAsync("/ProductAlbum/Delete?pid=" + pid + "&id=" + albumId).Result));
            // SQLite returns count(*) as a long, hence 0L.
            Assert.Equal(0L, site.Scalar("select count(*) from ProductAlbum where Id = @p0", albumId));
            // Public/Delete takes a site-relative path and answers "Success" once the file is
            // gone.
            Assert.Equal("Success", site.Get("/Public/Delete?id=/upload/product/" + name));
            Assert.False(File.Exists(Path.Combine(site.Upload, "product", name)));
        }

        [Fact]
        public void ProductUpdateSetsTheContentsOfTheGivenProduct()
        {
            Final(site.Post("/Product/Create", "Name", tag));
            Final(site.Post("/Product/Create", "Name", tag));
            // Two products share the name, so Update must write to the posted Id alone.
            var pid = site.Scalar("select Id from Product where Name = @p0 and Id <> 2", tag).ToString();
            Final(site.Post("/Product/Update", "Id", pid, "Contents", "<p>" + tag + "</p>"));
            Assert.Equal("<p>" + tag + "</p>", site.Scalar("select Contents from Product where Id = @p0", pid));
        }

        [Fact]
        public void UploadsRefuseNonImagesAndDeleteStaysInTheProductFolder()
        {
            var before = site.NewUploads().Length;
            // Text in place of a picture is refused with 400 and the error message.
            var refused = site.Post("/Public/Upload", "album", new StringContent("not an image"));
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            Assert.Equal("格式不正确！", refused.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.BadRequest, site.Post("/Image/Upload", "upImg", new StringContent("text")).StatusCode);
            foreach (var form in new[] { "/Category/Create|Name|PictureUrl", "/Brand/Create|Name|LogoUrl", "/Article/Create|Title|ImgUrl" })
            {
                var fields = form.Split('|');
                // These forms answer with status 200 and the message as the body, instead of 400.
                Assert.Equal("格式不正确！", Final(site.Post(fields[0], fields[1], tag, fields[2], new StringContent("text"))));
            }
            // Nothing was saved, and no category row was written.
            Assert.Equal(before, site.NewUploads().Length);
            Assert.Equal(0L, site.Scalar("select count(*) from Category where Name = @p0", tag));

            // A picture cut short is saved but gives no thumbnail: the upload fails.
            var cut = site.Post("/Public/Upload", "album", SiteFixture.Png.Take(20).ToArray());
            // The cut picture passes the byte check but fails when the thumbnail is made, giving
            // 500 and "Error".
            Assert.Equal(HttpStatusCode.InternalServerError, cut.StatusCode);
            Assert.Equal("Error", cut.Content.ReadAsStringAsync().Result);
            // A path outside the upload folders is refused with "Fail" and the file stays.
            Assert.Equal("Fail", site.Get("/Public/Delete?id=/Web.config"));
            Assert.True(File.Exists(Path.Combine(site.Upload, "../Web.config")));
        }

        [Fact]
        public void ImageUploadStoresUnderCategory()
        {
            // Image/Upload keeps the original file name and returns it.
            Assert.Equal("shop-test.png", Final(site.Post("/Image/Upload", "upImg", SiteFixture.Png)));
            Assert.True(File.Exists(Path.Combine(site.Upload, "category", "shop-test.png")));
        }

        [Fact]
        public void EditorUploadPageSavesImagesAndRefusesTheRest()
        {
            const string page = "/FCKEditorSimpleNet/Web/MyImageUploadHandler/Default.aspx";
            var saved = Final(site.Post(page, "NewFile", SiteFixture.Png));
            Assert.Contains("图片上传成功！", saved);
            // The URL is the second quoted value: splitting a"b"c"url" on quotes gives a, b, c,
            // url, and index 3 is the URL.
            var url = saved.Split('"')[3];
            Assert.StartsWith("/upload/product/desc/", url);
            // Maps the /upload/... URL onto the Upload folder.
            Assert.True(File.Exists(site.Upload + url.Substring("/upload".Length)));

            var before = site.NewUploads().Length;
            Assert.Contains("图片格式不正确！", Final(site.Post(page, "NewFile", new StringContent("text"))));
            Assert.Equal(before, site.NewUploads().Length);
            // A form with no NewFile field gets this message.
            Assert.Contains("未获取图片对象！", Final(site.Post(page, "Other", "x")));
        }

        [Fact]
        public void SettingsMembersAndAdministrators()
        {
            Assert.Contains("name=\"Id\" value=\"1\"", site.Get("/WebConfig/Index"));
            // Update answers only POST; a GET finds nothing.
            Assert.Equal(HttpStatusCode.NotFound, site.Client.GetAsync("/WebConfig/Update").Result.StatusCode);
            Final(site.Post("/WebConfig/Update", "Id", "1", "Name", tag, "Tel", "123", "Icp", "icp"));
            Assert.Contains("value=\"" + tag + "\"", site.Get("/WebConfig/Index"));
            Assert.Equal("123", site.Scalar("select Tel from WebConfig where Id = 1"));

            Assert.Contains("Members", Final(site.Post("/Member/Register", "Email", tag + "@shop", "PassWord", "secret")));
            // The password is stored encoded with the site's configured key, which differs from
            // the tests' one.
            Assert.Equal(HttpSecurity.Encode("secret", "ShopPwdK"), site.Scalar("select PassWord from Member where Email = @p0", tag + "@shop"));

            for (int i = 0; i < 3; i++)
            {
                // Rows go in directly; ExecuteScalar on an insert returns nothing of use here.
                site.Scalar("insert into SuperUser (UserName) values (@p0)", tag + i);
            }
            // tag0, inserted first, is listed on page 2 and not on page 1.
            Assert.Contains(tag + "0", site.Get("/SuperUser/Index?page=2"));
            Assert.DoesNotContain(tag + "0", site.Get("/SuperUser/Index"));
        }
    }
}
