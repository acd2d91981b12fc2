/*
 * Stores objects in the session as JSON strings and reads them back as a given type.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ECommerce.Web.Helpers
{
    public static class SessionHelper
    {
        public static void SetObjectAsJson(this ISession session, string key, object value)
        {
            session.SetString(key, JsonConvert.SerializeObject(value));
        }

        public static T GetObjectFromJson<T>(this ISession session, string key)
        {
            var value = session.GetString(key);

            // A missing key gives default(T), which is null for reference types and zero for
            // numbers, instead of throwing.
            return value == null ? default(T) :
                JsonConvert.DeserializeObject<T>(value);
        }
    }
}
