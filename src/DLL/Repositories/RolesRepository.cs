/*
 * Stores roles. GetAll, Update and Delete come from Repository<Role>, GetById gives null for a
 * missing id, and Add returns the Id that the database set during the save.
 */
using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;

namespace renmeria.DLL.Repositories
{
    public interface IRolesRepository
    {
        Task<List<Role>> GetAll();
        Task<Role> GetById(long id);
        Task<long> Add(Role role);
        Task Update(Role role);
        Task Delete(Role role);
    }
    public class RolesRepository : Repository<Role>, IRolesRepository
    {
        public RolesRepository(ApplicationDbContext context) : base(context)
        {
        }

        public async Task<Role> GetById(long id)
        {
            return await _context.Roles.FirstOrDefaultAsync(x => x.Id == id);
        }

        public async Task<long> Add(Role role)
        {
            await Insert(role);
            return role.Id;
        }
    }
}
