/*
 * One allowed value for the column whose Id equals ColumnId.
 */
namespace renmeria.DLL.Entities
{
    public class SelectOption
    {
        public int Id { get; set; }
        public int ColumnId { get; set; }
        public string Value { get; set; }
    }
}
