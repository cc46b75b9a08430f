/*
 * A GroupHuyet row; Points holds comma-separated point ids, and IsPass splits the groups into two
 * lists.
 */
namespace Entity
{
    public class GroupHuyetEntity
    {
        public int GroupID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Points { get; set; }
        public bool IsPass { get; set; }
    }
}
