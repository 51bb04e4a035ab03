/*
 * Reads columns: all of them through the shared base, or only those whose InputType is exactly
 * select. Update is satisfied by Repository<Column>.Update, which saves at once.
 */
using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;

namespace renmeria.DLL.Repositories
{
    public interface IColumnRepository
    {
        Task<List<Column>> GetAllColumns();
        Task<List<Column>> GetSelectColumns();
        Task Update(Column column);
    }
    public class ColumnRepository : Repository<Column>, IColumnRepository
    {
        public ColumnRepository(ApplicationDbContext context) : base(context)
        {
        }

        public async Task<List<Column>> GetAllColumns()
        {
            return await GetAll();
        }

        public async Task<List<Column>> GetSelectColumns()
        {
            return await _context.Columns.Where(x => x.InputType == "select").ToListAsync();
        }
    }
}
