/*
 * Covers user administration: adding, listing, renaming, granting admin, changing passwords and
 * removing. Each change is proven by logging in from a fresh Site. AddUser makes a non-admin with
 * a Guid-based name, and IdOf looks its id up in Admin/GetAllUser, so the tests rely on the admin
 * account keeping its default password.
 */
using System;
using Xunit;

namespace DienChanV1.Tests
{
    public class UserTests
    {
        private static string AddUser(Site site, string password = "pw")
        {
            string name = "U" + Guid.NewGuid();
            Assert.True(site.Status("Admin/AddUserInfo", "UserName", name, "Password", password, "IsAdmin", "false"));
            return name;
        }

        private static string IdOf(Site site, string name)
        {
            return site.Find("Admin/GetAllUser", "UserName", name).Value.GetProperty("UserID").ToString();
        }

        [Fact]
        public void GetAllUserListsUsersWithoutPasswords()
        {
            var admin = Site.LoggedIn().Find("Admin/GetAllUser", "UserName", "admin").Value;
            Assert.True(admin.GetProperty("IsAdmin").GetBoolean());
            // Passwords are listed as an empty value, not the stored one.
            Assert.Equal("", admin.GetProperty("Password").ToString());
        }

        [Fact]
        public void AddUserInfoAddsAUserAndRefusesATakenName()
        {
            var site = Site.LoggedIn();
            string name = AddUser(site);
            // A second add with a taken name is refused even with another password.
            Assert.False(site.Status("Admin/AddUserInfo", "UserName", name, "Password", "other"));
            var user = Site.LoggedIn(name, "pw");
            // The new user logs in, but GetUserState reports it as non-admin.
            Assert.Equal("0", user.Post("Home/GetUserState").GetProperty("isAdmin").GetString());
        }

        [Fact]
        public void UpdateUserInfoRenamesAndSetsAdmin()
        {
            var site = Site.LoggedIn();
            string name = AddUser(site);
            Assert.True(site.Status("Admin/UpdateUserInfo", "UserID", IdOf(site, name), "UserName", name + "x", "IsAdmin", "true"));
            // After the rename the old name no longer logs in. The new name logs in with the
            // unchanged password and now has admin rights.
            Assert.False(new Site().Login(name, "pw"));
            Assert.Equal("1", Site.LoggedIn(name + "x", "pw").Post("Home/GetUserState").GetProperty("isAdmin").GetString());
            // An id that does not exist reports false instead of creating a user.
            Assert.False(site.Status("Admin/UpdateUserInfo", "UserID", "999999", "UserName", "x"));
        }

        [Fact]
        public void ChangePasswordReplacesTheLoginPassword()
        {
            var site = Site.LoggedIn();
            string name = AddUser(site, "old");
            Assert.True(site.Status("Admin/ChangePassword", "UserID", IdOf(site, name), "Password", "new"));
            // The new password works and the old one stops working. As with the rename, an unknown
            // id is refused.
            Assert.True(new Site().Login(name, "new"));
            Assert.False(new Site().Login(name, "old"));
            Assert.False(site.Status("Admin/ChangePassword", "UserID", "999999", "Password", "x"));
        }

        [Fact]
        public void RemoveUserEndsTheLogin()
        {
            var site = Site.LoggedIn();
            string name = AddUser(site);
            string id = IdOf(site, name);
            Assert.True(site.Status("Admin/RemoveUser", "UserID", id));
            // A removed user can no longer log in, and removing the same id again reports false.
            Assert.False(new Site().Login(name, "pw"));
            Assert.False(site.Status("Admin/RemoveUser", "UserID", id));
        }
    }
}
