/*
 * Serves the about, news, document and timeline pages. Each action makes one call on an injected
 * service and hands the result's Data to a view. The about page passes its content through
 * ViewBag, and the others pass it as the view model. Only the slug-based news listing checks for a
 * missing category and answers 404; the other actions pass Data on unchecked. Documents and
 * timeline read the language from the langSess cookie.
 */
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Mvc;

namespace ECommerce.Web.Controllers
{
    public class AboutController : Controller
    {
        private readonly IAboutService _aboutService;
        private readonly IAboutCategoryService _aboutCategoryService;
        private readonly IDocumentService _documentService;
        private readonly ITimelineService _timelineService;

        public AboutController(IAboutService aboutService, IAboutCategoryService aboutCategoryService, IDocumentService documentService, ITimelineService timelineService)
        {
            _aboutService = aboutService;
            _aboutCategoryService = aboutCategoryService;
            _documentService = documentService;
            _timelineService = timelineService;
        }

        [Route("about/{seo}")]
        public async Task<IActionResult> About(string seo)
        {
            var response = await _aboutService.GetBySeoAsync(seo);
            // The view reads this entry from ViewBag rather than from a model, so renaming the key
            // means changing the view as well.
            ViewBag.AboutContent = response.Data;

            return View();
        }

        [Route("news/{seo}")]
        public async Task<IActionResult> News(string seo)
        {
            // The seo slug resolves to a category, and its Id selects the news list.
            var responseCategory = await _aboutCategoryService.GetBySeoAsync(seo);
            var category = responseCategory.Data;
            // An unknown slug yields no category, and without this check the category.Id access
            // below would throw a NullReferenceException.
            if (category == null)
                return NotFound();
            var response = await _aboutService.GetAllByCategoryIdAsync(category.Id);

            return View(response.Data);
        }

        /// <summary>
        /// The route template has no id segment, so the Guid binds from the query string or form;
        /// when it is absent it stays Guid.Empty.
        /// </summary>
        [Route("news")]
        public async Task<IActionResult> News(Guid id)
        {
            var response = await _aboutService.GetAllByCategoryIdAsync(id);

            return View(response.Data);
        }

        [Route("newsdetail/{id}")]
        public async Task<IActionResult> NewsDetail(Guid id)
        {
            var response = await _aboutService.GetByIdAsync(id);

            return View(response.Data);
        }

        [Route("about/documents")]
        public async Task<IActionResult> Documents()
        {
            //langSess
            var response = await _documentService.GetAllNoneAsync(Request.Cookies["langSess"] ?? "tr");

            return View(response.Data);
        }

        [Route("about/timeline")]
        public async Task<IActionResult> Timeline()
        {
            //langSess
            var response = await _timelineService.GetAllNoneAsync(Request.Cookies["langSess"] ?? "tr");

            return View(response.Data);
        }
    }
}
