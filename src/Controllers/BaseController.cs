using Microsoft.AspNetCore.Mvc;

namespace ECommerce.Web.Controllers
{
    /// <summary>
    /// Base for controllers that need the "lang" language cookie.
    /// </summary>
    public class BaseController : Controller
    {
        public string LanguageCode()
        {
            CookieOptions cookieOptions = new CookieOptions();
            cookieOptions.Expires = DateTime.Now.AddYears(1);
            // The cookie is renewed with the language the request holds, "tr" on a first visit.
            Response.Cookies.Append("lang", Request.Cookies["lang"] ?? "tr", cookieOptions);
            return Request.Cookies["lang"] ?? "tr";
        }
    }
}
