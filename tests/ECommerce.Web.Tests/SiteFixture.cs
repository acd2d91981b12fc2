/*
 * Test host shared by every test in a class. It boots the real app through WebApplicationFactory
 * with a fresh SQLite file and points the search-index URL at a local Python server started from
 * stubs/elasticsearch. The server is killed when the factory is disposed.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace ECommerce.Web.Tests
{
    // The real start on a temporary SQLite file, with the search-index stand-in on a free port.
    public class SiteFixture : WebApplicationFactory<Program>
    {
        private readonly Process _elastic;

        public string ElasticUrl { get; }

        public SiteFixture()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped so the Python server
            // can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ElasticUrl = "http://localhost:" + port;
            listener.Stop();
            var root = AppContext.BaseDirectory;
            // Walks up from the test output folder to the first ancestor that has a "stubs"
            // folder.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root);
            }
            _elastic = Process.Start("python3", $"{root}/stubs/elasticsearch/server.py {port}");
            using var http = new HttpClient();
            // Polls every 100 ms: a refused connection faults the task, and any HTTP response
            // counts as ready.
            while (!http.GetAsync(ElasticUrl).ContinueWith(t => t.IsCompletedSuccessfully).Result)
            {
                Thread.Sleep(100);
            }
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Each factory gets a new empty database file, which EnsureCreated then builds and
            // seeds.
            builder.UseSetting("ConnectionStrings:DefaultConnection", "Data Source=" + Path.GetTempFileName());
            builder.UseSetting("ElasticSearch:Url", ElasticUrl);
        }

        protected override void Dispose(bool disposing)
        {
            // Stops the Python server before the host is torn down.
            _elastic.Kill();
            base.Dispose(disposing);
        }
    }
}
