/*
 * Shapes passed between controllers and services. ResultDto wraps every service read. Each add DTO
 * carries form fields, and its update DTO inherits those fields and adds the Id of the row to
 * overwrite. The Languages and ProductCategories lists carry dropdown choices and have no matching
 * entity member.
 */
using ECommerce.Entity.Entities;

namespace ECommerce.Entity.DTOs
{
    /// <summary>
    /// Data is null when a single-row lookup finds nothing.
    /// </summary>
    public class ResultDto<T>
    {
        public T Data { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.ProductCategories
{
    public class ProductCategoryAddDto
    {
        public string Title { get; set; }
        public Guid LanguageId { get; set; }
        public List<Language> Languages { get; set; }
    }

    /// <summary>
    /// The Id lets the mapped entity replace the existing row when EditAsync saves it.
    /// </summary>
    public class ProductCategoryUpdateDto : ProductCategoryAddDto
    {
        public Guid Id { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.Products
{
    public class ProductAddDto
    {
        public string Title { get; set; }
        public Guid LanguageId { get; set; }
        public Guid ProductCategoryId { get; set; }
        public List<Language> Languages { get; set; }
        public List<ProductCategory> ProductCategories { get; set; }
    }

    public class ProductUpdateDto : ProductAddDto
    {
        public Guid Id { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.Contacts
{
    public class ContactUpdateDto
    {
        public Guid Id { get; set; }
        public string Address { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.SiteSettings
{
    public class SiteSettingUpdateDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.SocialSettings
{
    public class SocialSettingAddDto
    {
        public string Title { get; set; }
    }

    public class SocialSettingUpdateDto : SocialSettingAddDto
    {
        public Guid Id { get; set; }
    }
}

namespace ECommerce.Entity.DTOs.AirSprings
{
    /// <summary>
    /// Inherits every AirSpring column, Id and IsDeleted included, so mapping copies the whole row.
    /// </summary>
    public class AirSpringAddDto : AirSpring
    {
    }

    /// <summary>
    /// TotalCount counts every match, not only this page, so the page count is TotalCount divided
    /// by PageSize rounded up: 100 rows at size 5 give 20 pages.
    /// </summary>
    public class AirSpringListDto
    {
        public List<AirSpring> AirSprings { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
        public bool IsAscending { get; set; }
    }
}
