/*
 * FluentValidation rules on entities that require a non-empty Title, or Address for Contact.
 * NotEmpty rejects null, empty and whitespace-only text. Startup registers these validators by
 * assembly scan and sets their messages to Turkish.
 */
using ECommerce.Entity.Entities;
using FluentValidation;

namespace ECommerce.Service.Validators
{
    public class ProductCategoryValidator : AbstractValidator<ProductCategory>
    {
        public ProductCategoryValidator() => RuleFor(x => x.Title).NotEmpty();
    }

    public class ProductValidator : AbstractValidator<Product>
    {
        public ProductValidator() => RuleFor(x => x.Title).NotEmpty();
    }

    public class ContactValidator : AbstractValidator<Contact>
    {
        public ContactValidator() => RuleFor(x => x.Address).NotEmpty();
    }

    public class SiteSettingValidator : AbstractValidator<SiteSetting>
    {
        public SiteSettingValidator() => RuleFor(x => x.Title).NotEmpty();
    }

    public class SocialSettingValidator : AbstractValidator<SocialSetting>
    {
        public SocialSettingValidator() => RuleFor(x => x.Title).NotEmpty();
    }
}
