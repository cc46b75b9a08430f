/*
 * Authorizes MVC actions by requiring, beyond the base user and role checks, the
 * forms-authentication cookie, then rebuilds the request's user from its ticket. When
 * AuthorizeCore returns false, HandleUnauthorizedRequest answers anonymous AJAX calls with 401 and
 * a JSON message, redirects other anonymous requests to Home/Login, and gives signed-in users 403.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Security.Principal;
using System.Web.Routing;
using Entity;
using DienChanV1.Authenticate;


namespace DienChanV1
{
    /// <summary>
    /// AllowMultiple lets several instances, for example with different Roles, stack on one target,
    /// and Inherited carries the attribute to derived controllers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DCAuthorize : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            // The base check fails when the user is not authenticated or is outside the
            // attribute's Users or Roles lists, and that failure is returned unchanged.
            var isAuthorized = base.AuthorizeCore(httpContext);
            if (!isAuthorized)
            {
                return false;
            }
            string cookieName = FormsAuthentication.FormsCookieName;
            // An authenticated identity is still refused when the request lacks the cookie named
            // by FormsCookieName.
            if (!httpContext.User.Identity.IsAuthenticated || httpContext.Request.Cookies == null ||
                httpContext.Request.Cookies[cookieName] == null)
                return false;
            var authTicket = FormsAuthentication.Decrypt(httpContext.Request.Cookies[cookieName].Value);
            // For the rest of the request, User becomes a CustomPrincipal built from the ticket's
            // Name.
            httpContext.User = new CustomPrincipal(authTicket.Name);
            return true;
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (!filterContext.HttpContext.Request.IsAuthenticated)
            {
                var isAjaxCall = filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest"
                                || filterContext.HttpContext.Request.IsAjaxRequest();
                if (isAjaxCall)
                {
                    filterContext.HttpContext.Response.StatusCode = (int)System.Net.HttpStatusCode.Unauthorized;
                    filterContext.Result = new JsonResult { Data = "Unauthorized Request. You do not have permission to access the requested resource due to security restrictions." };
                    // Stops the forms module from turning this 401 into a login redirect, so the
                    // script receives the status code and message.
                    filterContext.HttpContext.Response.SuppressFormsAuthenticationRedirect = true;
                    return;
                }
                else
                {
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary
                            {
                                 { "Controller", "Home" },
                                 { "Action", "Login" }
                             });
                }
            }
            else
            {
                if (filterContext.HttpContext.Request.IsAuthenticated)
                {
                    filterContext.Result = new HttpStatusCodeResult(System.Net.HttpStatusCode.Forbidden);
                }
                else
                {
                    base.HandleUnauthorizedRequest(filterContext);
                }
            }
        }
    }
}
