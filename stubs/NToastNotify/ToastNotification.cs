// Stand-in for the NToastNotify package, which no registry here serves: only what the admin
// controllers call. The message is kept in TempData["Toast"] and the layout shows it once on the
// next page.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace NToastNotify
{
    public class ToastrOptions
    {
        public string Title { get; set; }
    }

    public interface IToastNotification
    {
        void AddSuccessToastMessage(string message, ToastrOptions toastrOptions);
    }

    public class ToastNotification : IToastNotification
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ITempDataDictionaryFactory _tempDataFactory;

        public ToastNotification(IHttpContextAccessor httpContextAccessor, ITempDataDictionaryFactory tempDataFactory)
        {
            _httpContextAccessor = httpContextAccessor;
            _tempDataFactory = tempDataFactory;
        }

        public void AddSuccessToastMessage(string message, ToastrOptions toastrOptions)
        {
            _tempDataFactory.GetTempData(_httpContextAccessor.HttpContext)["Toast"] = toastrOptions.Title + " " + message;
        }
    }
}
