/*
 * Reads points and point groups for the main screen. It also draws a group's points onto a PNG
 * sized by the system parameters, and fills a Stimulsoft report with a name, a point list and that
 * picture. GetBitmapLayout returns bare base64. GetGroupPointReport strips everything up to the
 * first comma, so it accepts either that string or a data URL.
 */
using Entity;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;

namespace Business
{
    public static class HuyetProvider
    {
        #region Huyet

        internal static PointEntity ReadPoint(IDataRecord r)
        {
            return new PointEntity
            {
                PointID = Convert.ToInt32(r["PointID"]),
                Name = r["Name"].ToString(),
                X = Convert.ToInt32(r["X"]),
                Y = Convert.ToInt32(r["Y"]),
                PositionID = Convert.ToInt32(r["PositionID"]),
                MirronID = Convert.ToInt32(r["MirronID"])
            };
        }

        public static List<PointEntity> GetHuyets()
        {
            return DataHelper.Query("SELECT * FROM Point ORDER BY PointID", ReadPoint);
        }

        public static List<GroupHuyetEntity> GetGroupHuyet(bool isPass)
        {
            // isPass is bound as a parameter, so each call returns only the groups with that flag.
            return DataHelper.Query("SELECT * FROM GroupHuyet WHERE IsPass = @p0 ORDER BY GroupID", r => new GroupHuyetEntity
            {
                GroupID = Convert.ToInt32(r["GroupID"]),
                Name = r["Name"].ToString(),
                Description = r["Description"].ToString(),
                Points = r["Points"].ToString(),
                IsPass = Convert.ToBoolean(r["IsPass"])
            }, isPass);
        }

        #endregion

        #region Layout

        public static string GetBitmapLayout(GroupHuyetEntity obj)
        {
            var para = AdminProvider.GetSysParaValue();
            // Points holds point ids separated by commas, compared as trimmed strings. For
            // example, " 12" matches PointID 12, and a null or empty value draws no points.
            var ids = (obj.Points ?? string.Empty).Split(',').Select(s => s.Trim()).ToList();
            int size = para.PointSize;
            using (var bitmap = new Bitmap(para.ImageWidth, para.ImageHeight))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(ColorTranslator.FromHtml(para.PointColor)))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                // Loads all points and filters them in memory.
                foreach (var point in GetHuyets().Where(p => ids.Contains(p.PointID.ToString())))
                {
                    // Example: with PointSize 10, a point at (100, 200) fills a circle whose box
                    // starts at (95, 195) and is 10 pixels wide. Its name starts at (105, 195),
                    // right of the dot.
                    graphics.FillEllipse(brush, point.X - size / 2, point.Y - size / 2, size, size);
                    graphics.DrawString(point.Name, font, brush, point.X + size / 2, point.Y - size / 2);
                }
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        #endregion

        #region Report

        public static StiReport GetGroupPointReport(string file, string imageLayout, string name, string lstPoint)
        {
            var report = new StiReport();
            // The template path is resolved under ~/Reports through HttpContext.Current, so this
            // needs a live request.
            report.Load(HttpContext.Current.Server.MapPath("~/Reports/" + file));
            report.Dictionary.Variables.Add(new StiVariable("name", name));
            report.Dictionary.Variables.Add(new StiVariable("lstPoint", lstPoint));
            if (!string.IsNullOrEmpty(imageLayout))
            {
                // Decodes only the text after the first comma. With no comma, IndexOf gives -1 and
                // the whole string is decoded.
                report.Image.ImageBytes = Convert.FromBase64String(imageLayout.Substring(imageLayout.IndexOf(',') + 1));
            }
            // Variables and the picture are set before Render, which reads them.
            report.Render();
            return report;
        }

        #endregion
    }
}
