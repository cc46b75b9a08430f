/*
 * Handles language choice. SwitchLang keeps the selected culture in session and copies it into any
 * audit log entry already there. The two JSON endpoints return language data for the sign-in page
 * and for the main pages.
 */
using Business;
using Common;
using Entity;
using System;
using System.Globalization;
using System.Web;
using System.Web.Mvc;
namespace DienChanV1.Controllers
{
    public class NavController : Controller
    {
        public NavController()
        {

        }

        public ActionResult SwitchLang(string lang, string returnUrl)
        {
            // Built before the try block, so an unknown culture name throws
            // CultureNotFoundException out of the action rather than being logged.
            Session["Culture"] = new CultureInfo(lang);
            try
            {
                if (Session["AuditLogParameterEntity"] != null)
                {
                    var auditLog = (AuditLogParameterEntity)Session["AuditLogParameterEntity"];
                    // CultureInfo.ToString gives the culture name, such as "vi-VN", which is what
                    // LanguageUse records.
                    auditLog.LanguageUse = Session["Culture"].ToString();
                    Session["AuditLogParameterEntity"] = auditLog;
                }

            }
            catch (Exception ex)
            {
                ErrorHandle.WriteError(ex.Message);
            }
            // Only a local returnUrl is followed. A null or external value goes to Home/Index.
            return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : Url.Action("Index", "Home"));
        }

        public PartialViewResult MultiLanguage()
        {
            return PartialView();
        }

        /// <summary>
        /// Takes langID from the request because no session language exists before sign-in.
        /// </summary>
        public JsonResult GetLangSignIn(string langID)
        {
            JsonResult result = new JsonResult();
            try
            {
                result = Json(new { success = true, data = Business.LangProvider.GetLangLogin(langID) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }

        public JsonResult GetLangMain()
        {
            JsonResult result = new JsonResult();
            try
            {
                // Uses the LangID saved by GetLogin. Without it, ToString throws and the caught
                // error returns success = false.
                result = Json(new { success = true, data = Business.LangProvider.GetLangMain(Session["LangID"].ToString()) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { success = false }, JsonRequestBehavior.AllowGet);
                ErrorHandle.WriteError(ex);
            }
            return result;
        }
    }
}
