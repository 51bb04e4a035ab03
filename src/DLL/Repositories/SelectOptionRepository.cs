/*
 * Stores the allowed values of select columns. Reads filter by ColumnId or by Id. Single writes go
 * through the base Insert and Delete, while the range methods add or remove many rows in one save
 * each.
 */
using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;

namespace renmeria.DLL.Repositories
{
    public interface ISelectOptionRepository
    {
        Task<List<SelectOption>> GetByColumnId(int columnId);
        Task<SelectOption> GetById(int id);
        Task<int> Add(SelectOption option);
        Task AddRange(List<SelectOption> options);
        Task Delete(SelectOption option);
        Task DeleteRange(List<SelectOption> options);
    }
    public class SelectOptionRepository : Repository<SelectOption>, ISelectOptionRepository
    {
        public SelectOptionRepository(ApplicationDbContext context) : base(context)
        {
        }

        /// <summary>
        /// Gives an empty list when the column has no options.
        /// </summary>
        public async Task<List<SelectOption>> GetByColumnId(int columnId)
        {
            return await _context.SelectOptions.Where(x => x.ColumnId == columnId).ToListAsync();
        }

        /// <summary>
        /// Gives null when no option has this Id.
        /// </summary>
        public async Task<SelectOption> GetById(int id)
        {
            return await _context.SelectOptions.FirstOrDefaultAsync(x => x.Id == id);
        }

        /// <summary>
        /// The Id is read after Insert has saved, when the database has filled it in.
        /// </summary>
        public async Task<int> Add(SelectOption option)
        {
            await Insert(option);
            return option.Id;
        }

        /// <summary>
        /// All given options are written by one SaveChangesAsync; an empty list writes nothing.
        /// </summary>
        public async Task AddRange(List<SelectOption> options)
        {
            _context.SelectOptions.AddRange(options);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Removes the given rows by their Ids in one save.
        /// </summary>
        public async Task DeleteRange(List<SelectOption> options)
        {
            _context.SelectOptions.RemoveRange(options);
            await _context.SaveChangesAsync();
        }
    }
}
