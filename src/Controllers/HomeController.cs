/*
 * Serves the main page, the login flow, JSON endpoints for Huyet data, and Stimulsoft reports that
 * can be viewed and exported. A non-empty Session["Username"] marks a signed-in user. GetLogin
 * sets it, and each data endpoint checks it before answering. Reports pass through TempData in
 * order: ReportPartialView stores the file name and parameters, then GetReportSnapshot builds the
 * StiReport and stores it under two keys. The PDF, print and Excel exports read those keys with
 * Peek. Errors are logged through ErrorHandle and answered with success = false or an empty
 * result.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Xml.Xsl;
using Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Mvc;
using Stimulsoft.Report.Dictionary;
using System.Web.Script.Serialization;
using System.Data.SqlClient;

namespace DienChanV1.Controllers
{
    public class HomeController : Controller
    {
        public HomeController()
        {

        }
        public ActionResult Index()
        {
            // Renders the login view directly instead of redirecting, so the address stays on
            // Index while Login clears the session.
            if (Session["Username"] == null || string.IsNullOrEmpty(Session["Username"].ToString()))
            {
                return Login();
            }           

            return View();
        }
        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }
        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }

        public ActionResult Login()
        {
            Session["Username"] = null;
            Session["LayoutPath"] = null;
            Session["isAdmin"] = "0";
            Session.Clear();
            return View("Login");
        }

        public ActionResult LogOut()
        {
            // Unlike Index, this redirects, so the browser address changes to Home/Login.
            Session.Clear();
            return RedirectToAction("Login", "Home");
        }

        public PartialViewResult PartialViewHeaderHtml()
        {
            return PartialView();
        }

        /// <summary>
        /// Returns redirect = true when no user is signed in, so the client can send the user to
        /// login. Otherwise it reports the stored isAdmin value: the status from a username login,
        /// or "0" from a license-key login.
        /// </summary>
        public JsonResult GetUserState()
        {
            JsonResult result = new JsonResult();
            try
            {

                if (Session["Username"] == null || string.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { success = false, redirect = true }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    result = Json(new { success = true, isAdmin =  Session["isAdmin"].ToString()}, JsonRequestBehavior.AllowGet);
                }

            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// followUserName picks the check: username with password, whose out status becomes
        /// isAdmin, or the license key alone. On success it fills the session keys that the layout
        /// and other endpoints read. On the license path, Username holds the license key.
        /// </summary>
        public JsonResult GetLogin(UserLoginEntity obj)
        {
            JsonResult result = new JsonResult();
            try
            {
                // Starts as "0" and only the username Login call can change it, so the license-key
                // path always stores "0" as isAdmin.
                string status = "0";
                if (obj.followUserName)
                {
                    if (Business.UserProvider.Login(obj.UserName, obj.Password, out status))
                    {
                        Session["Username"] = obj.UserName;
                        Session["LayoutPath"] = "~/Views/Shared/_Layout.cshtml";
                        Session["isAdmin"] = status;
                        // Only the username path stores LangID. NavController.GetLangMain reads it
                        // and answers success = false when it is absent.
                        Session["LangID"] = obj.LangID;
                        result = Json(new { success = true}, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                    }  
                }
                else
                {
                    if (Business.UserProvider.Login(obj.LicenseKey))
                    {
                        Session["Username"] = obj.LicenseKey;
                        Session["LayoutPath"] = "~/Views/Shared/_Layout.cshtml";
                        Session["isAdmin"] = status;
                        result = Json(new { success = true }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                    }
                }              
            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }
        public JsonResult GetHuyet()
        {
            JsonResult result = new JsonResult();
            try
            {
                // Same sign-in check as GetUserState, so the client handles redirect = true the
                // same way here.
                if (Session["Username"] == null || string.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { success = false, redirect = true }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    var listHuyet = Business.HuyetProvider.GetHuyets();
                    result = Json(new { success = true, data = listHuyet }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// isPass is passed unchanged to GetGroupHuyet and is false when the request omits it.
        /// </summary>
        public JsonResult GetBoHuyet(bool isPass = false)
        {
            JsonResult result = new JsonResult();
            try
            {
                if (Session["Username"] == null || string.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { success = false, redirect = true }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    var listGroupHuyet = Business.HuyetProvider.GetGroupHuyet(isPass);
                    result = Json(new { success = true, data = listGroupHuyet }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// parameterVals is a JSON object of string pairs such as {"name":"A","lstPoint":"1,2"}.
        /// The keys name, lstPoint and imageLayout are copied into TempData, with missing ones
        /// stored as empty strings, for the GetReportSnapshot request that follows. If parsing
        /// throws, nothing is stored, but the partial view is still returned.
        /// </summary>
        public PartialViewResult ReportPartialView(string ReportFileName, string parameterVals)
        {
            try
            {
                // PassValueParameter
                Dictionary<string, string> keyPairValue = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(parameterVals);
                // Stored even when absent from parameterVals, because GetReportSnapshot needs it
                // to choose the report file.
                TempData["sReportFileName"] = ReportFileName;
                TempData["name"] = keyPairValue.ContainsKey("name") ? keyPairValue["name"] : string.Empty;
                TempData["lstPoint"] = keyPairValue.ContainsKey("lstPoint") ? keyPairValue["lstPoint"] : string.Empty;
                TempData["imageLayout"] = keyPairValue.ContainsKey("imageLayout") ? keyPairValue["imageLayout"] : string.Empty;
            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex);
            }
            return PartialView();
        }

        /// <summary>
        /// Passes the Stimulsoft viewer's own interaction requests to the library.
        /// </summary>
        public ActionResult ViewerEvent()
        {
            return StiMvcViewer.ViewerEventResult();
        }

        /// <summary>
        /// Reading TempData through the indexer marks each entry for removal, so the values from
        /// ReportPartialView are used up here. An absent imageLayout is passed as null, and other
        /// absent values become empty strings. The same report is stored twice: dataExportFile
        /// feeds the PDF download, and dataExportFileTres feeds printing and Excel.
        /// </summary>
        public ActionResult GetReportSnapshot()
        {
            try
            {
                string sReportFileName = TempData.ContainsKey("sReportFileName") ? TempData["sReportFileName"].ToString() : string.Empty;
                string imageLayout = TempData.ContainsKey("imageLayout") ? TempData["imageLayout"].ToString() : null;
                string name = TempData.ContainsKey("name") ? TempData["name"].ToString() : string.Empty;
                string lstPoint = TempData.ContainsKey("lstPoint") ? TempData["lstPoint"].ToString() : string.Empty;
                StiReport report = Business.HuyetProvider.GetGroupPointReport(sReportFileName, imageLayout, name, lstPoint);
                TempData["dataExportFile"] = report;
                TempData["dataExportFileTres"] = report;
                return StiMvcViewer.GetReportSnapshotResult(report);

            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex);
            }
            // Reached only when building or returning the snapshot throws.
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Serializes by hand instead of using Json() so that MaxJsonLength can be raised to
        /// Int32.MaxValue. A large layout string would otherwise fail against the serializer's
        /// default limit of 2,097,152 characters.
        /// </summary>
        public ContentResult RenderBitmapLayout (GroupHuyetEntity obj)
        {
            ContentResult result = new ContentResult();
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            try
            {
                string data = Business.HuyetProvider.GetBitmapLayout(obj);
                var ob = new { success = true, data = data };
                jsSerializer.MaxJsonLength = Int32.MaxValue;
                result = new ContentResult
                {
                    Content = jsSerializer.Serialize(ob),
                    ContentType = "application/json"
                };

            }
            catch (Exception ex)
            {
                var ob = new { success = false, data = "Error" };
                jsSerializer.MaxJsonLength = Int32.MaxValue;
                result = new ContentResult
                {
                    Content = jsSerializer.Serialize(ob),
                    ContentType = "application/json"
                };
                // Only the exception message is logged here, and the client gets success = false
                // with data "Error".
                ErrorHandle.WriteError(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Peek reads the report without marking it for removal, so repeated downloads work. The
        /// report must first have been stored by GetReportSnapshot in the same session.
        /// </summary>
        public ActionResult ExportFilePdf()
        {
            try
            {
                StiReport report = (StiReport)TempData.Peek("dataExportFile");
                var compressedms = new MemoryStream();
                Stimulsoft.Report.Export.StiPdfExportService service = new Stimulsoft.Report.Export.StiPdfExportService();
                service.ExportPdf(report, compressedms);
                // Replaces the whole response with the PDF bytes, sent as an attachment named
                // Report.PDF. The action then returns EmptyResult because the body is already
                // written.
                Response.ClearContent();
                Response.ClearHeaders();
                Response.ContentType = "application/pdf";
                Response.ContentEncoding = Encoding.UTF8;
                Response.AddHeader("content-disposition", "attachment; filename=Report.PDF");
                Response.BinaryWrite(compressedms.ToArray());
                Response.End();
                TempData["dataExportFile"] = report;
            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex);
            }
            return new EmptyResult();
        }

        /// <summary>
        /// AutoPrintMode Dialog makes the PDF ask its viewer to open the print dialog. No
        /// content-disposition header is set, and Content-Length is given explicitly from the
        /// stream.
        /// </summary>
        public ActionResult ExportFilePrint()
        {
            try
            {
                StiReport report = (StiReport)TempData.Peek("dataExportFileTres");
                var compressedms = new MemoryStream();
                var settings = new Stimulsoft.Report.Export.StiPdfExportSettings();
                settings.AutoPrintMode = Stimulsoft.Report.Export.StiPdfAutoPrintMode.Dialog;
                Stimulsoft.Report.Export.StiPdfExportService service = new Stimulsoft.Report.Export.StiPdfExportService();
                service.ExportPdf(report, compressedms,settings);

                Response.Buffer = true;
                Response.ClearContent();
                Response.ClearHeaders();
                Response.ContentType = "application/pdf";
                Response.ContentEncoding = Encoding.UTF8;
                Response.AddHeader("Content-Length", compressedms.Length.ToString());
                Response.BinaryWrite(compressedms.ToArray());
                Response.End();
                TempData["dataExportFileTres"] = report;
            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex);
            }
            return new EmptyResult();
        }

        /// <summary>
        /// Uses the same dataExportFileTres report as printing. It sends Report.xls with caching
        /// disabled, so each request gets freshly exported bytes.
        /// </summary>
        public ActionResult ExportFileExcel()
        {
            try
            {
                StiReport report = (StiReport)TempData.Peek("dataExportFileTres");
                var compressedms = new MemoryStream();
                Stimulsoft.Report.Export.StiExcelExportService service = new Stimulsoft.Report.Export.StiExcelExportService();
                service.ExportExcel(report, compressedms);

                Response.Clear();
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;filename=Report.xls");
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.BinaryWrite(compressedms.ToArray());
                Response.End();
                TempData["dataExportFileTres"] = report;
            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex);
            }
            return new EmptyResult();
        }
    }
}
