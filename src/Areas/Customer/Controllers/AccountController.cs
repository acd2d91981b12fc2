/*
 * Signs users in against the "Users" entries in configuration: the GET action shows the form, and
 * the POST action either shows it again with an error or issues an authentication cookie carrying
 * name and role claims, then redirects.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;

namespace ECommerce.Web.Areas.Customer.Controllers
{
    [Area("Customer")]
    public class AccountController : Controller
    {
        private readonly IConfiguration _configuration;

        public AccountController(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        [HttpGet]
        public IActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public async Task<IActionResult> Login(string userName, string password, string returnUrl)
        {
            // A match needs the UserName and Password of the same child entry to be equal to the
            // posted values, compared with ordinal, case-sensitive ==; if several entries match,
            // the first one wins.
            var user = _configuration.GetSection("Users").GetChildren().FirstOrDefault(x => x["UserName"] == userName && x["Password"] == password);
            if (user == null)
            {
                ModelState.AddModelError("", "Kullanıcı adı veya şifre hatalı.");
                return View();
            }

            // The role claim is read from the matched entry's "Role" key, and role checks on other
            // pages depend on it.
            var claims = new[] { new Claim(ClaimTypes.Name, userName), new Claim(ClaimTypes.Role, user["Role"]) };
            await HttpContext.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme)));
            // A null, empty or absolute returnUrl fails IsLocalUrl and falls back to "/".
            return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "/");
        }
    }
}
