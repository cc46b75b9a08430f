/*
 * Checks the language endpoints under Nav. These are the login strings picked by language id, the
 * main strings that follow the language chosen at login, and the links that switch the culture and
 * send the user back. Answers are read as JSON through Site.Post or as pages through Site.Text.
 */
using System.Net;
using Xunit;

namespace DienChanV1.Tests
{
    public class LangTests
    {
        [Fact]
        public void GetLangSignInAnswersTheLoginStringsOfTheLanguage()
        {
            var site = new Site();
            Assert.Equal("Sign in", site.Post("Nav/GetLangSignIn?langID=en").GetProperty("data").GetProperty("Title").GetString());
            Assert.Equal("Đăng nhập", site.Post("Nav/GetLangSignIn?langID=vi").GetProperty("data").GetProperty("Title").GetString());
            // An unknown language id gives an empty data object rather than an error.
            Assert.Empty(site.Post("Nav/GetLangSignIn?langID=xx").GetProperty("data").EnumerateObject());
        }

        [Fact]
        public void GetLangMainFollowsTheLoginLanguage()
        {
            var site = new Site();
            // Before login the session holds no language, so the main strings answer success
            // false.
            Assert.False(site.Post("Nav/GetLangMain").GetProperty("success").GetBoolean());
            Assert.True(site.Login("admin", "admin", "vi"));
            Assert.Equal("Đăng xuất", site.Post("Nav/GetLangMain").GetProperty("data").GetProperty("LogOut").GetString());
        }

        [Fact]
        public void MultiLanguageLinksBothCulturesWithTheCurrentUrl()
        {
            var page = new Site().Text("Home/About");
            // The returnUrl is the current path, URL-encoded, and the ampersand appears
            // HTML-encoded in the page.
            Assert.Contains("/Nav/SwitchLang?lang=vi-VN&amp;returnUrl=%2FHome%2FAbout", page);
            Assert.Contains("/Nav/SwitchLang?lang=en-US&amp;returnUrl=%2FHome%2FAbout", page);
        }

        [Fact]
        public void SwitchLangRedirectsAndShowsInMultiLanguage()
        {
            var site = new Site();
            var response = site.Send("Nav/SwitchLang?lang=en-US&returnUrl=/Home/Contact");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Home/Contact", response.Headers.Location.OriginalString);
            Assert.Contains("[en-US]</a>", site.Text("Nav/MultiLanguage"));
            // A returnUrl on another host is not followed, and the redirect goes to the site root
            // instead.
            Assert.Equal("/", site.Send("Nav/SwitchLang?lang=en-US&returnUrl=http://example.com/").Headers.Location.OriginalString);
        }
    }
}
