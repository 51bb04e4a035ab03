/*
 * Manages a column's selectable values through the select-option repository, mapping between
 * option API models and SelectOption entities. UpdateRange replaces a column's options as a whole:
 * it deletes the stored ones and inserts the request's items, so the request list becomes the full
 * new set.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Repositories;

namespace renmeria.BLL.Services
{
    public interface ISelectOptionServcie
    {
        Task<List<SelectOptionResponse>> GetByColumnId(int columnId);
        Task UpdateRange(List<SelectOptionRequest> request);
        Task<long> Add(SelectOptionRequest request);
        Task Delete(int id);
    }
    public class SelectOptionServcie : ISelectOptionServcie
    {
        private readonly ISelectOptionRepository _selectOptionRepository;
        private readonly IMapper _mapper;
        public SelectOptionServcie(ISelectOptionRepository selectOptionRepository, IMapper mapper)
        {
            _mapper = mapper;
            _selectOptionRepository = selectOptionRepository;
        }

        public async Task<long> Add(SelectOptionRequest request)
        {
            var data = _mapper.Map<SelectOption>(request);
            return await _selectOptionRepository.Add(data);
        }

        public async Task Delete(int id)
        {

            var data = await _selectOptionRepository.GetById(id);

            if (data != null)
            {
                await _selectOptionRepository.Delete(data);
            }
        }

        public async Task<List<SelectOptionResponse>> GetByColumnId(int columnId)
        {
            var result = await _selectOptionRepository.GetByColumnId(columnId);

            return _mapper.Map<List<SelectOptionResponse>>(result);
        }

        public async Task UpdateRange(List<SelectOptionRequest> request)
        {
            // An empty list returns at once, so it cannot be used to clear a column's options.
            var first = request.FirstOrDefault();

            if (first == null)
                return;

            // Only the first item's ColumnId selects which options get deleted, and every item is
            // inserted with its own ColumnId. For example, items for columns 3 and 5 delete column
            // 3's options and insert both.
            var columnId = first.ColumnId;
            var items = await _selectOptionRepository.GetByColumnId(columnId);

            await _selectOptionRepository.DeleteRange(items);

            var toInsert = _mapper.Map<List<SelectOption>>(request);

            await _selectOptionRepository.AddRange(toInsert);
        }
    }
}
