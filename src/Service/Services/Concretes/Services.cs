/*
 * Database services built on EF through the unit of work. Service<T> holds the shared reads over
 * non-deleted rows and the add, edit and soft-delete steps, which map DTOs with AutoMapper and
 * save at once. CrudService exposes those steps as public create and update. Each concrete service
 * chooses a base, fixes its DTO types and adds filters, includes or paging.
 */
using System.Linq.Expressions;
using AutoMapper;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;
using Microsoft.EntityFrameworkCore;

namespace ECommerce.Service.Services.Concretes
{
    public abstract class Service<T>(IUnitOfWork unitOfWork, IMapper mapper) where T : EntityBase
    {
        /// <summary>
        /// Every read starts from this query, so soft-deleted rows are never returned by these
        /// methods.
        /// </summary>
        protected IQueryable<T> None => unitOfWork.Set<T>().Where(x => !x.IsDeleted);

        /// <summary>
        /// Awaits the query and wraps its value; Data is null when FirstOrDefault finds nothing.
        /// </summary>
        protected static async Task<ResultDto<TData>> ResultAsync<TData>(Task<TData> data) => new ResultDto<TData> { Data = await data };

        /// <summary>
        /// The filter is added after the IsDeleted condition, so the two are combined with AND.
        /// </summary>
        protected Task<ResultDto<List<T>>> ListAsync(Expression<Func<T, bool>> filter) => ResultAsync(None.Where(filter).ToListAsync());

        public Task<ResultDto<List<T>>> GetAllNoneAsync() => ResultAsync(None.ToListAsync());

        /// <summary>
        /// Same rows under the name ILanguageService asks for.
        /// </summary>
        public Task<ResultDto<List<T>>> GetAllNonDeletedAsync() => GetAllNoneAsync();

        /// <summary>
        /// Virtual so the product services can load navigations as well.
        /// </summary>
        public virtual Task<ResultDto<List<T>>> GetAllAsync() => GetAllNoneAsync();

        public Task<ResultDto<T>> GetByIdAsync(Guid id) => ResultAsync(None.FirstOrDefaultAsync(x => x.Id == id));

        /// <summary>
        /// The first non-deleted row in store order, meant for tables that hold one row.
        /// </summary>
        public Task<ResultDto<T>> GetByNoneIdAsync() => ResultAsync(None.FirstOrDefaultAsync());

        /// <summary>
        /// Maps the DTO into a new entity; when the key is still the empty Guid, EF generates one
        /// on Add by convention. The row is saved at once.
        /// </summary>
        protected async Task AddAsync(object dto)
        {
            await unitOfWork.Set<T>().AddAsync(mapper.Map<T>(dto));
            await unitOfWork.SaveAsync();
        }

        /// <summary>
        /// Update attaches the mapped entity as modified, so every column is written and members
        /// absent from the DTO are saved with their default values.
        /// </summary>
        protected async Task EditAsync(object dto)
        {
            unitOfWork.Set<T>().Update(mapper.Map<T>(dto));
            await unitOfWork.SaveAsync();
        }

        /// <summary>
        /// FindAsync looks in tracked entities first, then the database, and the row is only
        /// flagged as deleted.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            (await unitOfWork.Set<T>().FindAsync(id)).IsDeleted = true;
            // Saving persists the IsDeleted flag.
            await unitOfWork.SaveAsync();
        }
    }

    /// <summary>
    /// Publishes create and update for entities whose interface extends ICrudService.
    /// </summary>
    public abstract class CrudService<T, TAdd, TUpdate>(IUnitOfWork unitOfWork, IMapper mapper) : Service<T>(unitOfWork, mapper) where T : EntityBase
    {
        public Task CreateAsync(TAdd addDto) => AddAsync(addDto);

        public Task UpdateAsync(TUpdate updateDto) => EditAsync(updateDto);
    }

    /// <summary>
    /// Read-only: it only lists languages.
    /// </summary>
    public class LanguageService(IUnitOfWork unitOfWork, IMapper mapper) : Service<Language>(unitOfWork, mapper), ILanguageService;

    public class ProductCategoryService(IUnitOfWork unitOfWork, IMapper mapper) : CrudService<ProductCategory, ProductCategoryAddDto, ProductCategoryUpdateDto>(unitOfWork, mapper), IProductCategoryService
    {
        /// <summary>
        /// Loads Language so the list can show each row's language code.
        /// </summary>
        public override Task<ResultDto<List<ProductCategory>>> GetAllAsync() => ResultAsync(None.Include(x => x.Language).ToListAsync());
    }

    public class ProductService(IUnitOfWork unitOfWork, IMapper mapper) : CrudService<Product, ProductAddDto, ProductUpdateDto>(unitOfWork, mapper), IProductService
    {
        /// <summary>
        /// Loads both the language and the category for the list columns.
        /// </summary>
        public override Task<ResultDto<List<Product>>> GetAllAsync() => ResultAsync(None.Include(x => x.Language).Include(x => x.ProductCategory).ToListAsync());
    }

    public class ContactService(IUnitOfWork unitOfWork, IMapper mapper) : Service<Contact>(unitOfWork, mapper), IContactService
    {
        public Task UpdateAsync(ContactUpdateDto updateDto) => EditAsync(updateDto);
    }

    public class SiteSettingService(IUnitOfWork unitOfWork, IMapper mapper) : Service<SiteSetting>(unitOfWork, mapper), ISiteSettingService
    {
        public Task UpdateAsync(SiteSettingUpdateDto updateDto) => EditAsync(updateDto);
    }

    public class SocialSettingService(IUnitOfWork unitOfWork, IMapper mapper) : CrudService<SocialSetting, SocialSettingAddDto, SocialSettingUpdateDto>(unitOfWork, mapper), ISocialSettingService;

    public class AboutService(IUnitOfWork unitOfWork, IMapper mapper) : Service<About>(unitOfWork, mapper), IAboutService
    {
        /// <summary>
        /// The first non-deleted row with this Seo, or null Data when none exists.
        /// </summary>
        public Task<ResultDto<About>> GetBySeoAsync(string seo) => ResultAsync(None.FirstOrDefaultAsync(x => x.Seo == seo));

        public Task<ResultDto<List<About>>> GetAllByCategoryIdAsync(Guid categoryId) => ListAsync(x => x.AboutCategoryId == categoryId);
    }

    public class AboutCategoryService(IUnitOfWork unitOfWork, IMapper mapper) : Service<AboutCategory>(unitOfWork, mapper), IAboutCategoryService
    {
        public Task<ResultDto<AboutCategory>> GetBySeoAsync(string seo) => ResultAsync(None.FirstOrDefaultAsync(x => x.Seo == seo));
    }

    public class DocumentService(IUnitOfWork unitOfWork, IMapper mapper) : Service<Document>(unitOfWork, mapper), IDocumentService
    {
        /// <summary>
        /// Filtering on Language.Code becomes a join in SQL, so no Include is needed.
        /// </summary>
        public Task<ResultDto<List<Document>>> GetAllNoneAsync(string languageCode) => ListAsync(x => x.Language.Code == languageCode);
    }

    public class TimelineService(IUnitOfWork unitOfWork, IMapper mapper) : Service<Timeline>(unitOfWork, mapper), ITimelineService
    {
        public Task<ResultDto<List<Timeline>>> GetAllNoneAsync(string languageCode) => ListAsync(x => x.Language.Code == languageCode);
    }

    public class AirSpringService(IUnitOfWork unitOfWork, IMapper mapper) : Service<AirSpring>(unitOfWork, mapper), IAirSpringService
    {
        public Task CreateAsync(AirSpringAddDto addDto) => AddAsync(addDto);

        public Task<AirSpringListDto> GetAllByPagingAsync(int currentPage, int pageSize, bool isAscending) => PageAsync(None, currentPage, pageSize, isAscending);

        /// <summary>
        /// A row matches when any of the five columns contains the keyword.
        /// </summary>
        public Task<AirSpringListDto> SearchAsync(string keyword, int currentPage, int pageSize, bool isAscending) =>
            PageAsync(None.Where(x => x.OrderCode.Contains(keyword) || x.OemTitle.Contains(keyword) || x.OemNo.Contains(keyword) || x.ManufacturerName.Contains(keyword) || x.ManufacturerNo.Contains(keyword)), currentPage, pageSize, isAscending);

        /// <summary>
        /// Orders, then skips (currentPage - 1) * pageSize rows and takes pageSize; page 2 at size
        /// 5 skips 5 and returns rows 6 to 10. TotalCount is counted on the filtered query before
        /// paging, in a second database query.
        /// </summary>
        private static async Task<AirSpringListDto> PageAsync(IQueryable<AirSpring> query, int currentPage, int pageSize, bool isAscending)
        {
            var ordered = isAscending ? query.OrderBy(x => x.OrderCode) : query.OrderByDescending(x => x.OrderCode);
            return new AirSpringListDto
            {
                AirSprings = await ordered.Skip((currentPage - 1) * pageSize).Take(pageSize).ToListAsync(),
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalCount = await query.CountAsync(),
                IsAscending = isAscending
            };
        }
    }
}
