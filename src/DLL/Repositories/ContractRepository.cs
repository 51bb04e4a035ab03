/*
 * Answers requirement queries on the ContractRequirements view and writes changes through the
 * table entity, since ContractRequirement is mapped as a view. Filter and UniqueValues build the
 * queries. The public methods finish them as an Id-ordered page, a full list, a count, or a sorted
 * page of distinct values. Counts reuse the same builders as the lists, so a total matches the
 * pages it splits into.
 */
using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.Entities;

namespace renmeria.DLL.Repositories
{
    public interface IContractRepository
    {
        Task<List<ContractRequirement>> GetFilteredList(SearchModelRequest request);
        Task<List<ContractRequirement>> GetAllFilteredList(SearchModelRequest request);
        Task<int> GetFilteredListCount(SearchModelRequest request);
        Task<object[]> GetUniqueValuesByProperty(FilterSearchRequest filterSearchRequest);
        Task<int> GetUniqueValuesByPropertyCount(FilterSearchRequest filterSearchRequest);
        Task UpdateRange(List<TestContractRequirement> range);
    }
    /// <summary>
    /// Fields named at run time are read with EF.Property, so all of it runs in the database.
    /// </summary>
    public class ContractRepository : IContractRepository
    {
        private readonly ApplicationDbContext _context;
        public ContractRepository(ApplicationDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Page math: page 2 of size 2 skips 2 rows and takes 2; with Open rows at Ids 1, 3 and 4
        /// that leaves Id 4. Ordering by Id keeps pages stable between calls.
        /// </summary>
        public async Task<List<ContractRequirement>> GetFilteredList(SearchModelRequest request)
        {
            return await Filter(request)
                .OrderBy(x => x.Id)
                .Skip((request.PageNumber - 1) * request.PageSize)
                .Take(request.PageSize)
                .ToListAsync();
        }

        /// <summary>
        /// Paging fields are ignored, and with no OrderBy the rows come in the database's order.
        /// </summary>
        public async Task<List<ContractRequirement>> GetAllFilteredList(SearchModelRequest request)
        {
            return await Filter(request).ToListAsync();
        }

        public async Task<int> GetFilteredListCount(SearchModelRequest request)
        {
            return await Filter(request).CountAsync();
        }

        /// <summary>
        /// ToArrayAsync yields a string[], which is returned as object[] through array covariance.
        /// </summary>
        public async Task<object[]> GetUniqueValuesByProperty(FilterSearchRequest filterSearchRequest)
        {
            // Values C-1, C-1, C-2, C-3 become C-1, C-2, C-3; page 2 of size 2 skips two and
            // leaves C-3.
            return await UniqueValues(filterSearchRequest)
                .OrderBy(x => x)
                .Skip((filterSearchRequest.PageNumber - 1) * filterSearchRequest.PageSize)
                .Take(filterSearchRequest.PageSize)
                .ToArrayAsync();
        }

        public async Task<int> GetUniqueValuesByPropertyCount(FilterSearchRequest filterSearchRequest)
        {
            return await UniqueValues(filterSearchRequest).CountAsync();
        }

        /// <summary>
        /// UpdateRange marks each row as modified by its Id, so every field is written; after the
        /// save the tracker is empty again.
        /// </summary>
        public async Task UpdateRange(List<TestContractRequirement> range)
        {
            _context.TestContractRequirements.UpdateRange(range);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Each filter keeps the rows whose field holds one of its values; filters combine with AND.
        /// </summary>
        private IQueryable<ContractRequirement> Filter(SearchModelRequest request)
        {
            IQueryable<ContractRequirement> query = _context.ContractRequirements;
            // Empty Filters leave the query whole, so all rows match; each pass adds another
            // Where.
            foreach (var (property, values) in request.Filters)
            {
                // Each iteration has its own property and values, so every Where keeps its own
                // filter; values turns into an IN list.
                query = query.Where(x => values.Contains(EF.Property<string>(x, property)));
            }

            return query;
        }

        private IQueryable<string> UniqueValues(FilterSearchRequest request)
        {
            var query = _context.ContractRequirements.Select(x => EF.Property<string>(x, request.PropertyName));
            if (!string.IsNullOrEmpty(request.SearchText))
            {
                // SearchText 2 keeps only C-2; the search runs before Distinct, and the count sees
                // the same narrowing.
                query = query.Where(x => x.Contains(request.SearchText));
            }

            return query.Distinct();
        }
    }
}
