/*
 * A user's role link; role carries the linked role's Id and Name.
 */
namespace renmeria.DLL.Models.API
{
    public class UserRoleResponse
    {
        public long Id { get; set; }
        public string UserName { get; set; }
        public long RoleId { get; set; }
        public RoleResponse role { get; set; }
    }
}
