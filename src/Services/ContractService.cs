/*
 * Passes contract requirement queries and bulk updates between the API layer and the contract
 * repository. Reads map repository entities to ContractRequirementResponse lists. Counts and
 * unique-value lookups are returned unchanged. UpdateRange maps the incoming requests to
 * TestContractRequirement entities before saving them in one repository call.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Models.API.Contract;
using renmeria.DLL.Models.Entities;
using renmeria.DLL.Repositories;

namespace renmeria.BLL.Services
{
    public interface IContractService
    {
        Task<List<ContractRequirementResponse>> GetFilteredList(SearchModelRequest request);
        Task<List<ContractRequirementResponse>> GetAllFilteredList(SearchModelRequest request);
        Task<int> GetFilteredListCount(SearchModelRequest request);
        Task<object[]> GetUniqueValuesByProperty(FilterSearchRequest filterSearchRequest);
        Task<int> GetUniqueValuesByPropertyCount(FilterSearchRequest filterSearchRequest);
        Task UpdateRange(List<ContractRequirementRequest> range);
    }
    public  class ContractService : IContractService
    {
        private readonly IContractRepository _contractRepository;
        private readonly IMapper _mapper;
        public ContractService(IContractRepository contractRepository, IMapper mapper) 
        {  
            _mapper = mapper;
            _contractRepository = contractRepository;
        }

        /// <summary>
        /// Both list methods take the same SearchModelRequest, and the repository decides how each
        /// one applies it. The service only maps the result.
        /// </summary>
        public async Task<List<ContractRequirementResponse>> GetFilteredList(SearchModelRequest request)
        {
            var result = await _contractRepository.GetFilteredList(request);

            return _mapper.Map<List<ContractRequirementResponse>>(result);
        }

        public async Task<List<ContractRequirementResponse>> GetAllFilteredList(SearchModelRequest request)
        {
            var result = await _contractRepository.GetAllFilteredList(request);

            return _mapper.Map<List<ContractRequirementResponse>>(result);
        }

        /// <summary>
        /// The count comes straight from the repository with no mapping, and it uses the same
        /// request type as the list methods.
        /// </summary>
        public async Task<int> GetFilteredListCount(SearchModelRequest request)
        {
            return await _contractRepository.GetFilteredListCount(request);
        }

        /// <summary>
        /// The unique values come back as untyped objects straight from the repository. Nothing is
        /// mapped or checked here.
        /// </summary>
        public async Task<object[]> GetUniqueValuesByProperty(FilterSearchRequest filterSearchRequest)
        {
            return await _contractRepository.GetUniqueValuesByProperty(filterSearchRequest);
        }

        public async Task<int> GetUniqueValuesByPropertyCount(FilterSearchRequest filterSearchRequest)
        {
            return await _contractRepository.GetUniqueValuesByPropertyCount(filterSearchRequest);
        }

        public async Task UpdateRange(List<ContractRequirementRequest> range)
        {
            // The requests become TestContractRequirement entities rather than
            // ContractRequirement, so the update goes through the repository with that entity
            // type. The profile registers both mappings.
            var data = _mapper.Map<List<TestContractRequirement>>(range);
            await _contractRepository.UpdateRange(data);
        }
    }
}
