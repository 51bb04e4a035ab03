/*
 * Input for a column update; Id picks the row to overwrite.
 */
namespace renmeria.DLL.Models.API
{
    public class ColumnRequest
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string InputType { get; set; }
    }
}
