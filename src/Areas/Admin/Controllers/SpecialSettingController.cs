/*
 * Serves the admin-area pages for site-wide settings: a single contact record and a single
 * site-settings record, each edited in place, and a list of social settings with add, edit and
 * delete. The contact and site-setting GET actions take no id; they fetch their one record through
 * GetByNoneIdAsync, map it to an update DTO and show it. Every POST maps its DTO to the entity and
 * validates that entity with FluentValidation. It then either redisplays the form with the errors
 * in ModelState, or hands the DTO to the service, queues a success toast and redirects.
 */
using AutoMapper;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Services.Abtractions;
using ECommerce.Web.Areas.Customer.Controllers;
using ECommerce.Web.ResultMessages;
using FluentValidation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NToastNotify;

namespace ECommerce.Web.Areas.Admin.Controllers
{
	/// <summary>
	/// Because of area routing, each redirect below passes area = "Admin" so it resolves to this
	/// controller.
	/// </summary>
	[Area("Admin")]
	public class SpecialSettingController : Controller
	{
		private readonly IContactService _contactService;
		private readonly ISiteSettingService _siteSettingService;
		private readonly ISocialSettingService _socialSettingService;
		private readonly IMapper _mapper;
		private readonly IToastNotification _notification;
		private readonly IValidator<Contact> _valContact;
		private readonly IValidator<SiteSetting> _valSiteSetting;
		private readonly IValidator<SocialSetting> _valSocialSetting;
		/// <summary>
		/// All dependencies arrive through constructor injection; the three validators are typed on
		/// entities, which is why every POST maps before validating.
		/// </summary>
		public SpecialSettingController(IContactService contactService, ISiteSettingService siteSettingService, ISocialSettingService socialSettingService, IMapper mapper, IToastNotification notification, IValidator<Contact> valContact, IValidator<SiteSetting> valSiteSetting, IValidator<SocialSetting> valSocialSetting)
		{
			_contactService = contactService;
			_siteSettingService = siteSettingService;
			_socialSettingService = socialSettingService;
			_mapper = mapper;
			_notification = notification;
			_valContact = valContact;
			_valSiteSetting = valSiteSetting;
			_valSocialSetting = valSocialSetting;
		}

		#region Contact

		[HttpGet]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ContactUpdate()
		{
			// No id is passed, so the page always edits whichever contact record GetByNoneIdAsync
			// returns.
			var result = await _contactService.GetByNoneIdAsync();
			var dto = result.Data;
			var updateDto = _mapper.Map<ContactUpdateDto>(dto);
			return View(updateDto);
		}

		[HttpPost]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ContactUpdate(ContactUpdateDto updateDto)
		{
			// The DTO is mapped to a Contact only so the entity validator can run; the service
			// later receives the DTO itself.
			var model = _mapper.Map<Contact>(updateDto);
			var result = await _valContact.ValidateAsync(model);
			if (!result.IsValid)
			{
				// AddToModelState copies each failure under its property name, so the redisplayed
				// view can show it beside the matching field.
				result.AddToModelState(ModelState);
				return View(updateDto);
			}

            await _contactService.UpdateAsync(updateDto);
            // The contact DTO's Address is used as the text for the toast message.
            _notification.AddSuccessToastMessage(Messages.Mesaj.Update(updateDto.Address), new ToastrOptions { Title = "Başarılı!" });
            // Redirecting back to the same edit page makes the GET reload the values from the
            // service, so the form shows what was stored.
            return RedirectToAction("ContactUpdate", "SpecialSetting", new { area = "Admin" });
		}

		#endregion

		#region SiteSetting

		[HttpGet]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> SiteSettingUpdate()
		{
            // Like the contact page, the site settings are a single record fetched without an id.
            var result = await _siteSettingService.GetByNoneIdAsync();
            var dto = result.Data;
            var updateDto = _mapper.Map<SiteSettingUpdateDto>(dto);
            return View(updateDto);
        }

        [HttpPost]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SiteSettingUpdate(SiteSettingUpdateDto updateDto)
        {
            var model = _mapper.Map<SiteSetting>(updateDto);
            // Validation runs against the mapped SiteSetting entity, not the posted DTO.
            var result = await _valSiteSetting.ValidateAsync(model);
            if (!result.IsValid)
            {
                result.AddToModelState(ModelState);
                return View(updateDto);
            }

            await _siteSettingService.UpdateAsync(updateDto);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Update(updateDto.Title), new ToastrOptions { Title = "Başarılı!" });
            // After saving, the browser returns to this same edit page rather than to a list.
            return RedirectToAction("SiteSettingUpdate", "SpecialSetting", new { area = "Admin" });
        }

        #endregion

        #region SocialSettings

        /// <summary>
        /// Viewing the social settings list is also open to the User role; every change action is
        /// limited to Superadmin and Admin.
        /// </summary>
        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin, User")]
        public async Task<IActionResult> SocialSetting()
        {
            var result = await _socialSettingService.GetAllAsync();
            return View(result.Data);
        }

        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SocialSettingAdd()
        {
            // No model is passed, so the add form starts empty.
            return View();
        }

        [HttpPost]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SocialSettingAdd(SocialSettingAddDto addDto)
        {
            var model = _mapper.Map<SocialSetting>(addDto);
            // The mapped SocialSetting is validated only; CreateAsync below receives the DTO.
            var result = await _valSocialSetting.ValidateAsync(model);
            if (!result.IsValid)
            {
                result.AddToModelState(ModelState);
                return View();
            }

            await _socialSettingService.CreateAsync(addDto);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Add(addDto.Title), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("SocialSetting", "SpecialSetting", new { area = "Admin" });
        }

        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SocialSettingUpdate(Guid id)
        {
            // The record is looked up by the incoming id and its Data is mapped to the update DTO
            // for the form.
            var result = await _socialSettingService.GetByIdAsync(id);
            var dto = result.Data;
            var updateDto = _mapper.Map<SocialSettingUpdateDto>(dto);
            return View(updateDto);
        }

        [HttpPost]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SocialSettingUpdate(SocialSettingUpdateDto updateDto)
        {
            var model = _mapper.Map<SocialSetting>(updateDto);
            // On failure, the posted DTO goes back to the view so the entered values stay in the
            // form.
            var result = await _valSocialSetting.ValidateAsync(model);
            if (!result.IsValid)
            {
                result.AddToModelState(ModelState);
                return View(updateDto);
            }

            await _socialSettingService.UpdateAsync(updateDto);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Update(updateDto.Title), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("SocialSetting", "SpecialSetting", new { area = "Admin" });
        }

        /// <summary>
        /// Deletion needs a POST with a valid antiforgery token and goes straight to the service
        /// with the posted id.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> SocialSettingDelete(Guid id)
        {
            await _socialSettingService.DeleteAsync(id);
            // Only the id is known here, so the toast uses a fixed label instead of a title.
            _notification.AddSuccessToastMessage(Messages.Mesaj.Delete("Kayıt "), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("SocialSetting", "SpecialSetting", new { area = "Admin" });
        }
        #endregion
    }
}
