/*
 * Holds a signed-in user's name as a GenericIdentity, plus first and last names; IsInRole answers
 * false for every role.
 */
using System.Security.Principal;

namespace DienChanV1.Authenticate
{
    public class CustomPrincipal : ICustomPrincipal
    {
        public CustomPrincipal(string username)
        {
            Identity = new GenericIdentity(username);
        }

        public IIdentity Identity { get; private set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public bool IsInRole(string role)
        {
            return false;
        }
    }
}
