/*
 * Write shape of a requirement row, mapped to the ContractRequirements table; seeding and updates
 * go through it.
 */
namespace renmeria.DLL.Entities
{
    public class TestContractRequirement
    {
        public int Id { get; set; }
        public string ContractNumber { get; set; }
        public string Requirement { get; set; }
        public string Status { get; set; }
        public string Responsible { get; set; }
    }
}
