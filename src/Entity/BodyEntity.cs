/*
 * A Body row; AdminProvider fills SubBodyItems with the rows sharing its PositionID.
 */
using System.Collections.Generic;

namespace Entity
{
    public class BodyEntity
    {
        public int PositionID { get; set; }
        public string Name { get; set; }
        public List<SubBodyEntity> SubBodyItems { get; set; }
    }
}
