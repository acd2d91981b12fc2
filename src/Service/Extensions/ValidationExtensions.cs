/*
 * Copies each FluentValidation failure into ModelState under the failing property's name, so the
 * view shows it beside that field; a valid result adds nothing.
 */
using FluentValidation.Results;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace ECommerce.Service.Extensions
{
    public static class ValidationExtensions
    {
        public static void AddToModelState(this ValidationResult result, ModelStateDictionary modelState)
        {
            foreach (var error in result.Errors)
            {
                modelState.AddModelError(error.PropertyName, error.ErrorMessage);
            }
        }
    }
}
