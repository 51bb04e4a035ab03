/*
 * Stores links from user names to roles. Reads by Id or by exact user name give null when nothing
 * matches; writes save at once through the shared base.
 */
using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;

namespace renmeria.DLL.Repositories
{
    public interface IUserRolesRepository
    {
        Task<List<UserRole>> GetAll();
        Task<UserRole> GetById(long id);
        Task<UserRole> GetByUserName(string userName);
        Task<long> Add(UserRole userRole);
        Task Update(UserRole userRole);
        Task Delete(UserRole userRole);
    }
    public class UserRolesRepository : Repository<UserRole>, IUserRolesRepository
    {
        public UserRolesRepository(ApplicationDbContext context) : base(context)
        {
        }

        public async Task<UserRole> GetById(long id)
        {
            return await _context.UserRoles.FirstOrDefaultAsync(x => x.Id == id);
        }

        /// <summary>
        /// If several links share a name, no order decides which one comes back.
        /// </summary>
        public async Task<UserRole> GetByUserName(string userName)
        {
            return await _context.UserRoles.FirstOrDefaultAsync(x => x.UserName == userName);
        }

        /// <summary>
        /// The Id is read after Insert has saved, when the database has filled it in.
        /// </summary>
        public async Task<long> Add(UserRole userRole)
        {
            await Insert(userRole);
            return userRole.Id;
        }
    }
}
