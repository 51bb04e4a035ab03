/*
 * Input for a role; Program and tests set Id only when updating.
 */
namespace renmeria.DLL.Models.API
{
    public class RoleRequest
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
