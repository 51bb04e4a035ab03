/*
 * A column as returned: SelectOptions is null for columns that aren't select, empty for select
 * columns without options.
 */
namespace renmeria.DLL.Models.API
{
    public class ColumnResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string InputType { get; set; }
        public List<string> SelectOptions { get; set; }
    }
}
