/*
 * Contracts the controllers call. Reads come wrapped in ResultDto, and methods with "None" in
 * their names return only rows whose IsDeleted is false. Startup registers each implementation
 * under these interfaces by scanning its namespace. The generic CRUD contract is shared by the
 * editable lists, while single-row settings, the about pages, the language-filtered lists,
 * AirSpring paging and the search index each get a narrow interface of their own.
 */
using ECommerce.Entity.DTOs;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;

namespace ECommerce.Service.Services.Abtractions
{
    public interface ILanguageService
    {
        Task<ResultDto<List<Language>>> GetAllNonDeletedAsync();
    }

    /// <summary>
    /// T is the entity, TAdd the add form, and TUpdate the edit form; DeleteAsync soft-deletes by
    /// id.
    /// </summary>
    public interface ICrudService<T, TAdd, TUpdate>
    {
        Task<ResultDto<List<T>>> GetAllAsync();
        Task<ResultDto<T>> GetByIdAsync(Guid id);
        Task CreateAsync(TAdd addDto);
        Task UpdateAsync(TUpdate updateDto);
        Task DeleteAsync(Guid id);
    }

    public interface IProductCategoryService : ICrudService<ProductCategory, ProductCategoryAddDto, ProductCategoryUpdateDto>
    {
        /// <summary>
        /// Unlike GetAllAsync, this returns non-deleted categories without their Language loaded.
        /// </summary>
        Task<ResultDto<List<ProductCategory>>> GetAllNoneAsync();
    }

    /// <summary>
    /// Adds nothing to the generic CRUD contract.
    /// </summary>
    public interface IProductService : ICrudService<Product, ProductAddDto, ProductUpdateDto>;

    public interface IContactService
    {
        /// <summary>
        /// Contact and SiteSetting each hold one seeded row, so the first non-deleted row is
        /// fetched without an id.
        /// </summary>
        Task<ResultDto<Contact>> GetByNoneIdAsync();
        Task UpdateAsync(ContactUpdateDto updateDto);
    }

    public interface ISiteSettingService
    {
        Task<ResultDto<SiteSetting>> GetByNoneIdAsync();
        Task UpdateAsync(SiteSettingUpdateDto updateDto);
    }

    public interface ISocialSettingService : ICrudService<SocialSetting, SocialSettingAddDto, SocialSettingUpdateDto>;

    public interface IAboutService
    {
        Task<ResultDto<About>> GetBySeoAsync(string seo);
        Task<ResultDto<List<About>>> GetAllByCategoryIdAsync(Guid categoryId);
        Task<ResultDto<About>> GetByIdAsync(Guid id);
    }

    public interface IAboutCategoryService
    {
        Task<ResultDto<AboutCategory>> GetBySeoAsync(string seo);
    }

    public interface IDocumentService
    {
        /// <summary>
        /// languageCode is matched against Language.Code, for example "tr".
        /// </summary>
        Task<ResultDto<List<Document>>> GetAllNoneAsync(string languageCode);
    }

    public interface ITimelineService
    {
        Task<ResultDto<List<Timeline>>> GetAllNoneAsync(string languageCode);
    }

    public interface IAirSpringService
    {
        Task CreateAsync(AirSpringAddDto addDto);
        /// <summary>
        /// currentPage starts at 1, and rows are ordered by OrderCode in the given direction.
        /// </summary>
        Task<AirSpringListDto> GetAllByPagingAsync(int currentPage, int pageSize, bool isAscending);
        Task<AirSpringListDto> SearchAsync(string keyword, int currentPage, int pageSize, bool isAscending);
    }

    /// <summary>
    /// Reads AirSpring documents from a named search index, apart from the database.
    /// </summary>
    public interface IElasticSearchService
    {
        Task<IReadOnlyCollection<AirSpring>> GetAllDocuments(string indexName);
        Task<IReadOnlyCollection<AirSpring>> SearchName(int size, string keyword, string indexName);
    }
}
