/*
 * Entity model. Every row has a Guid key and a soft-delete flag. Language-bound content shares a
 * Title and a Language reference. AirSpring is a flat catalogue row whose columns are all strings.
 */
namespace ECommerce.Entity.Entities
{
    /// <summary>
    /// IsDeleted marks soft deletion: the services' None query hides flagged rows, and DeleteAsync
    /// sets the flag instead of removing the row.
    /// </summary>
    public abstract class EntityBase
    {
        public Guid Id { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class Language : EntityBase
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Services filter on Language.Code, for example "en", to list one language's rows, and EF
    /// resolves that through LanguageId.
    /// </summary>
    public abstract class LanguageEntityBase : EntityBase
    {
        public string Title { get; set; }
        public Guid LanguageId { get; set; }
        public Language Language { get; set; }
    }

    public class ProductCategory : LanguageEntityBase
    {
    }

    /// <summary>
    /// A product and its category each carry their own LanguageId, so they can differ; the tests
    /// pair a "tr" category with an "en" product.
    /// </summary>
    public class Product : LanguageEntityBase
    {
        public Guid ProductCategoryId { get; set; }
        public ProductCategory ProductCategory { get; set; }
    }

    public class Contact : EntityBase
    {
        public string Address { get; set; }
    }

    public class SiteSetting : EntityBase
    {
        public string Title { get; set; }
    }

    public class SocialSetting : EntityBase
    {
        public string Title { get; set; }
    }

    public class AboutCategory : EntityBase
    {
        public string Title { get; set; }
        public string Seo { get; set; }
    }

    /// <summary>
    /// About points to its category only by AboutCategoryId, with no navigation property, and its
    /// Seo value is the lookup key for the about pages.
    /// </summary>
    public class About : EntityBase
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string Seo { get; set; }
        public Guid AboutCategoryId { get; set; }
    }

    public class Document : LanguageEntityBase
    {
    }

    public class Timeline : LanguageEntityBase
    {
    }

    /// <summary>
    /// Every column is text, so ordering by OrderCode is textual: "99" sorts after "100".
    /// </summary>
    public class AirSpring : EntityBase
    {
        public string OrderCode { get; set; }
        public string OrderNo { get; set; }
        public string ReferenceNo { get; set; }
        public string Description { get; set; }
        public string Weight { get; set; }
        public string InsidePallet { get; set; }
        public string PalletSize { get; set; }
        public string OemTitle { get; set; }
        public string OemNo { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerNo { get; set; }
        public string Brand { get; set; }
        public string PModel { get; set; }
        public string VehicleType { get; set; }
        public string VehicleClass { get; set; }
        public string ProductionDate { get; set; }
        public string ImgUrl1 { get; set; }
        public string ImgUrl2 { get; set; }
        public string ImgUrl3 { get; set; }
        public string ImgUrl4 { get; set; }
    }
}
