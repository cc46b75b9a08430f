/*
 * Drives the report flow. ReportPartialView takes a report file name and JSON parameters and keeps
 * them for the session, and GetReportSnapshot and the three exports then render from that kept
 * state. A report must therefore be set up on the same Site before any snapshot or export.
 * Snapshot builds that state, and Pdf checks the PDF structure shared by the plain and print
 * exports.
 */
using System.Linq;
using System.Text;
using System.Text.Json;
using Xunit;

namespace DienChanV1.Tests
{
    public class ReportTests
    {
        private static string PartialView(Site site, string image = "")
        {
            // The parameters travel as one JSON string in the parameterVals field. imageLayout
            // carries a base64 PNG or stays empty.
            string parameters = JsonSerializer.Serialize(new { name = "Nhom mat", lstPoint = "26, 61", imageLayout = image });
            return site.Text("Home/ReportPartialView", "ReportFileName", "GroupPoint.mrt", "parameterVals", parameters);
        }

        private static Site Snapshot()
        {
            var site = Site.LoggedIn();
            PartialView(site);
            // Confirms the state took effect before any export is asked for.
            Assert.Contains("Nhom mat", site.Text("Home/GetReportSnapshot"));
            return site;
        }

        [Fact]
        public void ReportPartialViewFramesTheSnapshotAndLinksTheExports()
        {
            var page = PartialView(Site.LoggedIn());
            Assert.Contains("<iframe src=\"/Home/GetReportSnapshot\"", page);
            Assert.Contains("/Home/ExportFilePdf", page);
            Assert.Contains("/Home/ExportFilePrint", page);
            Assert.Contains("/Home/ExportFileExcel", page);
        }

        [Fact]
        public void GetReportSnapshotHoldsNameAndPointsAndPicture()
        {
            var site = Site.LoggedIn();
            string image = System.Convert.ToBase64String(HuyetTests.Layout(site, ""));
            PartialView(site, image);
            var page = site.Text("Home/GetReportSnapshot");
            Assert.Contains("Nhom mat", page);
            Assert.Contains("26, 61", page);
            // The picture is embedded as a PNG data URI built from the same base64 text that was
            // sent.
            Assert.Contains("data:image/png;base64," + image, page);
        }

        private static string Pdf(string export)
        {
            var response = Snapshot().Send(export);
            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            var bytes = response.Content.ReadAsByteArrayAsync().Result;
            // Latin1 maps each byte to one char, so the binary PDF can be searched as text without
            // decoding errors.
            string pdf = Encoding.Latin1.GetString(bytes);
            Assert.StartsWith("%PDF", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
            Assert.Contains("(Huyet: 26, 61)", pdf);
            return pdf;
        }

        [Fact]
        public void ExportFilePdfAnswersOnlyThePdf()
        {
            Assert.DoesNotContain("/OpenAction", Pdf("Home/ExportFilePdf"));
        }

        [Fact]
        public void ExportFilePrintAnswersPdfThatOpensThePrintDialog()
        {
            // The print export differs from the plain one by an /OpenAction entry, which the plain
            // PDF must lack.
            Assert.Contains("/OpenAction", Pdf("Home/ExportFilePrint"));
        }

        [Fact]
        public void ExportFileExcelAnswersTheReportLines()
        {
            var lines = Snapshot().Send("Home/ExportFileExcel").Content.ReadAsStringAsync().Result.Split('\n');
            // Empty lines, such as one left by a trailing newline, are dropped before comparing.
            Assert.Equal(new[] { "Bo huyet: Nhom mat", "Huyet: 26, 61" }, lines.Where(l => l.Length > 0));
        }
    }
}
