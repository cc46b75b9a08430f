/*
 * A Point row; MirronID is the twin's PointID, or 0 when there is none.
 */
namespace Entity
{
    public class PointEntity
    {
        public int PointID { get; set; }
        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int PositionID { get; set; }
        public int MirronID { get; set; }
    }
}
