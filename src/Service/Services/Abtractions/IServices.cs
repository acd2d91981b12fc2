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

    public interface IProductCategoryService
    {
        Task<ResultDto<List<ProductCategory>>> GetAllAsync();
        Task<ResultDto<List<ProductCategory>>> GetAllNoneAsync();
        Task<ResultDto<ProductCategory>> GetByIdAsync(Guid id);
        Task CreateAsync(ProductCategoryAddDto addDto);
        Task UpdateAsync(ProductCategoryUpdateDto updateDto);
        Task DeleteAsync(Guid id);
    }

    public interface IProductService
    {
        Task<ResultDto<List<Product>>> GetAllAsync();
        Task<ResultDto<Product>> GetByIdAsync(Guid id);
        Task CreateAsync(ProductAddDto addDto);
        Task UpdateAsync(ProductUpdateDto updateDto);
        Task DeleteAsync(Guid id);
    }

    public interface IContactService
    {
        Task<ResultDto<Contact>> GetByNoneIdAsync();
        Task UpdateAsync(ContactUpdateDto updateDto);
    }

    public interface ISiteSettingService
    {
        Task<ResultDto<SiteSetting>> GetByNoneIdAsync();
        Task UpdateAsync(SiteSettingUpdateDto updateDto);
    }

    public interface ISocialSettingService
    {
        Task<ResultDto<List<SocialSetting>>> GetAllAsync();
        Task<ResultDto<SocialSetting>> GetByIdAsync(Guid id);
        Task CreateAsync(SocialSettingAddDto addDto);
        Task UpdateAsync(SocialSettingUpdateDto updateDto);
        Task DeleteAsync(Guid id);
    }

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
        Task<ResultDto<List<Document>>> GetAllNoneAsync(string languageCode);
    }

    public interface ITimelineService
    {
        Task<ResultDto<List<Timeline>>> GetAllNoneAsync(string languageCode);
    }

    public interface IAirSpringService
    {
        Task CreateAsync(AirSpringAddDto addDto);
        Task<AirSpringListDto> GetAllByPagingAsync(int currentPage, int pageSize, bool isAscending);
        Task<AirSpringListDto> SearchAsync(string keyword, int currentPage, int pageSize, bool isAscending);
    }

    public interface IElasticSearchService
    {
        Task<IReadOnlyCollection<AirSpring>> GetAllDocuments(string indexName);
        Task<IReadOnlyCollection<AirSpring>> SearchName(int size, string keyword, string indexName);
    }
}
