/*
 * Builds one SQLite context and one mapper, puts every service on top of them, seeds requirement
 * rows when the table is empty, then runs the services in a fixed order and prints each result.
 * All repositories share the one context. That works call after call because its queries don't
 * track and each save clears the tracker. The order matters: the Status column is looked up before
 * its options change, the role exists before a user link names it, and the link is removed before
 * the role.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using renmeria.BLL.Mapper;
using renmeria.BLL.Services;
using renmeria.DLL;
using renmeria.DLL.Entities;
using renmeria.DLL.Models.API;
using renmeria.DLL.Models.API.Contract;
using renmeria.DLL.Models.Entities;
using renmeria.DLL.Repositories;

// Does a host's part: wires the library on a SQLite file and calls each job once.
using var context = new ApplicationDbContext(new DbContextOptionsBuilder<ApplicationDbContext>().UseSqlite("Data Source=example.db").Options);
var mapper = new MapperConfiguration(cfg => cfg.AddProfile<MapperProfile>()).CreateMapper();
// These two repositories are kept in variables because two services each use one of them.
// ColumnService reads options through the first, and UserRolesService looks up roles through the
// second.
var selectOptionRepository = new SelectOptionRepository(context);
var rolesRepository = new RolesRepository(context);
IColumnService columns = new ColumnService(new ColumnRepository(context), selectOptionRepository, mapper);
ISelectOptionServcie selectOptions = new SelectOptionServcie(selectOptionRepository, mapper);
IContractService contracts = new ContractService(new ContractRepository(context), mapper);
IRolesService roles = new RolesService(rolesRepository, mapper);
IUserRolesService userRoles = new UserRolesService(new UserRolesRepository(context), rolesRepository, mapper);

// Another system fills the requirement table; here a few rows stand in for it.
if (!context.TestContractRequirements.Any())
{
    foreach (var (number, requirement, state) in new[] { ("C-1", "Deliver", "Open"), ("C-1", "Invoice", "Done"), ("C-2", "Report", "Open") })
        context.TestContractRequirements.Add(new() { ContractNumber = number, Requirement = requirement, Status = state, Responsible = "Ann" });
    // One save writes all three rows, and the overridden SaveChangesAsync then clears the tracker.
    await context.SaveChangesAsync();
}
string Join<T>(IEnumerable<T> items) => string.Join(", ", items);

var selectColumns = await columns.GetSelectColumns();
// First throws if no column is named Status; the context seeds one with Id 3.
var status = selectColumns.First(x => x.Name == "Status");
Console.WriteLine($"2  select columns: {Join(selectColumns.Select(x => x.Name))}");
// The Id that Add returns goes straight to Delete, so the list printed next holds no Late.
await selectOptions.Delete((int)await selectOptions.Add(new SelectOptionRequest { ColumnId = status.Id, Value = "Late" }));
Console.WriteLine($"4  Status options, Late added, deleted: {Join((await selectOptions.GetByColumnId(status.Id)).Select(x => x.Value))}");
// As the tests show, a non-empty list replaces the column's options, leaving Open and Done.
await selectOptions.UpdateRange(new List<SelectOptionRequest> { new() { ColumnId = status.Id, Value = "Open" }, new() { ColumnId = status.Id, Value = "Done" } });
await columns.Update(new ColumnRequest { Id = 2, Name = "Requirement", InputType = "textarea" });
Console.WriteLine("5, 3  options replaced, Requirement made a textarea");
// Columns that aren't select come back with SelectOptions null, hence the empty-list fallback.
foreach (var column in await columns.GetAllColumns())
    Console.WriteLine($"1  {column.Name} ({column.InputType}): {Join(column.SelectOptions ?? new List<string>())}");

// With the seeded rows, Deliver and Report are Open; page 1 of size 1 holds Deliver, while the
// count gives 2.
var search = new SearchModelRequest { Filters = { ["Status"] = new() { "Open" } }, PageNumber = 1, PageSize = 1 };
Console.WriteLine($"6  open, page 1: {Join((await contracts.GetFilteredList(search)).Select(x => x.Requirement))} of {await contracts.GetFilteredListCount(search)}");
var open = await contracts.GetAllFilteredList(search);
Console.WriteLine($"7  open: {Join(open.Select(x => x.Requirement))}");
var values = new FilterSearchRequest { PropertyName = "ContractNumber", PageNumber = 1, PageSize = 10 };
Console.WriteLine($"8  contract numbers: {Join(await contracts.GetUniqueValuesByProperty(values))} ({await contracts.GetUniqueValuesByPropertyCount(values)})");
// Rows are written whole, so each field is copied from the read and only Responsible changes.
await contracts.UpdateRange(open.Select(x => new ContractRequirementRequest
    { Id = x.Id, ContractNumber = x.ContractNumber, Requirement = x.Requirement, Status = x.Status, Responsible = "Carl" }).ToList());
// The same filter read again shows Carl, since nothing stays tracked after the save.
Console.WriteLine($"9  open, given to Carl: {Join((await contracts.GetAllFilteredList(search)).Select(x => $"{x.Requirement} ({x.Responsible})"))}");

var roleId = await roles.Add(new RoleRequest { Name = "Editor" });
await roles.Update(new RoleRequest { Id = roleId, Name = "Reviewer" });
Console.WriteLine($"10 roles: {Join((await roles.GetAll()).Select(x => x.Name))}; {roleId}: {(await roles.GetById(roleId)).Name}");
var linkId = await userRoles.Add(new UserRoleRequest { UserName = "ann", RoleId = roleId });
await userRoles.Update(new UserRoleRequest { Id = linkId, UserName = "ann.smith", RoleId = roleId });
Console.WriteLine($"11 links: {Join((await userRoles.GetAll()).Select(x => x.UserName))}; {linkId}: {(await userRoles.GetById(linkId)).UserName}");
// An unknown user gives null, so the null-conditional and the fallback print null instead of
// throwing.
Console.WriteLine($"12 ann.smith: {(await userRoles.GetByUserName("ann.smith")).role.Name}; nobody: {(await userRoles.GetByUserName("nobody"))?.role.Name ?? "null"}");
await userRoles.Delete(linkId);
await roles.Delete(roleId);
// A second Delete of a removed id finds nothing; the tests show a missing id is ignored, and
// GetById then gives null.
await roles.Delete(roleId);
Console.WriteLine($"10 {roleId} deleted twice: {(await roles.GetById(roleId))?.Name ?? "null"}");
