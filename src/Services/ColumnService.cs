/*
 * Serves column definitions as response models and saves column edits, using the column repository
 * and, for select-type columns, the select-option repository. GetAllColumns maps the stored
 * columns first and then fills in each select column's option values, making one repository call
 * per such column.
 */
using AutoMapper;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Repositories;

namespace renmeria.BLL.Services
{
    public interface IColumnService
    {
        Task<List<ColumnResponse>> GetAllColumns();
        Task<List<ColumnResponse>> GetSelectColumns();
        Task Update(ColumnRequest request);
    }
    public class ColumnService : IColumnService
    {
        private readonly ISelectOptionRepository _selectOptionRepository;
        private readonly IColumnRepository _columnRepository;
        private readonly IMapper _mapper;
        public ColumnService(IColumnRepository columnRepository, ISelectOptionRepository selectOptionRepository, IMapper mapper) 
        {  
            _mapper = mapper;
            _columnRepository = columnRepository;
            _selectOptionRepository = selectOptionRepository;
        }

        public async Task<List<ColumnResponse>> GetAllColumns()
        {
            var columns = await _columnRepository.GetAllColumns();
            var result = _mapper.Map<List<ColumnResponse>>(columns);
            foreach(var column in result)
            {
                // Only an exact, case-sensitive "select" input type triggers the option lookup,
                // and other columns keep the SelectOptions the mapping produced.
                if(column.InputType == "select")
                {
                    var options = await _selectOptionRepository.GetByColumnId(column.Id);
                    // A null result leaves SelectOptions as mapped, while an empty result sets it
                    // to an empty list.
                    if (options != null)
                    {
                        column.SelectOptions = options.Select(x => x.Value).ToList();
                    }
                }
            }

            return result;
        }

        public async Task<List<ColumnResponse>> GetSelectColumns()
        {
            var columns = await _columnRepository.GetSelectColumns();

            // Unlike GetAllColumns, this method does not fill in option values for these columns.
            return _mapper.Map<List<ColumnResponse>>(columns);
        }

        public async Task Update(ColumnRequest request)
        {
           await _columnRepository.Update(_mapper.Map<Column>(request));

        }
    }
}
