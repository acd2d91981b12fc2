/*
 * AutoMapper profile. Add DTOs map one way into new entities. Update DTOs map both ways, so an
 * edit form can be filled from an entity and posted back. Members match by name.
 */
using AutoMapper;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;

namespace ECommerce.Service.AutoMapper
{
    public class MapProfile : Profile
    {
        public MapProfile()
        {
            CreateMap<ProductCategoryAddDto, ProductCategory>();
            CreateMap<ProductCategory, ProductCategoryUpdateDto>().ReverseMap();
            CreateMap<ProductAddDto, Product>();
            CreateMap<Product, ProductUpdateDto>().ReverseMap();
            CreateMap<Contact, ContactUpdateDto>().ReverseMap();
            CreateMap<SiteSetting, SiteSettingUpdateDto>().ReverseMap();
            CreateMap<SocialSettingAddDto, SocialSetting>();
            CreateMap<SocialSetting, SocialSettingUpdateDto>().ReverseMap();
            // Every column copies by name, because the DTO inherits them all.
            CreateMap<AirSpringAddDto, AirSpring>();
        }
    }
}
