/*
 * End-to-end tests that drive the running app with HttpClient: sign-in and roles, the admin add,
 * update and delete pages, validation messages, the about and news pages, language filtering by
 * cookie, AirSpring paging and search, and the search-index pages. Two unit tests cover the
 * language-cookie helper and the session JSON helper. All tests in the class share one database,
 * so each tags its rows with a fresh Guid and checks for content it added itself.
 */
using System.Net;
using System.Text.RegularExpressions;
using ECommerce.Data.Context;
using ECommerce.Entity.Entities;
using ECommerce.Web.Controllers;
using ECommerce.Web.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace ECommerce.Web.Tests
{
    public class SiteTests(SiteFixture site) : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// Builds a URL-encoded body from name and value pairs in the order given.
        /// </summary>
        private static FormUrlEncodedContent Form(params (string, string)[] fields) =>
            new(fields.Select(x => KeyValuePair.Create(x.Item1, x.Item2)));

        /// <summary>
        /// HTML-decoded because Razor encodes non-ASCII letters as entities, and the assertions
        /// match Turkish text literally.
        /// </summary>
        private static async Task<string> Read(Task<HttpResponseMessage> response) =>
            WebUtility.HtmlDecode(await (await response).Content.ReadAsStringAsync());

        /// <summary>
        /// Counts only bare "&lt;tr&gt;" openings, so a row tag with attributes is not counted.
        /// </summary>
        private static int Rows(string html) => Regex.Matches(html, "<tr>").Count;

        /// <summary>
        /// The path of the last request after redirects are followed, which shows where a redirect
        /// landed.
        /// </summary>
        private static string Path(HttpResponseMessage response) => response.RequestMessage.RequestUri.AbsolutePath;

        /// <summary>
        /// Runs the callback on a fresh scoped context and then saves, so an entity added inside it
        /// is stored with its generated Id when returned.
        /// </summary>
        private T Db<T>(Func<AppDbContext, T> use)
        {
            using var scope = site.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            var result = use(db);
            db.SaveChanges();
            return result;
        }

        /// <summary>
        /// Single works because the seed holds exactly one language per code.
        /// </summary>
        private Guid LanguageId(string code) => Db(db => db.Languages.Single(x => x.Code == code).Id);

        /// <summary>
        /// The client keeps the auth cookie for later calls; the POST result is ignored, so a
        /// failed sign-in only shows as a later redirect to login.
        /// </summary>
        private async Task<HttpClient> SignIn(string userName = "superadmin", string password = "Superadmin123")
        {
            var client = site.CreateClient();
            await client.PostAsync("/Customer/Account/Login", Form(("userName", userName), ("password", password)));
            return client;
        }

        // Adds a row on the Add page, updates it, deletes it, and gives the list after the update.
        private async Task<string> AddUpdateDelete(string page, params (string, string)[] fields)
        {
            var client = await SignIn();
            // A unique hyphen-free title keeps rows apart across tests and is safe inside the
            // regex below.
            var title = "A" + Guid.NewGuid().ToString("N");
            // The add POST redirects to the list, which shows the success notice.
            var list = await Read(client.PostAsync($"/Admin/{page}Add", Form([("Title", title), .. fields])));
            Assert.Contains($"{title} başarıyla eklendi.</p>", list);
            // The notice appears once: a fresh GET of the list no longer has it.
            Assert.DoesNotContain("başarıyla", await Read(client.GetAsync("/Admin/" + page)));
            // Singleline lets .*? cross line breaks, and the lazy match takes the first Update
            // link after the title cell, which is in the same row.
            var id = Regex.Match(list, title + "</td>.*?Update/([^\"]+)", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains($"value=\"{title}\"", await Read(client.GetAsync($"/Admin/{page}Update/{id}")));
            // The extra fields are posted again, so language and category survive the update.
            var updated = await Read(client.PostAsync($"/Admin/{page}Update", Form([("Id", id), ("Title", "U" + title), .. fields])));
            Assert.Contains($"<td>U{title}</td>", updated);
            // Delete is refused for GET and works only as a POST.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync($"/Admin/{page}Delete/{id}")).StatusCode);
            // The antiforgery token comes from the hidden field on the list, paired with the
            // cookie the client already holds.
            var token = Regex.Match(updated, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
            list = await Read(client.PostAsync($"/Admin/{page}Delete/{id}", Form(("__RequestVerificationToken", token))));
            Assert.Contains("başarıyla silindi.", list);
            Assert.DoesNotContain(title, list);
            // Callers check the joined columns on the list shown after the update.
            return updated;
        }

        [Fact]
        public async Task SignIn_ChecksThePasswordAndTheRole()
        {
            const string list = "/Admin/ProductManagment/ProductCategory", add = list + "Add", login = "/Customer/Account/Login";
            // An anonymous request is redirected to login.
            Assert.Equal(login, Path(await site.CreateClient().GetAsync(list)));
            // A wrong password shows the form again with the error.
            var wrong = await Read(site.CreateClient().PostAsync(login, Form(("userName", "superadmin"), ("password", "wrong"))));
            Assert.Contains("Kullanıcı adı veya şifre hatalı.", wrong);
            // The admin account can open the add page.
            Assert.Equal(add, Path(await (await SignIn()).GetAsync(add)));
            var user = await SignIn("user", "User123");
            // The "user" account can read the list, but the add page sends it to the access-denied
            // path, which is the login page.
            Assert.Equal(list, Path(await user.GetAsync(list)));
            Assert.Equal(login, Path(await user.GetAsync(add)));
        }

        [Fact]
        public async Task ProductCategory_AddUpdateDeleteWithItsLanguage()
        {
            var list = await AddUpdateDelete("ProductManagment/ProductCategory", ("LanguageId", LanguageId("en").ToString()));
            // The language code cell follows the title cell.
            Assert.Matches("</td>\\s*<td>en</td>", list);
        }

        [Fact]
        public async Task Product_AddUpdateDeleteWithItsCategoryAndLanguage()
        {
            // The category is stored directly as "tr" while the product is posted as "en", so the
            // list must show the category title followed by "en".
            var category = Db(db => db.Add(new ProductCategory { Title = "C" + Guid.NewGuid(), LanguageId = LanguageId("tr") }).Entity);
            var list = await AddUpdateDelete("ProductManagment/Product", ("LanguageId", LanguageId("en").ToString()), ("ProductCategoryId", category.Id.ToString()));
            Assert.Matches($"</td>\\s*<td>{category.Title}</td>\\s*<td>en</td>", list);
        }

        [Fact]
        public async Task SocialSetting_AddUpdateDelete()
        {
            // Social settings need only a title.
            await AddUpdateDelete("SpecialSetting/SocialSetting");
        }

        [Fact]
        public async Task ContactAndSiteSetting_SaveAChangeAndShowItAgain()
        {
            var client = await SignIn();
            // Each page is posted with the Id of its only seeded row, so the existing row is
            // updated, and the returned form must show the new value.
            foreach (var (page, field, id) in new[] { ("Contact", "Address", Db(db => db.Contacts.Single().Id)), ("SiteSetting", "Title", Db(db => db.SiteSettings.Single().Id)) })
            {
                var value = "V" + Guid.NewGuid();
                var form = await Read(client.PostAsync($"/Admin/SpecialSetting/{page}Update", Form(("Id", id.ToString()), (field, value))));
                Assert.Contains($"value=\"{value}\"", form);
            }
        }

        [Fact]
        public async Task EmptyField_BringsTheFormBackWithTheMessage()
        {
            var client = await SignIn();
            var category = Db(db => db.Add(new ProductCategory { Title = "C" + Guid.NewGuid(), LanguageId = LanguageId("tr") }).Entity);
            foreach (var page in new[] { "ProductCategoryAdd", "ProductCategoryUpdate", "ProductAdd", "ProductUpdate" })
            {
                // An empty title shows the form again with the Turkish message and a refilled
                // language dropdown.
                var form = await Read(client.PostAsync("/Admin/ProductManagment/" + page, Form(("Title", ""))));
                Assert.Contains("'Title' boş olmamalı.", form);
                Assert.Contains(">tr</option>", form);
                // Only the product pages list categories: "ProductCategoryAdd" starts with
                // "ProductC", so the form must not contain the category title, while "ProductAdd"
                // must contain it.
                Assert.Equal(page.StartsWith("ProductC"), !form.Contains(category.Title));
            }
            // The contact form gives the same message for an empty Address.
            Assert.Contains("'Address' boş olmamalı.", await Read(client.PostAsync("/Admin/SpecialSetting/ContactUpdate", Form(("Address", "")))));
        }

        [Fact]
        public async Task AboutAndNews_ShowTheirRows()
        {
            var seo = "s" + Guid.NewGuid().ToString("N");
            // The category and its article share one Seo value, looked up by different pages.
            var category = Db(db => db.Add(new AboutCategory { Seo = seo }).Entity);
            var about = Db(db => db.Add(new About { Title = "T" + seo, Content = "C" + seo, Seo = seo, AboutCategoryId = category.Id }).Entity);
            var client = site.CreateClient();
            // /about/{seo} shows the article, and /news/{seo} links to /newsdetail/{id} under the
            // article's title.
            Assert.Contains(about.Content, await Read(client.GetAsync("/about/" + seo)));
            Assert.Contains($"/newsdetail/{about.Id}\">{about.Title}", await Read(client.GetAsync("/news/" + seo)));
            Assert.Contains(about.Title, await Read(client.GetAsync("/news?id=" + category.Id)));
            Assert.Contains(about.Content, await Read(client.GetAsync("/newsdetail/" + about.Id)));
            // A Seo value that matches nothing gives 404.
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/news/x" + seo)).StatusCode);
        }

        [Fact]
        public async Task DocumentsAndTimeline_FollowTheLangSessCookie()
        {
            var tag = Guid.NewGuid().ToString("N");
            foreach (var code in new[] { "tr", "en" })
            {
                // One document and one timeline row per language, each titled with its code and
                // the tag.
                Db(db => db.Add(new Document { Title = "D" + code + tag, LanguageId = LanguageId(code) }));
                Db(db => db.Add(new Timeline { Title = "T" + code + tag, LanguageId = LanguageId(code) }));
            }
            var client = site.CreateClient();
            // Without a cookie, only the "tr" rows are shown.
            var documents = await Read(client.GetAsync("/about/documents"));
            Assert.Contains("Dtr" + tag, documents);
            Assert.DoesNotContain("Den" + tag, documents);
            // The langSess=en cookie goes with every later request, so only "en" rows appear.
            client.DefaultRequestHeaders.Add("Cookie", "langSess=en");
            var timeline = await Read(client.GetAsync("/about/timeline"));
            Assert.Contains("Ten" + tag, timeline);
            Assert.DoesNotContain("Ttr" + tag, timeline);
        }

        [Fact]
        public async Task AirSpring_FillsAnEmptyTablePagesSortsAndSearches()
        {
            var client = site.CreateClient();
            // "/" reaches AirSpring Index by the default route, newest OrderCode first. A
            // last-page link to page 20 at 5 rows per page means 100 rows.
            var first = await Read(client.GetAsync("/"));
            Assert.Contains("<td>100099</td>", first);
            Assert.Contains("currentPage=20&", first);
            // Ascending page 2 holds 5 rows, one of them 100005.
            var second = await Read(client.GetAsync("/AirSpring?currentPage=2&isAscending=true"));
            Assert.Equal(5, Rows(second));
            Assert.Contains("<td>100005</td>", second);
            // The page-2 link of the search results keeps the keyword.
            var search = await Read(client.GetAsync("/AirSpring/Search?keyword=MERCEDES"));
            Assert.Contains("<td>100089</td>", search);
            Assert.Contains("keyword=MERCEDES&currentPage=2&", search);
            // The SearchName POST returns 3 rows for the same keyword.
            Assert.Equal(3, Rows(await Read(client.PostAsync("/AirSpring/SearchName", Form(("keyword", "MERCEDES"))))));
        }

        [Fact]
        public async Task ElasticPages_ReadTheSearchIndex()
        {
            using var http = new HttpClient();
            for (var i = 0; i < 7; i++)
            {
                // Seven documents go straight into the index server: six SCANIA and one VOLVO,
                // with the field name in lower camel case.
                await http.PutAsync($"{site.ElasticUrl}/air-springs/_doc/{i}", new StringContent($"{{\"oemTitle\":\"{(i < 6 ? "SCANIA" : "VOLVO")}\"}}"));
            }
            var client = site.CreateClient();
            // The index page lists all seven documents.
            Assert.Equal(7, Rows(await Read(client.GetAsync("/AirSpring/ElasticIndex"))));
            var found = await Read(client.GetAsync("/AirSpring/SearchElastic?keyword=scan"));
            Assert.Equal(6, Rows(found));
            Assert.DoesNotContain("VOLVO", found);
            // The name search returns 5 rows although 6 match.
            Assert.Equal(5, Rows(await Read(client.PostAsync("/AirSpring/SearchNameElastic", Form(("keyword", "scan"))))));
        }
    }

    public class HelperTests
    {
        [Fact]
        public void LanguageCode_ReadsTheLangCookieElseTr()
        {
            // A bare DefaultHttpContext, so the request has no cookies.
            var controller = new BaseController { ControllerContext = new() { HttpContext = new DefaultHttpContext() } };
            // With no cookie, the helper returns "tr" and writes a lang=tr cookie.
            Assert.Equal("tr", controller.LanguageCode());
            Assert.StartsWith("lang=tr", controller.Response.Headers.SetCookie.ToString());
            // An incoming lang=en cookie is returned as "en" and written again.
            controller.Request.Headers.Cookie = "lang=en";
            Assert.Equal("en", controller.LanguageCode());
            Assert.Contains("lang=en", controller.Response.Headers.SetCookie.ToString());
        }

        [Fact]
        public void SessionHelper_KeepsAnObjectAsJson()
        {
            // A real DistributedSession backed by an in-memory cache, so values pass through
            // actual byte storage.
            var cache = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
            ISession session = new DistributedSession(cache, "key", TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true);
            session.SetObjectAsJson("cart", new List<int> { 1, 2 });
            // The list survives the JSON round trip, and a missing key gives null.
            Assert.Equal([1, 2], session.GetObjectFromJson<List<int>>("cart"));
            Assert.Null(session.GetObjectFromJson<List<int>>("missing"));
        }
    }
}
