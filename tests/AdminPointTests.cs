/*
 * Drives the admin endpoints from a session made by Site.LoggedIn and checks results through the
 * listing endpoints, not the database. Test data uses GUID-based names so it does not clash with
 * rows already present. The point tests cover the mirror-twin rules: a twin is made, moved or
 * deleted only when the request carries the mirror flag. Ids that match no row make the calls
 * report failure.
 */
using System;
using System.Linq;
using Xunit;

namespace DienChanV1.Tests
{
    public class AdminPointTests
    {
        [Fact]
        public void AdminScreenOpensAndLoggedOutCallsAskForLogin()
        {
            var site = Site.LoggedIn();
            Assert.Contains("<h2>Admin</h2>", site.Text("Admin/admin"));
            Assert.True(site.Status("Admin/AllowAddGroupPointInfo"));
            // A fresh Site with no login gets a reply whose loginRequest is true instead of the
            // action's result.
            Assert.True(new Site().Post("Admin/AllowAddGroupPointInfo").GetProperty("loginRequest").GetBoolean());
        }

        [Fact]
        public void BodyItemsAreAddedUpdatedAndRemovedWithTheirSubItems()
        {
            var site = Site.LoggedIn();
            string name = "B" + Guid.NewGuid();
            // Sub-items are posted as indexed form fields, SubBodyItems[0].Name and so on, which
            // MVC model binding turns into the list.
            Assert.True(site.Status("Admin/AddBodyItem", "Name", name, "SubBodyItems[0].Name", "S1", "SubBodyItems[1].Name", "S2"));
            var body = site.Find("Admin/GetAllBodyItems", "Name", name).Value;
            string id = body.GetProperty("PositionID").ToString();
            // Sub-items come back in insert order because GetAllSubBodyItem sorts by
            // SubPositionID.
            Assert.Equal(new[] { "S1", "S2" }, body.GetProperty("SubBodyItems").EnumerateArray().Select(s => s.GetProperty("Name").GetString()));
            Assert.True(site.Status("Admin/UpdateBodyItem", "PositionID", id, "Name", name + "x"));
            Assert.NotNull(site.Find("Admin/GetAllBodyItems", "Name", name + "x"));
            Assert.True(site.Status("Admin/RemoveBodyItem", "positionID", id));
            Assert.Null(site.Find("Admin/GetAllBodyItems", "PositionID", id));
            // Removing the body also removes its sub-rows.
            Assert.Null(site.Find("Admin/GetAllSubBodyItems", "PositionID", id));
            // Once the body is gone, both update and remove report false.
            Assert.False(site.Status("Admin/UpdateBodyItem", "PositionID", id, "Name", name));
            Assert.False(site.Status("Admin/RemoveBodyItem", "positionID", id));
        }

        [Fact]
        public void SubBodyItemsAreListedAndRenamed()
        {
            var site = Site.LoggedIn();
            string name = "S" + Guid.NewGuid();
            site.Status("Admin/AddBodyItem", "Name", "B", "SubBodyItems[0].Name", name);
            string id = site.Find("Admin/GetAllSubBodyItems", "Name", name).Value.GetProperty("SubPositionID").ToString();
            Assert.True(site.Status("Admin/UpdateSubBodyItem", "SubPositionID", id, "Name", name + "x"));
            Assert.Equal(name + "x", site.Find("Admin/GetAllSubBodyItems", "SubPositionID", id).Value.GetProperty("Name").GetString());
            // Expects no sub-row with id 999999; an unknown id makes the update report false.
            Assert.False(site.Status("Admin/UpdateSubBodyItem", "SubPositionID", "999999", "Name", "x"));
        }

        private static int Width(Site site)
        {
            return site.Post("Admin/GetSysPara").GetProperty("data").GetProperty("ImageWidth").GetInt32();
        }

        private static int[] AddWithTwin(Site site)
        {
            // Adds point M at (100, 200) on position 3 with the mirror flag, and returns its
            // PointID and its twin's PointID from the response data.
            var point = site.Post("Admin/AddNewDataPoint?isSaveMirron=true", "Name", "M", "X", "100", "Y", "200", "PositionID", "3").GetProperty("data");
            return new[] { point.GetProperty("PointID").GetInt32(), point.GetProperty("MirronID").GetInt32() };
        }

        [Fact]
        public void AddingWithTheMirrorFlagMakesTheTwin()
        {
            var site = Site.LoggedIn();
            var ids = AddWithTwin(site);
            var twin = site.Find("Home/GetHuyet", "PointID", ids[1]).Value;
            // Example: with image width 800 the twin sits at X 700. Y, name and position are
            // copied, and its MirronID names the original.
            Assert.Equal(Width(site) - 100, twin.GetProperty("X").GetInt32());
            Assert.Equal(200, twin.GetProperty("Y").GetInt32());
            Assert.Equal("M", twin.GetProperty("Name").GetString());
            Assert.Equal(3, twin.GetProperty("PositionID").GetInt32());
            Assert.Equal(ids[0], twin.GetProperty("MirronID").GetInt32());
            // Without the flag no twin is made and MirronID stays 0.
            Assert.Equal(0, site.Post("Admin/AddNewDataPoint", "Name", "N", "X", "1", "Y", "1").GetProperty("data").GetProperty("MirronID").GetInt32());
        }

        [Fact]
        public void UpdatingMovesTheTwinOnlyWithTheMirrorFlag()
        {
            var site = Site.LoggedIn();
            var ids = AddWithTwin(site);
            // Moving to (120, 210) with the flag moves the twin to (width minus 120, 210).
            Assert.True(site.Status("Admin/UpdateDataPoint?isSaveMirron=true", "PointID", ids[0].ToString(), "Name", "M", "X", "120", "Y", "210"));
            var twin = site.Find("Home/GetHuyet", "PointID", ids[1]).Value;
            Assert.Equal(Width(site) - 120, twin.GetProperty("X").GetInt32());
            Assert.Equal(210, twin.GetProperty("Y").GetInt32());
            // Without the flag only the point moves, and the twin keeps Y 210.
            Assert.True(site.Status("Admin/UpdateDataPoint", "PointID", ids[0].ToString(), "Name", "M", "X", "50", "Y", "50"));
            Assert.Equal(210, site.Find("Home/GetHuyet", "PointID", ids[1]).Value.GetProperty("Y").GetInt32());
            Assert.Equal(50, site.Find("Home/GetHuyet", "PointID", ids[0]).Value.GetProperty("Y").GetInt32());
            Assert.False(site.Status("Admin/UpdateDataPoint", "PointID", "999999", "X", "1", "Y", "1"));
        }

        [Fact]
        public void RemovingTakesTheTwinOnlyWithTheMirrorFlag()
        {
            var site = Site.LoggedIn();
            var ids = AddWithTwin(site);
            Assert.True(site.Status("Admin/RemoveDataPoint?isMirron=true", "PointID", ids[0].ToString()));
            Assert.Null(site.Find("Home/GetHuyet", "PointID", ids[0]));
            Assert.Null(site.Find("Home/GetHuyet", "PointID", ids[1]));
            ids = AddWithTwin(site);
            // Without the flag the point is deleted but its twin remains; removing the point again
            // reports false.
            Assert.True(site.Status("Admin/RemoveDataPoint", "PointID", ids[0].ToString()));
            Assert.Null(site.Find("Home/GetHuyet", "PointID", ids[0]));
            Assert.NotNull(site.Find("Home/GetHuyet", "PointID", ids[1]));
            Assert.False(site.Status("Admin/RemoveDataPoint", "PointID", ids[0].ToString()));
        }
    }
}
