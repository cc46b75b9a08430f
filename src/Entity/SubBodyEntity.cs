/*
 * A SubBody row, tied to its Body by PositionID.
 */
namespace Entity
{
    public class SubBodyEntity
    {
        public int SubPositionID { get; set; }
        public int PositionID { get; set; }
        public string Name { get; set; }
    }
}
