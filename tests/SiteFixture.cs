/*
 * Runs the real admin site for the browser-level tests and gives them helpers to reach it. The
 * constructor picks a free loopback port, snapshots the shared upload folder, starts start.sh with
 * SHOP_DATA pointing at a new temporary folder, and polls until the site answers. Tests then use
 * Get, Post and Scalar, the last reading the site's SQLite file directly. Dispose stops the
 * process, deletes only files that appeared since the snapshot, and removes the temporary data.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Shop.Tests
{
    /// <summary>
    /// The admin site started through start.sh on a free loopback port with a fresh database;
    /// stopped afterwards, and the files its tests uploaded removed.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// A unique temporary folder passed as SHOP_DATA, so each fixture gets a fresh database;
        /// deleted in Dispose.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "shop-site-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The site's real upload folder, which is shared, so new files are found by comparing
        /// against uploadedBefore.
        /// </summary>
        public readonly string Upload = Path.Combine(ShopDatabase.Root, "Heart/src/upload");
        public readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
        private readonly HashSet<string> uploadedBefore;
        private readonly Process site;

        public SiteFixture()
        {
            // Binding port 0 lets the system choose a free port; the listener is stopped so the
            // site can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Client.BaseAddress = new Uri("http://127.0.0.1:" + port);
            // Taken before the site starts, so NewUploads reports only this run's files.
            uploadedBefore = new HashSet<string>(UploadedFiles());

            // UseShellExecute must be false for EnvironmentVariables to apply.
            var start = new ProcessStartInfo("bash", Path.Combine(ShopDatabase.Root, "start.sh") + " " + port) { UseShellExecute = false };
            start.EnvironmentVariables["SHOP_DATA"] = Data;
            site = Process.Start(start);
            // Polls every half second; a refused connection surfaces through Result as an
            // AggregateException and is ignored, until three minutes pass or the process exits.
            for (var until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500))
            {
                try
                {
                    if (Client.GetAsync("/Home/Top").Result.StatusCode == HttpStatusCode.OK) break;
                }
                catch (AggregateException)
                {
                }
                Assert.True(DateTime.Now < until && !site.HasExited, "the site did not start");
            }
        }

        public string[] UploadedFiles()
        {
            // Placeholder .gitkeep files are skipped, so they never count as uploads and are never
            // deleted.
            return Directory.GetFiles(Upload, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".gitkeep")).ToArray();
        }

        public string[] NewUploads()
        {
            return UploadedFiles().Where(f => !uploadedBefore.Contains(f)).ToArray();
        }

        public string Get(string url)
        {
            var response = Client.GetAsync(url).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// A valid 4 by 4 PNG, built once and shared by all tests.
        /// </summary>
        public static readonly byte[] Png = MakePng();

        private static byte[] MakePng()
        {
            using (var bitmap = new System.Drawing.Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Posts a form, each pair a field name and its value: a byte[] is a PNG file, other
        /// HttpContent a file of its own type.
        /// </summary>
        public HttpResponseMessage Post(string url, params object[] fields)
        {
            var form = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Fields come in name and value pairs: Post(url, "Name", "x", "LogoUrl", Png)
                // sends Name as text and LogoUrl as shop-test.png.
                var bytes = fields[i + 1] as byte[];
                var file = fields[i + 1] as HttpContent;
                if (bytes != null)
                {
                    file = new ByteArrayContent(bytes);
                    file.Headers.ContentType = new MediaTypeHeaderValue("image/png");
                }
                if (file != null)
                    form.Add(file, (string)fields[i], "shop-test" + (bytes != null ? ".png" : ".txt"));
                else
                    form.Add(new StringContent((string)fields[i + 1]), (string)fields[i]);
            }
            return Client.PostAsync(url, form).Result;
        }

        /// <summary>The first column of the first row, each @p0, @p1… taken from args.</summary>
        public object Scalar(string sql, params object[] args)
        {
            // Opens the fixture's own database inside Data.
            using (var connection = ShopDatabase.Open(Data))
            using (var command = new SQLiteCommand(sql, connection))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, args[i]);
                }
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Sends TERM to the bash process started from start.sh, then waits up to 30 seconds
            // for it to exit.
            Process.Start("kill", "-TERM " + site.Id).WaitForExit();
            site.WaitForExit(30000);
            foreach (var file in NewUploads())
            {
                File.Delete(file);
            }
            Directory.Delete(Data, true);
        }
    }

    /// <summary>
    /// Every class in the "site" collection shares one SiteFixture, so the site starts once, and
    /// xUnit runs those classes one after another.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
