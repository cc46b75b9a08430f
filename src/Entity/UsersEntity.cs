/*
 * A Users row; GetAllUser leaves Password unset.
 */
namespace Entity
{
    public class UsersEntity
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsAdmin { get; set; }
    }
}
