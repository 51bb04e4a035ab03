using Microsoft.EntityFrameworkCore;
using renmeria.DLL.Entities;

namespace renmeria.DLL
{
    /// <summary>
    /// Creates its schema on first use. Queries don't track and a save leaves nothing tracked, so
    /// one context can serve several calls in a row.
    /// </summary>
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
            ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
            Database.EnsureCreated();
        }

        public DbSet<Column> Columns { get; set; }
        public DbSet<SelectOption> SelectOptions { get; set; }
        public DbSet<Role> Roles { get; set; }
        public DbSet<UserRole> UserRoles { get; set; }
        public DbSet<ContractRequirement> ContractRequirements { get; set; }
        public DbSet<TestContractRequirement> TestContractRequirements { get; set; }

        public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            var result = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
            ChangeTracker.Clear();
            return result;
        }

        /// <summary>
        /// The two requirement types are the same rows: TestContractRequirement writes the table,
        /// ContractRequirement reads it. The columns, one per requirement field, ship with it.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<TestContractRequirement>().ToTable("ContractRequirements");
            modelBuilder.Entity<ContractRequirement>().ToView("ContractRequirements");
            modelBuilder.Entity<Column>().HasData(
                new Column { Id = 1, Name = "ContractNumber", InputType = "text" },
                new Column { Id = 2, Name = "Requirement", InputType = "text" },
                new Column { Id = 3, Name = "Status", InputType = "select" },
                new Column { Id = 4, Name = "Responsible", InputType = "select" });
        }
    }
}
