/*
 * Startup: registers MVC, the SQLite context, the unit of work, the services found by namespace,
 * AutoMapper, validators and cookie authentication. It then creates the database, adds the
 * authentication and authorization middleware, and maps the area and default routes.
 */
using System.Globalization;
using ECommerce.Data.Context;
using ECommerce.Data.UnitOfWorks;
using FluentValidation;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.EntityFrameworkCore;
using NToastNotify;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddHttpContextAccessor();
builder.Services.AddDbContext<AppDbContext>(o => o.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
builder.Services.AddScoped<IToastNotification, ToastNotification>();
// Each public, non-abstract type in that namespace is registered, scoped, under every interface it
// implements; the abstract Service and CrudService bases are skipped.
foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t.IsPublic && !t.IsAbstract && t.Namespace == "ECommerce.Service.Services.Concretes"))
{
    foreach (var service in type.GetInterfaces())
    {
        builder.Services.AddScoped(service, type);
    }
}
builder.Services.AddAutoMapper(typeof(Program));
builder.Services.AddValidatorsFromAssemblyContaining<Program>();
// Validation messages come out in Turkish, and the tests match that wording.
ValidatorOptions.Global.LanguageManager.Culture = new CultureInfo("tr");
// Sharing one path means a signed-in user without the needed role also lands on the login page.
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
    .AddCookie(o => o.LoginPath = o.AccessDeniedPath = "/Customer/Account/Login");

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // EnsureCreated builds the schema and writes the HasData rows only when the database does not
    // exist yet.
    scope.ServiceProvider.GetRequiredService<AppDbContext>().Database.EnsureCreated();
}

app.UseRouting();
// Authentication must run before authorization, so the cookie user is known when access rules are
// checked.
app.UseAuthentication();
app.UseAuthorization();
// The area route is mapped first, so /Admin/... and /Customer/... reach their areas, while "/"
// falls through to AirSpring Index.
app.MapControllerRoute("areas", "{area:exists}/{controller}/{action=Index}/{id?}");
app.MapControllerRoute("default", "{controller=AirSpring}/{action=Index}/{id?}");

app.Run();
