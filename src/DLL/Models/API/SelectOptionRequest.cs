/*
 * Input for a select option; ColumnId names the column it belongs to.
 */
namespace renmeria.DLL.Models.API
{
    public class SelectOptionRequest
    {
        public int Id { get; set; }
        public int ColumnId { get; set; }
        public string Value { get; set; }
    }
}
