/*
 * Offers create, read, update and delete for roles by mapping between role API models and Role
 * entities around calls to the roles repository. Add returns the key the repository produces.
 * Delete first loads the role, so an unknown id ends quietly without a repository delete.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Repositories;

namespace renmeria.BLL.Services
{
    public interface IRolesService
    {
        Task<List<RoleResponse>> GetAll();
        Task<RoleResponse> GetById(long id);
        Task<long> Add(RoleRequest model);
        Task Update(RoleRequest model);
        Task Delete(long id);
    }
    public class RolesService : IRolesService
    {
        private readonly IRolesRepository _rolesRepository;
        private readonly IMapper _mapper;
        public RolesService(IRolesRepository rolesRepository, IMapper mapper)
        {
            _mapper = mapper;
            _rolesRepository = rolesRepository;
        }
        public async Task<long> Add(RoleRequest model)
        {
            var role = _mapper.Map<Role>(model);
            return await _rolesRepository.Add(role);
        }

        public async Task Delete(long id)
        {
            var role = await _rolesRepository.GetById(id);
            if (role != null)
            {
                await _rolesRepository.Delete(role);
            }
        }

        public async Task<List<RoleResponse>> GetAll()
        {
            var roles = await _rolesRepository.GetAll();

            return _mapper.Map<List<RoleResponse>>(roles);
        }

        public async Task<RoleResponse> GetById(long id)
        {
            var role = await _rolesRepository.GetById(id);

            // When no role is found, the mapper gets null, and AutoMapper by default maps a null
            // source to null, so callers may receive null.
            return _mapper.Map<RoleResponse>(role);
        }
        public async Task Update(RoleRequest model)
        {
            // The whole entity is built from the request, so any field the request does not carry
            // reaches the repository with its default value.
            var role = _mapper.Map<Role>(model);
            await _rolesRepository.Update(role);
        }
    }
}
