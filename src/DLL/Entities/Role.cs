/*
 * A named role whose long Id the database sets on insert.
 */
namespace renmeria.DLL.Entities
{
    public class Role
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
