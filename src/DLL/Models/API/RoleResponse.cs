/*
 * A role as returned, also nested in a user's role link.
 */
namespace renmeria.DLL.Models.API
{
    public class RoleResponse
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
