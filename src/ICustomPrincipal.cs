/*
 * Extends IPrincipal with settable first and last name properties.
 */
using System.Security.Principal;
namespace DienChanV1
{
    public interface ICustomPrincipal : IPrincipal
    {
        string FirstName { get; set; }
        string LastName { get; set; }
    }
}
