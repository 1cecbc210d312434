/*
 * Runs the services outside the web site against the site's SQLite database, creating the database
 * from ShopDb.sql when the file is missing. It fakes one HttpContext so the services find their
 * per-request context, seeds a three-level category tree, products, an album, an article, an
 * advertisement and users, then prints each lookup. Every run adds its rows again, so later runs
 * print more. The context is disposed at the end, as a request's end would do.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;
using Common;
using EntityModel;
using Services;

namespace ServicesExample
{
    /// <summary>
    /// Adds a little data of its own to the site's database and calls each service that no admin
    /// screen reaches, printing what comes back.
    ///   mono ServicesExample.exe [folder of ShopDb.db]   (default: the site's App_Data)
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Climbs from the executable's folder until it finds the one holding start.sh; TrimEnd
            // drops the trailing slash of BaseDirectory so GetDirectoryName yields the parent:
            // "/r/bin/" becomes "/r/bin", then "/r".
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            string data = args.Length > 0 ? args[0] : Path.Combine(root, "Heart/src/App_Data");
            // Sets the folder that a connection string's |DataDirectory| placeholder resolves to.
            AppDomain.CurrentDomain.SetData("DataDirectory", data);
            // Only a missing file is created, by running the whole script as one command; an
            // existing database is reused.
            if (!File.Exists(Path.Combine(data, "ShopDb.db")))
            {
                Directory.CreateDirectory(data);
                using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(data, "ShopDb.db")))
                using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(root, "EntityModel/src/ShopDb.sql")), connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }

            // The services keep their context in HttpContext.Current.Items, one per request, as in
            // the site. Mono reads configuration for an HttpContext as for a site at .appPath.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // The query string here is what WebBase.GetQuery and GetQueryInt read further down:
            // "phones" and 2.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", "category=phones&page=2"), new HttpResponse(TextWriter.Null));

            var categoryService = new CategoryService();
            var phones = new Category { Name = "Phones", ParentCategoryId = 1, Status = 1, DisplayOrder = 1 };
            categoryService.Create(phones);
            // Each Create fills in the new Id, which the next category uses as its parent: Phones,
            // then Smartphones, then Android.
            var smart = new Category { Name = "Smartphones", ParentCategoryId = phones.Id, Status = 1, DisplayOrder = 2 };
            categoryService.Create(smart);
            var android = new Category { Name = "Android", ParentCategoryId = smart.Id, Status = 1, DisplayOrder = 3 };
            categoryService.Create(android);

            var productService = new ProductService();
            // ProductService.Create returns the new Id, which the album below links to.
            int phoneA = productService.Create(new Product { Name = "Phone A", CategoryId = android.Id, Status = 1, DisplayOrder = 1, SalePrice = 199m });
            productService.Create(new Product { Name = "Phone B", CategoryId = smart.Id, Status = 1, DisplayOrder = 2, SalePrice = 299m });
            // Status 0, so the status-filtered product lists leave it out.
            productService.Create(new Product { Name = "Phone C (hidden)", CategoryId = android.Id, Status = 0, DisplayOrder = 3 });
            var albumService = new ProductAlbumService();
            albumService.Create(new ProductAlbum { Url = "phone-a.jpg", PruductId = phoneA, DisplayOrder = 1 });

            var type = new ArticleType { Name = "News", Status = 1, DisplayOrder = 1 };
            new ArticleTypeService().Create(type);
            var articleService = new ArticleService();
            var article = new Article { Title = "New phones in stock", ArticleTypeId = type.Id, Status = 1, DisplayOrder = 1, CreateOn = DateTime.Now };
            articleService.Create(article);

            var advertisingService = new AdvertisingService();
            advertisingService.Create(new Advertising { Name = "Home banner", Names = "home_banner", Contents = "<img src=\"banner.jpg\" />" });

            var memberService = new MemberService();
            // Register is handed an already encoded password and stores it as given.
            memberService.Register("ann@example.com", WebBase.Encode("secret"));
            memberService.Create(new Member { Email = "bob@example.com", PassWord = WebBase.Encode("hunter2") });
            int adminId = new SuperUserService().Create(new SuperUser { UserName = "admin", Pwd = WebBase.Encode("admin123"), Status = true, Role = 1 });

            Print("CategoryService.GetListById(Phones)", categoryService.GetListById(phones.Id).Select(c => c.Name));
            Print("CategoryService.GetListById(Android)", categoryService.GetListById(android.Id).Select(c => c.Name));
            Print("CategoryService.GetParentCategoryName(Phones)", categoryService.GetParentCategoryName(phones.Id).Name);
            Print("CategoryService.GetParentCategoryName(Android)", categoryService.GetParentCategoryName(android.Id).Name);
            // Collects the Ids of every category below Phones, here Smartphones and Android, into
            // the list passed in.
            Print("CategoryService.FindChiledRoles(Phones)", categoryService.FindChiledRoles(new System.Collections.Generic.List<int>(), phones));
            Print("ProductService.GetListByCategoryId(Android)", productService.GetListByCategoryId(android.Id).Select(p => p.Name));
            // Walks Phones and all its subcategories, so Phone A and Phone B print with their
            // category names, without the hidden Phone C.
            Print("ProductService.GetAllPruductById(Phones)", productService.GetAllPruductById(phones.Id).Select(p => p.Name + " " + p.Category.Name));
            Print("ArticleService.GetList", articleService.GetList().Select(a => a.Title).Take(5));
            Print("ArticleService.GetListByCategoryId(News)", articleService.GetListByCategoryId(type.Id).Select(a => a.Title));
            var model = articleService.GetModel(article.Id);
            Print("ArticleService.GetModel", model.Title + " in " + model.ArticleType.Name);
            Print("ProductAlbumService.GetList", albumService.GetList().Select(a => a.Url).Take(5));
            Print("AdvertisingService.GetModule(home_banner)", advertisingService.GetModule("home_banner").Contents);
            Print("MemberService.GetAllList", memberService.GetAllList().Select(m => m.Email).Take(5));
            Print("SuperUserService.Create", "admin has Id " + adminId);
            // The value Register stored, so Decode below gives back "secret".
            string stored = memberService.GetAllList().First(m => m.Email == "ann@example.com").PassWord;
            Print("WebBase.Encode(secret)", stored);
            Print("WebBase.Decode", WebBase.Decode(stored));
            Print("WebBase.GetQuery(category)", WebBase.GetQuery("category"));
            Print("WebBase.GetQueryInt(page)", WebBase.GetQueryInt("page"));
            Print("WebBase.GetSetConfigValueStr(PageSize)", WebBase.GetSetConfigValueStr("PageSize"));
            // Escapes the angle brackets and quotes, so the markup prints as text.
            Print("WebBase.RepleaseContentStr", WebBase.RepleaseContentStr("<b class=\"sale\">Sale</b>"));

            // Disposes the context kept for the fake request.
            DbContextHelper.DisposeCurrentDbContext();
        }

        private static void Print(string call, object result)
        {
            // A string is itself IEnumerable, so it is excluded; otherwise "abc" would print as
            // "a, b, c".
            var list = result as System.Collections.IEnumerable;
            if (list != null && !(result is string))
            {
                result = string.Join(", ", list.Cast<object>());
            }
            Console.WriteLine(call + ": " + result);
        }
    }
}
