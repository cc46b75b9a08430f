/*
 * Checks logins and manages the Users table through DataHelper. The password is compared with the
 * stored value inside the SQL, and the user listing leaves the password column out.
 */
using Entity;
using System;
using System.Collections.Generic;

namespace Business
{
    public static class UserProvider
    {
        #region Login

        public static bool Login(string userName, string password, out string status)
        {
            var users = DataHelper.Query("SELECT IsAdmin FROM Users WHERE UserName = @p0 AND Password = @p1",
                r => Convert.ToBoolean(r["IsAdmin"]), userName, password);
            // status is "1" only when the first matching row is an admin, and "0" otherwise,
            // including a failed login.
            status = users.Count > 0 && users[0] ? "1" : "0";
            return users.Count > 0;
        }

        public static bool Login(string licenseKey)
        {
            // A licence key logs in when any License row holds exactly that key.
            return Convert.ToInt32(DataHelper.Scalar("SELECT COUNT(*) FROM License WHERE LicenseKey = @p0", licenseKey)) > 0;
        }

        #endregion

        #region User

        public static List<UsersEntity> GetAllUser()
        {
            return DataHelper.Query("SELECT UserID, UserName, IsAdmin FROM Users ORDER BY UserID", r => new UsersEntity
            {
                UserID = Convert.ToInt32(r["UserID"]),
                UserName = r["UserName"].ToString(),
                IsAdmin = Convert.ToBoolean(r["IsAdmin"])
            });
        }

        public static bool AddUser(UsersEntity obj)
        {
            // INSERT ... WHERE NOT EXISTS skips a user name that is already taken, so a duplicate
            // returns false; a null password is stored as an empty string.
            return DataHelper.Execute("INSERT INTO Users (UserName, Password, IsAdmin) SELECT @p0, @p1, @p2 WHERE NOT EXISTS (SELECT 1 FROM Users WHERE UserName = @p0)",
                obj.UserName, obj.Password ?? string.Empty, obj.IsAdmin) > 0;
        }

        public static bool UpdateUserInfo(UsersEntity obj)
        {
            // Leaves the password as it is; ChangePass sets it alone.
            return DataHelper.Execute("UPDATE Users SET UserName = @p1, IsAdmin = @p2 WHERE UserID = @p0", obj.UserID, obj.UserName, obj.IsAdmin) > 0;
        }

        public static bool ChangePass(UsersEntity obj)
        {
            return DataHelper.Execute("UPDATE Users SET Password = @p1 WHERE UserID = @p0", obj.UserID, obj.Password) > 0;
        }

        public static bool RemoveUser(UsersEntity obj)
        {
            return DataHelper.Execute("DELETE FROM Users WHERE UserID = @p0", obj.UserID) > 0;
        }

        #endregion
    }
}
