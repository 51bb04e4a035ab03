/*
 * Each method works on the shared context and saves at once. Because the context clears its
 * tracker after each save, Update and Remove attach the given entity anew and write by its key.
 */
using Microsoft.EntityFrameworkCore;

namespace renmeria.DLL.Repositories
{
    /// <summary>
    /// The reads and writes that the repositories share, each on its own entity's set.
    /// </summary>
    public abstract class Repository<T> where T : class
    {
        protected readonly ApplicationDbContext _context;
        protected Repository(ApplicationDbContext context)
        {
            _context = context;
        }

        public async Task<List<T>> GetAll()
        {
            return await _context.Set<T>().ToListAsync();
        }

        public async Task Update(T entity)
        {
            _context.Update(entity);
            await _context.SaveChangesAsync();
        }

        public async Task Delete(T entity)
        {
            _context.Remove(entity);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Insert is protected; subclasses return the key the database assigned, which is on the
        /// entity after the save.
        /// </summary>
        protected async Task Insert(T entity)
        {
            _context.Add(entity);
            await _context.SaveChangesAsync();
        }
    }
}
