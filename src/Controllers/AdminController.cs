/*
 * Exposes JSON endpoints for an admin page that manage body and sub-body items, points, user
 * accounts, point groups, system parameters and video links for groups. Every action but admin
 * first refuses the call with loginRequest = true when the session holds no Username. After that
 * check, most actions hand their bound argument to AdminProvider or UserProvider and wrap the
 * result in an anonymous object whose status field the client reads. An exception thrown inside an
 * action's body becomes status = false and is passed to Common.ErrorHandle.WriteError. Each POST
 * action also requires an anti-forgery token, while the read actions carry no verb attribute.
 */
using Business;
using Business.MirronBLL;
using Common;
using DienChanV1.Authenticate;
using Entity;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System;
using System.Web;
using System.Web.Mvc;

namespace DienChanV1.Controllers
{
    /// <summary>
    /// The controller holds no fields; the only state its actions read is Session["Username"],
    /// which must already be non-empty before any data action returns anything but loginRequest.
    /// </summary>
    public class AdminController : Controller
    {
        #region Admin

        /// <summary>
        /// Renders the view matching this action's name with no model; unlike the JSON actions
        /// below, it does no session check of its own.
        /// </summary>
        public ActionResult admin()
        {
            return View();
        }

        #endregion

        #region Huyet

        /// <summary>
        /// Reports only whether the caller has a logged-in session and touches no provider, so
        /// status false without loginRequest can come only from an exception while reading the
        /// session.
        /// </summary>
        public JsonResult AllowAddGroupPointInfo()
        {
            var obj = new JsonResult();

            try
            {
                #region Request Handle

                // Null and empty both count as logged out; ToString is reached only after the null
                // test, so a missing key cannot throw here. Returning early with loginRequest =
                // true lets the client tell a lost session apart from an ordinary failure, which
                // carries status = false alone.
                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    // AllowGet is needed because this action has no verb attribute and can be
                    // fetched by GET; with the default setting MVC refuses to write JSON in reply
                    // to a GET request.
                    obj = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return obj;
                }

                #endregion

                obj = Json(new { status = true }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Any exception in the try yields status = false without loginRequest, after the
                // exception is handed to Common.ErrorHandle.WriteError; every action below ends
                // with the same catch.
                obj = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return obj;
        }

        /// <summary>
        /// MVC binds BodyEntity from the posted fields by property name, and it rejects the POST
        /// before this body runs unless a matching anti-forgery token is sent. The status the
        /// client gets is whatever AdminProvider.AddBodyItem returns.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult AddBodyItem(BodyEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.AddBodyItem(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Same flow as AddBodyItem, but the bound BodyEntity goes to AdminProvider.UpdateBodyItem,
        /// whose return value becomes status unchanged.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdateBodyItem(BodyEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.UpdateBodyItem(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Sub-body counterpart of UpdateBodyItem: it takes a SubBodyEntity and returns
        /// AdminProvider.UpdateSubBodyItem's result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdateSubBodyItem(SubBodyEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.UpdateSubBodyItem(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// The posted field must be named positionID for binding to fill it. Since the parameter is
        /// a non-nullable int with no default, a request without it makes MVC throw before the body
        /// runs, so the catch below does not turn that case into status false.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult RemoveBodyItem(int positionID)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.RemoveBodyItem(positionID) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }
        

        /// <summary>
        /// A null result from AdminProvider.GetAllBodyItem maps to status false with no data. Any
        /// non-null value is sent under data with status true.
        /// </summary>
        public JsonResult GetAllBodyItems()
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                var data = AdminProvider.GetAllBodyItem();

                if (data != null)
                {
                    result = Json(new { status = true, data = data }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    result = Json(new { status = false }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Mirrors GetAllBodyItems for sub-body items through AdminProvider.GetAllSubBodyItem, with
        /// the same rule that null becomes status false.
        /// </summary>
        public JsonResult GetAllSubBodyItems()
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                var data = AdminProvider.GetAllSubBodyItem();

                if (data != null)
                {
                    result = Json(new { status = true, data = data }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    result = Json(new { status = false }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// isSaveMirron is passed unchanged to AdminProvider.UpdateDataPoint, along with the bound
        /// point. When the request has no field of that name, the default false is used.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdateDataPoint(PointEntity obj, bool isSaveMirron = false)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.UpdateDataPoint(obj, isSaveMirron) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Unlike the other write actions, status here is true whenever no exception occurs. The
        /// value returned by AdminProvider.AddNewDataPoint goes under data instead, so the client
        /// reads the outcome from data.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult AddNewDataPoint(PointEntity obj, bool isSaveMirron = false)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = true, data = AdminProvider.AddNewDataPoint(obj, isSaveMirron) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// The flag binds from a field named isMirron, not isSaveMirron as in the two actions
        /// above. A client that reuses their field name therefore always sends the default false
        /// here. The point and the flag both go to AdminProvider.RemovePoint.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult RemoveDataPoint(PointEntity obj, bool isMirron = false)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.RemovePoint(obj, isMirron) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        #endregion

        #region User

        /// <summary>
        /// Returns UserProvider.GetAllUser's result under data with status true even when that
        /// result is null, unlike GetAllBodyItems, which maps null to status false.
        /// </summary>
        public JsonResult GetAllUser()
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = true, data = UserProvider.GetAllUser() }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Binds a UsersEntity from the posted fields and returns UserProvider.UpdateUserInfo's
        /// result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdateUserInfo(UsersEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = UserProvider.UpdateUserInfo(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        /// <summary>
        /// The whole UsersEntity is posted rather than an id, and UserProvider.RemoveUser's result
        /// becomes status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult RemoveUser(UsersEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = UserProvider.RemoveUser(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        /// <summary>
        /// The action reads no field of obj itself; it passes the bound UsersEntity to
        /// UserProvider.ChangePass and returns that result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult ChangePassword(UsersEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = UserProvider.ChangePass(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        /// <summary>
        /// Passes the bound UsersEntity to UserProvider.AddUser and returns its result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult AddUserInfo(UsersEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = UserProvider.AddUser(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        #endregion

        #region GroupInfo

        /// <summary>
        /// Binds a GroupHuyetEntity and returns AdminProvider.UpdateGroupInfo's result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdateGroupInfo(GroupHuyetEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.UpdateGroupInfo(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        /// <summary>
        /// Same shape as UpdateGroupInfo, routed to AdminProvider.AddGroupInfo.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult AddGroupInfo(GroupHuyetEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.AddGroupInfo(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// The provider method called here is UpdatepointsInGroupInfo, which differs from this
        /// action's name by the case of one letter. C# names are case-sensitive, so the two must be
        /// renamed in step.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult UpdatePointsInGroupInfo(GroupHuyetEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.UpdatepointsInGroupInfo(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }

            return result;
        }

        /// <summary>
        /// Takes the whole GroupHuyetEntity rather than an id, unlike RemoveBodyItem and
        /// RemoveGroupLink, and returns AdminProvider.RemoveGroupInfo's result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult RemoveGroupInfo(GroupHuyetEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.RemoveGroupInfo(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        #endregion

        #region System Parameters
        /// <summary>
        /// Like GetAllUser, this sends status true whenever no exception occurs, with
        /// AdminProvider.GetSysParaValue's result under data, null included.
        /// </summary>
        public JsonResult GetSysPara()
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = true, data = AdminProvider.GetSysParaValue() }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Binds a MainSystemParaEntity and returns AdminProvider.SaveSysPara's result as status.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult SaveSysPara(MainSystemParaEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.SaveSysPara(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }
        #endregion
      
        #region Add Youtube Link
        /// <summary>
        /// groupID is a non-nullable int bound from the query string or form.
        /// AdminProvider.GetAllLinkYouTube returns the links for that group, and a null result
        /// becomes status false.
        /// </summary>
        public JsonResult GetAllLinks(int groupID)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                var data = AdminProvider.GetAllLinkYouTube(groupID);
                if (data != null)
                {
                    result = Json(new { status = true, data = data }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    result = Json(new { status = false }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes by id through AdminProvider.RemoveLink. The posted field must be named linkID,
        /// and a missing value fails binding before the body runs.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult RemoveGroupLink(int linkID)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                result = Json(new { status = AdminProvider.RemoveLink(linkID) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }

        /// <summary>
        /// Rewrites whatever video link was pasted into an embed address before passing the entity
        /// to AdminProvider.AddLinkYoutube, so the provider receives the rewritten Link, not the
        /// input.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonResult AddGroupLink(GroupHuyetLinkEntity obj)
        {
            var result = new JsonResult();

            try
            {
                #region Request Handle

                if (Session["Username"] == null || String.IsNullOrEmpty(Session["Username"].ToString()))
                {
                    result = Json(new { status = false, loginRequest = true }, JsonRequestBehavior.AllowGet);
                    return result;
                }

                #endregion

                // Everything after the first '?' is treated as the query, and a link with no '?'
                // gives a one-element array. A null Link throws here and ends as status false.
                var param = obj.Link.Split('?');
                // Watch-style links carry the id in the v query value. For example, a link ending
                // in watch?v=abc123&t=10 splits into the path part and v=abc123&t=10, and
                // ParseQueryString yields abc123. Only param[1] is parsed, so text after a second
                // '?' is ignored.
                string videoID = param.Length > 1 ? HttpUtility.ParseQueryString(param[1])["v"] : null;
                // Without a v value, the id is the last path segment instead. A link ending in
                // /abc123, or /abc123?t=5 whose query has no v, yields abc123. If the path has no
                // '/', LastIndexOf returns -1, the offset becomes 0 and the whole path part is
                // used as the id.
                obj.Link = "https://www.youtube.com/embed/" + (videoID ?? param[0].Substring(param[0].LastIndexOf('/') + 1));

                result = Json(new { status = AdminProvider.AddLinkYoutube(obj) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result = Json(new { status = false }, JsonRequestBehavior.AllowGet);

                Common.ErrorHandle.WriteError(ex);
            }
            return result;
        }
        #endregion
    }
}
