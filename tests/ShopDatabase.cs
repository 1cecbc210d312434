using System;
using System.Configuration;
using System.Reflection;
using System.Data.SQLite;
using System.IO;
using System.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shop.Tests
{
    /// <summary>
    /// A fresh database made from the shipped schema, and the request context the services rely on.
    /// </summary>
    public static class ShopDatabase
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <returns>The folder that holds the new ShopDb.db.</returns>
        public static string Create()
        {
            var folder = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var connection = Open(folder))
            using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(Root, "EntityModel/src/ShopDb.sql")), connection))
            {
                command.ExecuteNonQuery();
            }
            return folder;
        }

        public static SQLiteConnection Open(string folder)
        {
            var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "ShopDb.db"));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Points this process's ShopDbEntities at one fresh database, made on first use.
        /// </summary>
        public static void UseInProcess()
        {
            lock (Root)
            {
                if (AppDomain.CurrentDomain.GetData("DataDirectory") == null)
                {
                    AppDomain.CurrentDomain.SetData("DataDirectory", Create());
                }
            }
        }

        /// <summary>
        /// Starts a request as the site would, so DbContextHelper gives it a context of its own.
        /// </summary>
        public static void NewRequest(string query = "")
        {
            UseInProcess();
            // Mono's HttpRuntime turns configuration over to the web configuration system, which
            // outside a hosted site reads the test host's config; the test's own is kept instead.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var clientConfig = configSystem.GetValue(null);
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(TextWriter.Null));
            configSystem.SetValue(null, clientConfig);
        }
    }
}
