/*
 * Links a user name to the role whose Id equals RoleId.
 */
namespace renmeria.DLL.Entities
{
    public class UserRole
    {
        public long Id { get; set; }
        public string UserName { get; set; }
        public long RoleId { get; set; }
    }
}
