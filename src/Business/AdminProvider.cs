/*
 * Runs the admin screen's reads and writes on the SQLite tables through DataHelper. It covers body
 * positions with their sub-positions, points, point groups with their video links, and the system
 * parameters row. Each DataHelper call opens its own connection, so a method that issues several
 * statements runs them one after another with no shared transaction. Point methods hand
 * mirror-twin work to MirronProvider, which calls back into InsertPoint and UpdatePoint here. Most
 * methods report success as whether at least one row changed.
 */
using Business.MirronBLL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Business
{
    public static class AdminProvider
    {
        #region Body

        public static bool AddBodyItem(BodyEntity obj)
        {
            // The insert and last_insert_rowid() run as one command on one connection, so the
            // scalar is the new Body row's PositionID, which keys the sub-rows below. A null
            // SubBodyItems list inserts the body alone.
            int positionID = Convert.ToInt32(DataHelper.Scalar("INSERT INTO Body (Name) VALUES (@p0); SELECT last_insert_rowid();", obj.Name));
            foreach (var sub in obj.SubBodyItems ?? new List<SubBodyEntity>())
            {
                DataHelper.Execute("INSERT INTO SubBody (PositionID, Name) VALUES (@p0, @p1)", positionID, sub.Name);
            }
            // True once the inserts return; a failing statement throws rather than giving false.
            return true;
        }

        public static bool UpdateBodyItem(BodyEntity obj)
        {
            // False when no Body row has that PositionID; sub-items are not touched.
            return DataHelper.Execute("UPDATE Body SET Name = @p1 WHERE PositionID = @p0", obj.PositionID, obj.Name) > 0;
        }

        public static bool RemoveBodyItem(int positionID)
        {
            // Sub-rows are deleted first so none is left keyed to a missing body. The result
            // reflects only the Body delete, so an unknown id gives false.
            DataHelper.Execute("DELETE FROM SubBody WHERE PositionID = @p0", positionID);
            return DataHelper.Execute("DELETE FROM Body WHERE PositionID = @p0", positionID) > 0;
        }

        public static List<BodyEntity> GetAllBodyItem()
        {
            // Loads every sub-row once and attaches them in memory by PositionID, giving two
            // queries instead of one per body. A body without subs gets an empty list, not null.
            var subs = GetAllSubBodyItem();
            return DataHelper.Query("SELECT * FROM Body ORDER BY PositionID", r => new BodyEntity
            {
                PositionID = Convert.ToInt32(r["PositionID"]),
                Name = r["Name"].ToString()
            }).Select(b => { b.SubBodyItems = subs.Where(s => s.PositionID == b.PositionID).ToList(); return b; }).ToList();
        }

        public static bool UpdateSubBodyItem(SubBodyEntity obj)
        {
            // False for an unknown SubPositionID; the parent PositionID cannot be changed here.
            return DataHelper.Execute("UPDATE SubBody SET Name = @p1 WHERE SubPositionID = @p0", obj.SubPositionID, obj.Name) > 0;
        }

        public static List<SubBodyEntity> GetAllSubBodyItem()
        {
            return DataHelper.Query("SELECT * FROM SubBody ORDER BY SubPositionID", r => new SubBodyEntity
            {
                SubPositionID = Convert.ToInt32(r["SubPositionID"]),
                PositionID = Convert.ToInt32(r["PositionID"]),
                Name = r["Name"].ToString()
            });
        }

        #endregion

        #region Point

        /// <summary>
        /// Returns the new PointID from last_insert_rowid() on the same connection. MirronID is
        /// stored as given, so callers set it before inserting.
        /// </summary>
        internal static int InsertPoint(PointEntity obj)
        {
            return Convert.ToInt32(DataHelper.Scalar("INSERT INTO Point (Name, X, Y, PositionID, MirronID) VALUES (@p0, @p1, @p2, @p3, @p4); SELECT last_insert_rowid();",
                obj.Name, obj.X, obj.Y, obj.PositionID, obj.MirronID));
        }

        /// <summary>
        /// Returns the affected row count. MirronID is not written, so the twin link survives a
        /// move or rename.
        /// </summary>
        internal static int UpdatePoint(PointEntity obj)
        {
            return DataHelper.Execute("UPDATE Point SET Name = @p1, X = @p2, Y = @p3, PositionID = @p4 WHERE PointID = @p0",
                obj.PointID, obj.Name, obj.X, obj.Y, obj.PositionID);
        }

        private static PointEntity GetPoint(int pointID)
        {
            // Null when no row matches; reuses HuyetProvider's row mapper.
            return DataHelper.Query("SELECT * FROM Point WHERE PointID = @p0", HuyetProvider.ReadPoint, pointID).FirstOrDefault();
        }

        public static PointEntity AddNewDataPoint(PointEntity obj, bool isSaveMirron)
        {
            // The new point starts with no twin (0). AddMirron then inserts the twin and writes
            // its id into both obj and the saved row.
            obj.MirronID = 0;
            obj.PointID = InsertPoint(obj);
            if (isSaveMirron)
            {
                MirronProvider.AddMirron(obj);
            }
            return obj;
        }

        public static bool UpdateDataPoint(PointEntity obj, bool isSaveMirron)
        {
            // The stored row is read first to confirm the point exists and to recover its
            // MirronID, which the posted object may not carry. Example: a point saved with twin 42
            // and posted with MirronID 0 is set back to 42 before UpdateMirron recomputes the twin
            // from the new X and Y.
            var saved = GetPoint(obj.PointID);
            if (saved == null)
            {
                return false;
            }
            UpdatePoint(obj);
            obj.MirronID = saved.MirronID;
            if (isSaveMirron)
            {
                MirronProvider.UpdateMirron(obj);
            }
            return true;
        }

        public static bool RemovePoint(PointEntity obj, bool isMirron)
        {
            var saved = GetPoint(obj.PointID);
            if (saved == null)
            {
                return false;
            }
            // Works from the stored row, not obj, so the twin id comes from the database.
            DataHelper.Execute("DELETE FROM Point WHERE PointID = @p0", saved.PointID);
            if (isMirron)
            {
                // Deletes the row whose id is saved.MirronID; when that is 0, no row matches.
                MirronProvider.RemoveMirron(saved);
            }
            else
            {
                // Without the flag the twin stays, but any point whose MirronID named the deleted
                // point is reset to 0, so no row keeps a link to a missing id.
                DataHelper.Execute("UPDATE Point SET MirronID = 0 WHERE MirronID = @p0", saved.PointID);
            }
            return true;
        }

        #endregion

        #region GroupInfo

        public static bool AddGroupInfo(GroupHuyetEntity obj)
        {
            // A null Points value is stored as an empty string.
            return DataHelper.Execute("INSERT INTO GroupHuyet (Name, Description, Points, IsPass) VALUES (@p0, @p1, @p2, @p3)",
                obj.Name, obj.Description, obj.Points ?? string.Empty, obj.IsPass) > 0;
        }

        public static bool UpdateGroupInfo(GroupHuyetEntity obj)
        {
            // Points are left alone here; UpdatepointsInGroupInfo changes only them.
            return DataHelper.Execute("UPDATE GroupHuyet SET Name = @p1, Description = @p2, IsPass = @p3 WHERE GroupID = @p0",
                obj.GroupID, obj.Name, obj.Description, obj.IsPass) > 0;
        }

        public static bool UpdatepointsInGroupInfo(GroupHuyetEntity obj)
        {
            return DataHelper.Execute("UPDATE GroupHuyet SET Points = @p1 WHERE GroupID = @p0", obj.GroupID, obj.Points ?? string.Empty) > 0;
        }

        public static bool RemoveGroupInfo(GroupHuyetEntity obj)
        {
            // Links go first, then the group; the result reflects only the group delete.
            DataHelper.Execute("DELETE FROM GroupHuyetLink WHERE GroupID = @p0", obj.GroupID);
            return DataHelper.Execute("DELETE FROM GroupHuyet WHERE GroupID = @p0", obj.GroupID) > 0;
        }

        #endregion

        #region Youtube Link

        public static List<GroupHuyetLinkEntity> GetAllLinkYouTube(int groupID)
        {
            // Gives an empty list for an unknown group.
            return DataHelper.Query("SELECT * FROM GroupHuyetLink WHERE GroupID = @p0 ORDER BY LinkID", r => new GroupHuyetLinkEntity
            {
                LinkID = Convert.ToInt32(r["LinkID"]),
                GroupID = Convert.ToInt32(r["GroupID"]),
                Link = r["Link"].ToString()
            }, groupID);
        }

        public static bool AddLinkYoutube(GroupHuyetLinkEntity obj)
        {
            // INSERT ... SELECT ... WHERE EXISTS adds the link only when the group exists. An
            // unknown GroupID inserts nothing and returns false, so no orphan link is written.
            return DataHelper.Execute("INSERT INTO GroupHuyetLink (GroupID, Link) SELECT @p0, @p1 WHERE EXISTS (SELECT 1 FROM GroupHuyet WHERE GroupID = @p0)",
                obj.GroupID, obj.Link) > 0;
        }

        public static bool RemoveLink(int linkID)
        {
            return DataHelper.Execute("DELETE FROM GroupHuyetLink WHERE LinkID = @p0", linkID) > 0;
        }

        #endregion

        #region System Parameters

        public static MainSystemParaEntity GetSysParaValue()
        {
            // First() throws when MainSystemPara has no row; every reader of the image size and
            // point style goes through here.
            return DataHelper.Query("SELECT * FROM MainSystemPara", r => new MainSystemParaEntity
            {
                ImageWidth = Convert.ToInt32(r["ImageWidth"]),
                ImageHeight = Convert.ToInt32(r["ImageHeight"]),
                PointSize = Convert.ToInt32(r["PointSize"]),
                PointColor = r["PointColor"].ToString()
            }).First();
        }

        public static bool SaveSysPara(MainSystemParaEntity obj)
        {
            // There is no WHERE clause, so every MainSystemPara row is updated; false when the
            // table is empty.
            return DataHelper.Execute("UPDATE MainSystemPara SET ImageWidth = @p0, ImageHeight = @p1, PointSize = @p2, PointColor = @p3",
                obj.ImageWidth, obj.ImageHeight, obj.PointSize, obj.PointColor) > 0;
        }

        #endregion
    }
}
