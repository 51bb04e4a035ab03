namespace renmeria.DLL.Models.Entities
{
    /// <summary>
    /// Asks for the distinct values of one requirement field; when SearchText is set, only values
    /// that contain it.
    /// </summary>
    public class FilterSearchRequest
    {
        public string PropertyName { get; set; }
        public string SearchText { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
