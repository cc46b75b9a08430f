/*
 * Tests the point listing, the group listing split by the IsPass flag, and the PNG layout that the
 * program draws from a list of point ids. Points are added through Admin/AddNewDataPoint and found
 * again by the id in its answer. Layout and PngSize are shared helpers, also used by GroupTests
 * and ReportTests to get a rendered canvas and its size.
 */
using System;
using Xunit;

namespace DienChanV1.Tests
{
    public class HuyetTests
    {
        [Fact]
        public void GetHuyetListsPointsAndAsksLoginWhenLoggedOut()
        {
            var site = Site.LoggedIn();
            int id = site.Post("Admin/AddNewDataPoint", "Name", "H1", "X", "40", "Y", "60").GetProperty("data").GetProperty("PointID").GetInt32();
            var point = site.Find("Home/GetHuyet", "PointID", id).Value;
            Assert.Equal("H1", point.GetProperty("Name").GetString());
            Assert.Equal(40, point.GetProperty("X").GetInt32());
            Assert.Equal(60, point.GetProperty("Y").GetInt32());
            // A new point starts with MirronID 0.
            Assert.Equal(0, point.GetProperty("MirronID").GetInt32());
            // GetHuyet called from a logged-out Site answers a redirect flag instead of data.
            Assert.True(new Site().Post("Home/GetHuyet").GetProperty("redirect").GetBoolean());
        }

        [Fact]
        public void GetBoHuyetListsGroupsOfTheIsPassFlag()
        {
            var site = Site.LoggedIn();
            string passed = "P" + Guid.NewGuid(), open = "O" + Guid.NewGuid();
            Assert.True(site.Status("Admin/AddGroupInfo", "Name", passed, "Points", "1,2", "IsPass", "true"));
            Assert.True(site.Status("Admin/AddGroupInfo", "Name", open, "Points", "3", "IsPass", "false"));
            Assert.Equal("1,2", site.Find("Home/GetBoHuyet?isPass=true", "Name", passed).Value.GetProperty("Points").GetString());
            // Each group shows in only one listing: isPass=true gives the passed groups and the
            // plain query gives the open ones.
            Assert.Null(site.Find("Home/GetBoHuyet?isPass=true", "Name", open));
            Assert.NotNull(site.Find("Home/GetBoHuyet", "Name", open));
            Assert.Null(site.Find("Home/GetBoHuyet", "Name", passed));
        }

        public static byte[] Layout(Site site, string points)
        {
            // The picture comes back as base64 text in data. An empty Points string draws no
            // points.
            return Convert.FromBase64String(site.Post("Home/RenderBitmapLayout", "Points", points).GetProperty("data").GetString());
        }

        public static int[] PngSize(byte[] png)
        {
            // Reads width and height from the PNG IHDR chunk. It follows the 8-byte signature, a
            // 4-byte length and a 4-byte type, so width is big-endian at bytes 16 to 19 and height
            // at 20 to 23. For example, bytes 00 00 01 2C give 300.
            return new[] { png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] };
        }

        [Fact]
        public void RenderBitmapLayoutDrawsTheGroupsPointsOnTheCanvas()
        {
            var site = Site.LoggedIn();
            var para = site.Post("Admin/GetSysPara").GetProperty("data");
            int id = site.Post("Admin/AddNewDataPoint", "Name", "R1", "X", "30", "Y", "30").GetProperty("data").GetProperty("PointID").GetInt32();
            var blank = Layout(site, "");
            Assert.Equal(new[] { para.GetProperty("ImageWidth").GetInt32(), para.GetProperty("ImageHeight").GetInt32() }, PngSize(blank));
            // The new point plus an unknown id draws something, while the unknown id alone gives
            // the blank image, so unknown ids are skipped.
            Assert.NotEqual(blank, Layout(site, id + ",999999"));
            Assert.Equal(blank, Layout(site, "999999"));
        }
    }
}
