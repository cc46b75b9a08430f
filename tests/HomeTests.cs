/*
 * Checks the Home pages and the login session. A fresh Site has no cookies and stands for a
 * logged-out visitor, while Site.LoggedIn carries the admin session cookie. Pages come through
 * Site.Text, so each must answer 200, and the login state is read from the JSON of
 * Home/GetUserState.
 */
using System.Net;
using Xunit;

namespace DienChanV1.Tests
{
    public class HomeTests
    {
        [Fact]
        public void LoginScreenPostsToGetLogin()
        {
            var page = new Site().Text("Home/Login");
            Assert.Contains("<form", page);
            Assert.Contains("/Home/GetLogin", page);
        }

        [Fact]
        public void IndexShowsLoginWhenLoggedOutAndHomeWhenLoggedIn()
        {
            // The same Index URL gives the login form to a visitor with no session and the home
            // page, with its logout link, to a logged-in one.
            Assert.Contains("/Home/GetLogin", new Site().Text("Home/Index"));
            var home = Site.LoggedIn().Text("Home/Index");
            Assert.Contains("/Home/LogOut", home);
            Assert.DoesNotContain("/Home/GetLogin", home);
        }

        [Fact]
        public void AboutContactAndHeaderOpen()
        {
            var site = new Site();
            Assert.Contains("Your application description page.", site.Text("Home/About"));
            Assert.Contains("Your contact page.", site.Text("Home/Contact"));
            Assert.Contains("/Home/LogOut", site.Text("Home/PartialViewHeaderHtml"));
        }

        [Fact]
        public void GetLoginByPasswordSetsAdminStateAndRefusesWrongPassword()
        {
            var site = Site.LoggedIn();
            // isAdmin comes back as the string "1" for the admin account, not as a boolean.
            Assert.Equal("1", site.Post("Home/GetUserState").GetProperty("isAdmin").GetString());
            Assert.False(new Site().Login("admin", "wrong"));
        }

        [Fact]
        public void GetLoginRefusesLicenceKey()
        {
            var site = new Site();
            // followUserName false asks for a licence-key login. It is refused and no session is
            // made, so GetUserState then asks for a redirect.
            Assert.False(site.Post("Home/GetLogin", "followUserName", "false", "LicenseKey", "ANY-KEY").GetProperty("success").GetBoolean());
            Assert.True(site.Post("Home/GetUserState").GetProperty("redirect").GetBoolean());
        }

        [Fact]
        public void LogOutClearsSessionAndRedirectsToLogin()
        {
            var site = Site.LoggedIn();
            var response = site.Send("Home/LogOut");
            // The client does not follow redirects, so the 302 and its Location can be checked.
            // The next GetUserState shows the session has ended.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Home/Login", response.Headers.Location.OriginalString);
            Assert.True(site.Post("Home/GetUserState").GetProperty("redirect").GetBoolean());
        }
    }
}
