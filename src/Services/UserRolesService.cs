/*
 * Manages the links between users and roles through the user-role repository. The roles repository
 * is consulted only when fetching by user name. Each operation maps between UserRole entities and
 * user-role API models. Add returns the repository's key, and Delete does nothing when the id is
 * not found. GetByUserName returns null for an unknown user. Otherwise it maps the link and then
 * sets its role from a second lookup by RoleId.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Repositories;

namespace renmeria.BLL.Services
{
    public interface IUserRolesService
    {
        Task<List<UserRoleResponse>> GetAll();
        Task<UserRoleResponse> GetById(long id);
        Task<UserRoleResponse> GetByUserName(string userName);
        Task<long> Add(UserRoleRequest model);
        Task Update(UserRoleRequest model);
        Task Delete(long id);
    }
    public class UserRolesService : IUserRolesService
    {
        private readonly IUserRolesRepository _userRolesRepository;
        private readonly IRolesRepository _rolesRepository;
        private readonly IMapper _mapper;
        public UserRolesService(IUserRolesRepository userRolesRepository, IRolesRepository rolesRepository, IMapper mapper)
        {
            _mapper = mapper;
            _rolesRepository = rolesRepository;
            _userRolesRepository = userRolesRepository;
        }

        public async Task<long> Add(UserRoleRequest model)
        {
            var userRole = _mapper.Map<UserRole>(model);
            return await _userRolesRepository.Add(userRole);
        }

        public async Task Delete(long id)
        {
            var userRole = await _userRolesRepository.GetById(id);
            if (userRole != null)
            {
                await _userRolesRepository.Delete(userRole);
            }
        }

        public async Task<List<UserRoleResponse>> GetAll()
        {
            var userRoles = await _userRolesRepository.GetAll();

            return _mapper.Map<List<UserRoleResponse>>(userRoles);
        }

        public async Task<UserRoleResponse> GetById(long id)
        {
            var userRole = await _userRolesRepository.GetById(id);

            // A missing id gives a null link, which AutoMapper maps to null by default.
            return _mapper.Map<UserRoleResponse>(userRole);
        }
        public async Task<UserRoleResponse> GetByUserName(string userName)
        {
            var userRole = await _userRolesRepository.GetByUserName(userName);

            if (userRole == null)
            {
                return null;
            }
            var response = _mapper.Map<UserRoleResponse>(userRole);

            // The role is looked up with the link's RoleId, and the mapped result replaces
            // response.role.
            var role = await _rolesRepository.GetById(userRole.RoleId);
            // If no role has that RoleId, the role on the response becomes null, but the link is
            // still returned.
            response.role = _mapper.Map<RoleResponse>(role);
            return response;
        }

        public async Task Update(UserRoleRequest model)
        {
            // The request is mapped to a new entity, so the update sends every mapped field,
            // including any left at its default value.
            var userRole = _mapper.Map<UserRole>(model);
            await _userRolesRepository.Update(userRole);
        }
    }
}
