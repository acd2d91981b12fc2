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

    public class ToastNotification(IHttpContextAccessor httpContextAccessor, ITempDataDictionaryFactory tempDataFactory) : IToastNotification
    {
        public void AddSuccessToastMessage(string message, ToastrOptions toastrOptions)
        {
            tempDataFactory.GetTempData(httpContextAccessor.HttpContext)["Toast"] = toastrOptions.Title + " " + message;
        }
    }
}
