/*
 * A GroupHuyetLink row: one link belonging to group GroupID.
 */
namespace Entity
{
    public class GroupHuyetLinkEntity
    {
        public int LinkID { get; set; }
        public int GroupID { get; set; }
        public string Link { get; set; }
    }
}
