namespace renmeria.DLL.Models.Entities
{
    /// <summary>
    /// Filters name a requirement field and the values a row may hold there; PageNumber counts from 1.
    /// </summary>
    public class SearchModelRequest
    {
        public Dictionary<string, List<string>> Filters { get; set; } = new();
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
