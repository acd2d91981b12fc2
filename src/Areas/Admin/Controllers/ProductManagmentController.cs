/*
 * Serves the admin-area pages that list, create, edit and delete product categories and products,
 * each as a GET action that builds the form model and a POST action that handles the submitted
 * form. Every POST first maps the submitted DTO to its entity and runs the injected
 * FluentValidation validator on that entity. On failure, the errors go into ModelState, the
 * language and category lists are fetched again and put back on the DTO, and the same view is
 * shown. On success, the service receives the DTO itself, a success toast is queued and the
 * browser is redirected to the list page, so a refresh does not resubmit the form. Listing is open
 * to the Superadmin, Admin and User roles; changes are limited to Superadmin and Admin.
 */
using AutoMapper;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;
using ECommerce.Web.Areas.Customer.Controllers;
using ECommerce.Web.ResultMessages;
using FluentValidation;
using FluentValidation.AspNetCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NToastNotify;

namespace ECommerce.Web.Areas.Admin.Controllers
{
	/// <summary>
	/// Area routing means links and redirects to these actions must carry area = "Admin", which is
	/// why every RedirectToAction below passes it explicitly.
	/// </summary>
	[Area("Admin")]
	public class ProductManagmentController : Controller
	{
		private readonly ILanguageService _languageService;
		private readonly IProductCategoryService _productCategoryService;
		private readonly IProductService _productService;
		private readonly IMapper _mapper;
		private readonly IToastNotification _notification;
		private readonly IValidator<ProductCategory> _valProductCategory;
		/// <summary>
		/// The two validators check entity types, not the DTOs the forms post, so each POST must
		/// map to the entity before it can validate.
		/// </summary>
		private readonly IValidator<Product> _valProduct;
		public ProductManagmentController(IProductCategoryService productCategoryService, IMapper mapper, IToastNotification notification, IValidator<ProductCategory> valProductCategory, ILanguageService languageService, IProductService productService, IValidator<Product> valProduct)
		{
			_productCategoryService = productCategoryService;
            _mapper = mapper;
            _notification = notification;
            _valProductCategory = valProductCategory;
            _languageService = languageService;
            _productService = productService;
            _valProduct = valProduct;
        }

		#region ProductCategory

		[HttpGet]
		[Authorize(Roles = "Superadmin, Admin, User")]
		public async Task<IActionResult> ProductCategory()
		{
			// Only the Data of the service result reaches the view; any status or message the
			// result carries is not looked at here.
			var data = await _productCategoryService.GetAllAsync();

			return View(data.Data);
		}

		[HttpGet]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ProductCategoryAdd()
		{
			// Only languages that are not deleted are offered as choices on the new-category form.
			var data = await _languageService.GetAllNonDeletedAsync();
			var cat = new ProductCategoryAddDto
			{
				Languages = data.Data
			};
			return View(cat);
		}

		[HttpPost]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ProductCategoryAdd(ProductCategoryAddDto addDto)
		{
			// The mapped ProductCategory exists only so the entity validator can check it; this
			// object is not what gets saved.
			var model = _mapper.Map<ProductCategory>(addDto);
			var result = await _valProductCategory.ValidateAsync(model);
			if (!result.IsValid)
			{
				result.AddToModelState(this.ModelState);
				// The language list is not rebuilt by model binding, so it is loaded again before
				// the form is redisplayed with its errors.
				addDto.Languages = (await _languageService.GetAllNonDeletedAsync()).Data;
				return View(addDto);
			}

			// Creation is handed the DTO rather than the validated entity, so the service performs
			// its own mapping.
			await _productCategoryService.CreateAsync(addDto);
			_notification.AddSuccessToastMessage(Messages.Mesaj.Add(addDto.Title), new ToastrOptions { Title = "Başarılı!" });
			return RedirectToAction("ProductCategory", "ProductManagment", new { area = "Admin" });
		}


		[HttpGet]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ProductCategoryUpdate(Guid id)
		{
			var langs = await _languageService.GetAllNonDeletedAsync();
			// The category is looked up by the id from the route or query string and its Data is
			// mapped straight to the update DTO.
			var categoryResult = await _productCategoryService.GetByIdAsync(id);
			var categoryDto = categoryResult.Data;
			var categoryUpdateDto = _mapper.Map<ProductCategoryUpdateDto>(categoryDto);
            // Languages is set after mapping, so it replaces whatever the mapper left on that
            // property with the current non-deleted list.
            categoryUpdateDto.Languages = langs.Data;
            return View(categoryUpdateDto);
		}

		[HttpPost]
		[Authorize(Roles = "Superadmin, Admin")]
		public async Task<IActionResult> ProductCategoryUpdate(ProductCategoryUpdateDto updateDto)
		{
			var model = _mapper.Map<ProductCategory>(updateDto);
			var result = await _valProductCategory.ValidateAsync(model);
			if (!result.IsValid)
			{
				result.AddToModelState(ModelState);
				updateDto.Languages = (await _languageService.GetAllNonDeletedAsync()).Data;
				return View(updateDto);
			}

			await _productCategoryService.UpdateAsync(updateDto);
			_notification.AddSuccessToastMessage(Messages.Mesaj.Update(updateDto.Title), new ToastrOptions { Title = "Başarılı!" });
			return RedirectToAction("ProductCategory", "ProductManagment", new { area = "Admin" });
		}


        /// <summary>
        /// Deletion is accepted only as a POST that carries a valid antiforgery token, so a plain
        /// link cannot trigger it.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductCategoryDelete(Guid id)
        {
			await _productCategoryService.DeleteAsync(id);
            // Only the id is known here, so the toast text is built from a fixed label instead of
            // the record's title.
            _notification.AddSuccessToastMessage(Messages.Mesaj.Delete("Kayıt "), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("ProductCategory", "ProductManagment", new { area = "Admin" });
        }
        #endregion

        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin, User")]
        public async Task<IActionResult> Product()
        {
            var data = await _productService.GetAllAsync();

            return View(data.Data);
        }

        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductAdd()
        {
            var langs = await _languageService.GetAllNonDeletedAsync();
            // The category choices come from GetAllNoneAsync, the same call the add and update
            // POST actions use when they redisplay the form, so the list stays consistent.
            var categ = await _productCategoryService.GetAllNoneAsync();
            
            var pro = new ProductAddDto
            {
                Languages = langs.Data,
                ProductCategories = categ.Data
			};
            return View(pro);
        }

        [HttpPost]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductAdd(ProductAddDto addDto)
        {
            var model = _mapper.Map<Product>(addDto);
            var result = await _valProduct.ValidateAsync(model);
            if (!result.IsValid)
            {
                result.AddToModelState(ModelState);
                addDto.Languages = (await _languageService.GetAllNonDeletedAsync()).Data;
                // Both lookup lists must be refilled on failure, otherwise the redisplayed form
                // would have no language or category choices.
                addDto.ProductCategories = (await _productCategoryService.GetAllNoneAsync()).Data;
                return View(addDto);
            }

            await _productService.CreateAsync(addDto);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Add(addDto.Title), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("Product", "ProductManagment", new { area = "Admin" });
        }


        [HttpGet]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductUpdate(Guid id)
        {
            var langs = await _languageService.GetAllNonDeletedAsync();
            var categ = await _productCategoryService.GetAllNoneAsync();
            // Languages and categories are loaded before the product, and all three feed the same
            // update DTO.
            var prodResult = await _productService.GetByIdAsync(id);
            var prodDto = prodResult.Data;

            var prodUpdateDto = _mapper.Map<ProductUpdateDto>(prodDto);
			prodUpdateDto.Languages = langs.Data;
			prodUpdateDto.ProductCategories = categ.Data;
			return View(prodUpdateDto);
        }

        [HttpPost]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductUpdate(ProductUpdateDto updateDto)
        {
            // As with categories, the mapped Product is only validated; UpdateAsync below receives
            // the DTO.
            var model = _mapper.Map<Product>(updateDto);
            var result = await _valProduct.ValidateAsync(model);
            if (!result.IsValid)
            {
                result.AddToModelState(ModelState);
                updateDto.Languages = (await _languageService.GetAllNonDeletedAsync()).Data;
                updateDto.ProductCategories = (await _productCategoryService.GetAllNoneAsync()).Data;
                return View(updateDto);
            }

            await _productService.UpdateAsync(updateDto);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Update(updateDto.Title), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("Product", "ProductManagment", new { area = "Admin" });
        }


        [HttpPost, ValidateAntiForgeryToken]
        [Authorize(Roles = "Superadmin, Admin")]
        public async Task<IActionResult> ProductDelete(Guid id)
        {
            // Deletion goes straight to the service with the posted id; no lookup or validation
            // happens first.
            await _productService.DeleteAsync(id);
            _notification.AddSuccessToastMessage(Messages.Mesaj.Delete("Kayıt "), new ToastrOptions { Title = "Başarılı!" });
            return RedirectToAction("Product", "ProductManagment", new { area = "Admin" });
        }
    }
}
