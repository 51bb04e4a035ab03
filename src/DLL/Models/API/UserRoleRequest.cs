/*
 * Input linking a user name to a role; Id picks the link on update.
 */
namespace renmeria.DLL.Models.API
{
    public class UserRoleRequest
    {
        public long Id { get; set; }
        public string UserName { get; set; }
        public long RoleId { get; set; }
    }
}
