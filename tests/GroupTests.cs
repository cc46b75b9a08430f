/*
 * Exercises the admin group endpoints through a logged-in Site. A group is created, found again in
 * the Home/GetBoHuyet listing by name or id, changed, given video links and removed, and each step
 * is checked through the status flag of the JSON answer. A group carries a comma-separated point
 * list and an IsPass flag, and the flag decides which listing shows it. The last test changes the
 * shared canvas parameters and writes the old values back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace DienChanV1.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Creates a group with points 1 and 2 and looks its id up by the unique name. No IsPass
        /// field is sent, and the plain listing holds only groups whose flag is off, as HuyetTests
        /// shows. The id is read with ToString so it can be posted back as a form value.
        /// </summary>
        private static string AddGroup(Site site, string name)
        {
            Assert.True(site.Status("Admin/AddGroupInfo", "Name", name, "Description", "d", "Points", "1,2"));
            return site.Find("Home/GetBoHuyet", "Name", name).Value.GetProperty("GroupID").ToString();
        }

        [Fact]
        public void GroupsAreAddedUpdatedAndRemovedWithTheirLinks()
        {
            var site = Site.LoggedIn();
            // The Guid keeps the name unique, because data stays in the running program between
            // runs and Find returns only the first match.
            string name = "G" + Guid.NewGuid();
            string id = AddGroup(site, name);
            // Setting IsPass to true moves the group into the isPass=true listing, which is why
            // every read below uses that query.
            Assert.True(site.Status("Admin/UpdateGroupInfo", "GroupID", id, "Name", name + "x", "Description", "dd", "IsPass", "true"));
            Assert.True(site.Status("Admin/UpdatePointsInGroupInfo", "GroupID", id, "Points", "5"));
            var group = site.Find("Home/GetBoHuyet?isPass=true", "GroupID", id).Value;
            Assert.Equal(name + "x", group.GetProperty("Name").GetString());
            Assert.Equal("dd", group.GetProperty("Description").GetString());
            Assert.Equal("5", group.GetProperty("Points").GetString());
            Assert.True(site.Status("Admin/AddGroupLink", "GroupID", id, "Link", "https://www.youtube.com/watch?v=abc"));
            // Removal works only as a form post that carries the anti-forgery token. A GET answers
            // 404 and a raw post without the token answers 500, and the group is still listed
            // after both.
            Assert.Equal(HttpStatusCode.NotFound, site.Http.GetAsync("Admin/RemoveGroupInfo?GroupID=" + id).Result.StatusCode);
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["GroupID"] = id });
            Assert.Equal(HttpStatusCode.InternalServerError, site.Http.PostAsync("Admin/RemoveGroupInfo", form).Result.StatusCode);
            Assert.NotNull(site.Find("Home/GetBoHuyet?isPass=true", "GroupID", id));
            Assert.True(site.Status("Admin/RemoveGroupInfo", "GroupID", id));
            Assert.Null(site.Find("Home/GetBoHuyet?isPass=true", "GroupID", id));
            // The real removal also drops the group's links, so the link added above no longer
            // appears.
            Assert.Empty(site.Post("Admin/GetAllLinks?groupID=" + id).GetProperty("data").EnumerateArray());
            // Once the id is gone, update, point update and a second removal each report status
            // false.
            Assert.False(site.Status("Admin/UpdateGroupInfo", "GroupID", id, "Name", "x"));
            Assert.False(site.Status("Admin/UpdatePointsInGroupInfo", "GroupID", id, "Points", "1"));
            Assert.False(site.Status("Admin/RemoveGroupInfo", "GroupID", id));
        }

        [Fact]
        public void GroupLinksAreStoredAsEmbedLinksAndRemoved()
        {
            var site = Site.LoggedIn();
            string id = AddGroup(site, "L" + Guid.NewGuid());
            // The watch form with a time parameter and the short form are both stored as the same
            // embed link that holds only the video id.
            Assert.True(site.Status("Admin/AddGroupLink", "GroupID", id, "Link", "https://www.youtube.com/watch?v=abc123&t=42s"));
            Assert.True(site.Status("Admin/AddGroupLink", "GroupID", id, "Link", "https://youtu.be/abc123"));
            // A link for a group id that does not exist is refused.
            Assert.False(site.Status("Admin/AddGroupLink", "GroupID", "999999", "Link", "https://www.youtube.com/watch?v=x"));
            var links = site.Post("Admin/GetAllLinks?groupID=" + id).GetProperty("data").EnumerateArray().ToList();
            Assert.Equal(new[] { "https://www.youtube.com/embed/abc123", "https://www.youtube.com/embed/abc123" }, links.Select(l => l.GetProperty("Link").GetString()));
            string linkID = links[0].GetProperty("LinkID").ToString();
            // Removing one of the two links leaves a single link, and removing the same LinkID
            // again reports false.
            Assert.True(site.Status("Admin/RemoveGroupLink", "linkID", linkID));
            Assert.Single(site.Post("Admin/GetAllLinks?groupID=" + id).GetProperty("data").EnumerateArray());
            Assert.False(site.Status("Admin/RemoveGroupLink", "linkID", linkID));
        }

        [Fact]
        public void SaveSysParaSetsTheLayoutPictureSize()
        {
            var site = Site.LoggedIn();
            // The current parameters are kept so the finally block can restore them even when an
            // assertion fails, since other tests read the same canvas size.
            var para = site.Post("Admin/GetSysPara").GetProperty("data");
            try
            {
                Assert.True(site.Status("Admin/SaveSysPara", "ImageWidth", "300", "ImageHeight", "200", "PointSize", "6", "PointColor", "#00FF00"));
                Assert.Equal("#00FF00", site.Post("Admin/GetSysPara").GetProperty("data").GetProperty("PointColor").GetString());
                // A blank layout must be drawn at the saved width and height, which are read from
                // the PNG header.
                Assert.Equal(new[] { 300, 200 }, HuyetTests.PngSize(HuyetTests.Layout(site, "")));
            }
            finally
            {
                site.Status("Admin/SaveSysPara", "ImageWidth", para.GetProperty("ImageWidth").ToString(), "ImageHeight", para.GetProperty("ImageHeight").ToString(),
                    "PointSize", para.GetProperty("PointSize").ToString(), "PointColor", para.GetProperty("PointColor").GetString());
            }
        }
    }
}
