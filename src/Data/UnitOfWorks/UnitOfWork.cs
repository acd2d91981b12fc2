/*
 * Hands out entity sets from the one scoped AppDbContext and commits them, so changes made through
 * any set are saved together by SaveAsync.
 */
using ECommerce.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace ECommerce.Data.UnitOfWorks
{
    public interface IUnitOfWork
    {
        DbSet<T> Set<T>() where T : class;
        Task<int> SaveAsync();
    }

    public class UnitOfWork : IUnitOfWork
    {
        private readonly AppDbContext _context;

        public UnitOfWork(AppDbContext context)
        {
            _context = context;
        }

        public DbSet<T> Set<T>() where T : class => _context.Set<T>();

        public Task<int> SaveAsync() => _context.SaveChangesAsync();
    }
}
