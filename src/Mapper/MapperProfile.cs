/*
 * Registers two-way AutoMapper mappings between stored entities and their API request and response
 * models, so the services can map reads out and requests in through one injected mapper.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Models.API.Contract;

namespace renmeria.BLL.Mapper
{
    public class MapperProfile : Profile
    {
        public MapperProfile()
        {
            CreateMap<ContractRequirement, ContractRequirementResponse>().ReverseMap();
            CreateMap<ContractRequirement, ContractRequirementRequest>().ReverseMap();
            // The contract request and response models also map to and from
            // TestContractRequirement, and ContractService.UpdateRange uses the request-to-entity
            // direction.
            CreateMap<TestContractRequirement, ContractRequirementRequest>().ReverseMap();
            CreateMap<TestContractRequirement, ContractRequirementResponse>().ReverseMap();
            CreateMap<Column, ColumnResponse>().ReverseMap();
            CreateMap<Column, ColumnRequest>().ReverseMap();
            CreateMap<SelectOption, SelectOptionResponse>().ReverseMap();
            CreateMap<SelectOption, SelectOptionRequest>().ReverseMap();
            CreateMap<Role, RoleResponse>().ReverseMap();
            CreateMap<Role, RoleRequest>().ReverseMap();
            CreateMap<UserRole, UserRoleResponse>().ReverseMap();
            CreateMap<UserRole, UserRoleRequest>().ReverseMap();
        }
    }
}
