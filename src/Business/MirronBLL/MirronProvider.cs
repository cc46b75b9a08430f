/*
 * Builds and keeps a point's mirror twin, reading the image width on every call; AdminProvider
 * calls it after saving a point. Example: with width 800, a point at (100, 200) gets a twin at
 * (700, 200).
 */
using Entity;

namespace Business.MirronBLL
{
    /// <summary>A point's mirror twin: same Name and PositionID at (ImageWidth - X, Y); the two point at each other through MirronID.</summary>
    public static class MirronProvider
    {
        public static PointEntity GetMirron(PointEntity point)
        {
            return new PointEntity
            {
                PointID = point.MirronID,
                Name = point.Name,
                X = AdminProvider.GetSysParaValue().ImageWidth - point.X,
                Y = point.Y,
                PositionID = point.PositionID,
                MirronID = point.PointID
            };
        }

        public static void AddMirron(PointEntity point)
        {
            point.MirronID = AdminProvider.InsertPoint(GetMirron(point));
            // The inserted twin already links back to this point; this write makes the saved
            // original link to the twin.
            DataHelper.Execute("UPDATE Point SET MirronID = @p1 WHERE PointID = @p0", point.PointID, point.MirronID);
        }

        public static void UpdateMirron(PointEntity point)
        {
            // A point without a twin (0) is not given one by an update.
            if (point.MirronID > 0)
            {
                AdminProvider.UpdatePoint(GetMirron(point));
            }
        }

        public static void RemoveMirron(PointEntity point)
        {
            DataHelper.Execute("DELETE FROM Point WHERE PointID = @p0", point.MirronID);
        }
    }
}
