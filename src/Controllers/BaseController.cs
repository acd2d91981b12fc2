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
            // The appended cookie reaches the browser only with this response. The value read
            // below comes from the incoming request, so a first visit falls back to "tr".
            Response.Cookies.Append("lang", "tr", cookieOptions);
            return Request.Cookies["lang"]?.ToString() ?? "tr";
        }
    }
}
