/*
 * Builds Turkish success notices for an entity name, meaning "added", "updated" or "deleted
 * successfully".
 */
namespace ECommerce.Web.ResultMessages
{
    public static class Messages
    {
        public static class Mesaj
        {
            public static string Add(string name) => $"{name} başarıyla eklendi.";

            public static string Update(string name) => $"{name} başarıyla güncellendi.";

            public static string Delete(string name) => $"{name} başarıyla silindi.";
        }
    }
}
