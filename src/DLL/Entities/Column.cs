/*
 * A column row; seeded ids 1 to 4, InputType select marks option columns.
 */
namespace renmeria.DLL.Entities
{
    public class Column
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string InputType { get; set; }
    }
}
