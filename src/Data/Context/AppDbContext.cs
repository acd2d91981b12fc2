/*
 * EF Core context with one set per entity, which also seeds the rows the site needs when the
 * database is first created: the "tr" and "en" languages, one contact and one site setting.
 */
using ECommerce.Entity.Entities;
using Microsoft.EntityFrameworkCore;

namespace ECommerce.Data.Context
{
    public class AppDbContext : DbContext
    {
        public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
        {
        }

        public DbSet<Language> Languages { get; set; }
        public DbSet<ProductCategory> ProductCategories { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<SiteSetting> SiteSettings { get; set; }
        public DbSet<SocialSetting> SocialSettings { get; set; }
        public DbSet<AboutCategory> AboutCategories { get; set; }
        public DbSet<About> Abouts { get; set; }
        public DbSet<Document> Documents { get; set; }
        public DbSet<Timeline> Timelines { get; set; }
        public DbSet<AirSpring> AirSprings { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // HasData needs explicit keys, and fixed Guids keep the seed identical on every run.
            // The tests find each language by code with Single() and read the only Contact and
            // SiteSetting with Single(), so any extra seeded row of these types makes them throw.
            modelBuilder.Entity<Language>().HasData(
                new Language { Id = Guid.Parse("6f1f3a52-0d5c-4a43-9f1e-1b2f0c7a0001"), Code = "tr" },
                new Language { Id = Guid.Parse("6f1f3a52-0d5c-4a43-9f1e-1b2f0c7a0002"), Code = "en" });
            modelBuilder.Entity<Contact>().HasData(new Contact { Id = Guid.Parse("6f1f3a52-0d5c-4a43-9f1e-1b2f0c7a0003"), Address = "İstanbul" });
            modelBuilder.Entity<SiteSetting>().HasData(new SiteSetting { Id = Guid.Parse("6f1f3a52-0d5c-4a43-9f1e-1b2f0c7a0004"), Title = "ECommerce" });
        }
    }
}
