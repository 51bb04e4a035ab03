/*
 * Each test gets a fresh in-memory SQLite connection, held open for the test's life, and a context
 * built on it. The context therefore seeds the four columns each time. Services are wired as
 * Program wires them, sharing one context and the repository instances that two services need.
 * Tests that need requirement rows call AddRequirements first. Dispose closes the context, then
 * the connection, which drops the database.
 */
using AutoMapper;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using renmeria.BLL.Mapper;
using renmeria.BLL.Services;
using renmeria.DLL;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Models.API.Contract;
using renmeria.DLL.Models.Entities;
using renmeria.DLL.Repositories;
using Xunit;

namespace renmeria.Tests
{
    /// <summary>
    /// The services as a host wires them, on a new in-memory SQLite database for each test.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        private readonly SqliteConnection _connection;
        private readonly ApplicationDbContext _context;
        private readonly IColumnService _columns;
        private readonly ISelectOptionServcie _options;
        private readonly IContractService _contracts;
        private readonly IRolesService _roles;
        private readonly IUserRolesService _userRoles;

        public ServicesTests()
        {
            // Opened here and held open: an in-memory SQLite database lives only while its
            // connection does, so the tables and seed survive from call to call.
            _connection = new SqliteConnection("Data Source=:memory:");
            _connection.Open();
            // The context constructor creates the schema and seeds columns 1 to 4.
            _context = new ApplicationDbContext(new DbContextOptionsBuilder<ApplicationDbContext>().UseSqlite(_connection).Options);
            var mapper = new MapperConfiguration(cfg => cfg.AddProfile<MapperProfile>()).CreateMapper();
            var selectOptionRepository = new SelectOptionRepository(_context);
            var rolesRepository = new RolesRepository(_context);
            _columns = new ColumnService(new ColumnRepository(_context), selectOptionRepository, mapper);
            _options = new SelectOptionServcie(selectOptionRepository, mapper);
            _contracts = new ContractService(new ContractRepository(_context), mapper);
            _roles = new RolesService(rolesRepository, mapper);
            _userRoles = new UserRolesService(new UserRolesRepository(_context), rolesRepository, mapper);
        }

        /// <summary>
        /// The context goes first, then the connection, whose closing drops the database.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
            _connection.Dispose();
        }

        /// <summary>
        /// Inserts four rows in one save; the update test takes Id 1 to be Deliver, and the Open
        /// rows are Deliver, Report and Audit.
        /// </summary>
        private async Task AddRequirements()
        {
            TestContractRequirement Row(string number, string requirement, string status, string responsible) =>
                new() { ContractNumber = number, Requirement = requirement, Status = status, Responsible = responsible };
            _context.TestContractRequirements.AddRange(Row("C-1", "Deliver", "Open", "Ann"), Row("C-1", "Invoice", "Done", "Bob"),
                Row("C-2", "Report", "Open", "Bob"), Row("C-3", "Audit", "Open", "Ann"));
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Column 3 is Status. Requirement is text, so its SelectOptions is null; Responsible is
        /// select without options, so its list is empty.
        /// </summary>
        [Fact]
        public async Task GetAllColumns_GivesSelectColumnsTheirOptionValues()
        {
            await _options.Add(new SelectOptionRequest { ColumnId = 3, Value = "Open" });
            await _options.Add(new SelectOptionRequest { ColumnId = 3, Value = "Done" });

            var columns = await _columns.GetAllColumns();

            Assert.Equal(new[] { "ContractNumber", "Requirement", "Status", "Responsible" }, columns.Select(x => x.Name));
            Assert.Null(columns.Single(x => x.Name == "Requirement").SelectOptions);
            Assert.Equal(new[] { "Open", "Done" }, columns.Single(x => x.Name == "Status").SelectOptions);
            Assert.Empty(columns.Single(x => x.Name == "Responsible").SelectOptions);
        }

        /// <summary>
        /// Only the seeded columns 3 and 4 have InputType select.
        /// </summary>
        [Fact]
        public async Task GetSelectColumns_GivesOnlySelectColumns()
        {
            var columns = await _columns.GetSelectColumns();

            Assert.Equal(new[] { "Status", "Responsible" }, columns.Select(x => x.Name));
        }

        /// <summary>
        /// Switching column 2 to select makes GetSelectColumns include it under the new name.
        /// </summary>
        [Fact]
        public async Task UpdateColumn_IsSaved()
        {
            await _columns.Update(new ColumnRequest { Id = 2, Name = "Scope", InputType = "select" });

            var columns = await _columns.GetSelectColumns();

            Assert.Contains(columns, x => x.Id == 2 && x.Name == "Scope");
        }

        /// <summary>
        /// Deleting Id 999, which doesn't exist, throws nothing and leaves Done.
        /// </summary>
        [Fact]
        public async Task SelectOptions_AddListAndDelete_IgnoringMissingId()
        {
            var open = await _options.Add(new SelectOptionRequest { ColumnId = 3, Value = "Open" });
            await _options.Add(new SelectOptionRequest { ColumnId = 3, Value = "Done" });

            await _options.Delete((int)open);
            await _options.Delete(999);

            Assert.Equal(new[] { "Done" }, (await _options.GetByColumnId(3)).Select(x => x.Value));
        }

        /// <summary>
        /// An empty list keeps the one option; a full list replaces it with New and Closed.
        /// </summary>
        [Fact]
        public async Task SelectOptionsUpdateRange_ReplacesOptions_AndEmptyListChangesNothing()
        {
            await _options.Add(new SelectOptionRequest { ColumnId = 3, Value = "Open" });
            await _options.UpdateRange(new List<SelectOptionRequest>());
            Assert.Single(await _options.GetByColumnId(3));

            await _options.UpdateRange(new List<SelectOptionRequest> { new() { ColumnId = 3, Value = "New" }, new() { ColumnId = 3, Value = "Closed" } });

            Assert.Equal(new[] { "New", "Closed" }, (await _options.GetByColumnId(3)).Select(x => x.Value));
        }

        /// <summary>
        /// Open rows sorted by Id are Deliver, Report and Audit; page 2 of size 2 skips two and
        /// holds Audit, while the count ignores paging and gives 3.
        /// </summary>
        [Fact]
        public async Task GetFilteredList_GivesPageOfFilteredRows_AndCountGivesAll()
        {
            await AddRequirements();
            var request = new SearchModelRequest { Filters = { ["Status"] = new() { "Open" } }, PageNumber = 2, PageSize = 2 };

            Assert.Equal(new[] { "Audit" }, (await _contracts.GetFilteredList(request)).Select(x => x.Requirement));
            Assert.Equal(3, await _contracts.GetFilteredListCount(request));
        }

        /// <summary>
        /// Status Open keeps Deliver, Report and Audit; Responsible Ann or Carl then drops Report,
        /// which is Bob's. Carl matches nothing, yet excludes nothing.
        /// </summary>
        [Fact]
        public async Task GetAllFilteredList_CombinesFiltersWithAnd()
        {
            await AddRequirements();
            var request = new SearchModelRequest { Filters = { ["Status"] = new() { "Open" }, ["Responsible"] = new() { "Ann", "Carl" } } };

            var rows = await _contracts.GetAllFilteredList(request);

            Assert.Equal(new[] { "Deliver", "Audit" }, rows.Select(x => x.Requirement));
        }

        /// <summary>
        /// The distinct numbers are C-1, C-2 and C-3, so page 2 of size 2 holds C-3 and the count
        /// is 3.
        /// </summary>
        [Fact]
        public async Task GetUniqueValuesByProperty_GivesDistinctSearchedPagedValues()
        {
            await AddRequirements();
            var request = new FilterSearchRequest { PropertyName = "ContractNumber", PageNumber = 2, PageSize = 2 };

            Assert.Equal(new object[] { "C-3" }, await _contracts.GetUniqueValuesByProperty(request));
            Assert.Equal(3, await _contracts.GetUniqueValuesByPropertyCount(request));

            // With the search only C-2 remains, so the page goes back to 1.
            request.SearchText = "2";
            request.PageNumber = 1;
            Assert.Equal(new object[] { "C-2" }, await _contracts.GetUniqueValuesByProperty(request));
            Assert.Equal(1, await _contracts.GetUniqueValuesByPropertyCount(request));
        }

        /// <summary>
        /// Row 1 set to Done joins Invoice in the Done list; the next read sees it because the save
        /// cleared the tracker.
        /// </summary>
        [Fact]
        public async Task ContractUpdateRange_IsShownByTheNextList()
        {
            await AddRequirements();
            await _contracts.UpdateRange(new List<ContractRequirementRequest>
                { new() { Id = 1, ContractNumber = "C-1", Requirement = "Deliver", Status = "Done", Responsible = "Ann" } });

            var done = await _contracts.GetAllFilteredList(new SearchModelRequest { Filters = { ["Status"] = new() { "Done" } } });
            Assert.Equal(new[] { "Deliver", "Invoice" }, done.Select(x => x.Requirement));
        }

        /// <summary>
        /// Deleting the missing Id 999 is ignored, and GetById on a deleted role gives null.
        /// </summary>
        [Fact]
        public async Task Roles_AddGetUpdateDelete_WithMissingIds()
        {
            var admin = await _roles.Add(new RoleRequest { Name = "Admin" });
            var viewer = await _roles.Add(new RoleRequest { Name = "Viewer" });

            Assert.Equal("Viewer", (await _roles.GetById(viewer)).Name);
            await _roles.Update(new RoleRequest { Id = viewer, Name = "Reader" });
            await _roles.Delete(admin);
            await _roles.Delete(999);

            Assert.Equal(new[] { "Reader" }, (await _roles.GetAll()).Select(x => x.Name));
            Assert.Null(await _roles.GetById(admin));
        }

        /// <summary>
        /// No roles are added here; the links keep RoleId 1 or 2 as plain numbers.
        /// </summary>
        [Fact]
        public async Task UserRoles_AddGetUpdateDelete()
        {
            var ann = await _userRoles.Add(new UserRoleRequest { UserName = "ann", RoleId = 1 });
            var bob = await _userRoles.Add(new UserRoleRequest { UserName = "bob", RoleId = 1 });

            await _userRoles.Update(new UserRoleRequest { Id = bob, UserName = "bob", RoleId = 2 });
            await _userRoles.Delete(ann);

            Assert.Equal(new[] { "bob" }, (await _userRoles.GetAll()).Select(x => x.UserName));
            Assert.Equal(2, (await _userRoles.GetById(bob)).RoleId);
        }

        /// <summary>
        /// Admin is added first, so Viewer's Id differs from the first role's and the check depends
        /// on the link's RoleId.
        /// </summary>
        [Fact]
        public async Task GetByUserName_GivesTheLinkedRole_OrNullForUnknownUser()
        {
            await _roles.Add(new RoleRequest { Name = "Admin" });
            var viewer = await _roles.Add(new RoleRequest { Name = "Viewer" });
            await _userRoles.Add(new UserRoleRequest { UserName = "ann", RoleId = viewer });

            var userRole = await _userRoles.GetByUserName("ann");

            Assert.Equal("Viewer", userRole.role.Name);
            // An unknown user gives null itself, not a response with an empty role.
            Assert.Null(await _userRoles.GetByUserName("nobody"));
        }
    }
}
