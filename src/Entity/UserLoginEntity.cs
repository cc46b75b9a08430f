/*
 * Login form fields: credentials, licence key and language id, plus the followUserName flag.
 */
namespace Entity
{
    public class UserLoginEntity
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string LicenseKey { get; set; }
        public string LangID { get; set; }
        public bool followUserName { get; set; }
    }
}
