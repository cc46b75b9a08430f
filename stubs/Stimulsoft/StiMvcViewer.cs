// Stand-in for Stimulsoft's MVC viewer (commercial renderer, not served): the snapshot is an HTML page of
// the rendered text and the picture; a plain stand-in has no viewer events.
using System;
using System.Web;
using System.Web.Mvc;

namespace Stimulsoft.Report.Mvc
{
    public static class StiMvcViewer
    {
        public static ActionResult GetReportSnapshotResult(StiReport report)
        {
            string image = report.Image.ImageBytes == null ? string.Empty
                : "<img src=\"data:image/png;base64," + Convert.ToBase64String(report.Image.ImageBytes) + "\" />";
            return new ContentResult
            {
                Content = "<html><body><pre>" + HttpUtility.HtmlEncode(report.RenderedText) + "</pre>" + image + "</body></html>",
                ContentType = "text/html"
            };
        }

        public static ActionResult ViewerEventResult()
        {
            return new EmptyResult();
        }
    }
}
