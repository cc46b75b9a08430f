/*
 * The system parameters row: image size, dot size and an HTML color string.
 */
namespace Entity
{
    public class MainSystemParaEntity
    {
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        public int PointSize { get; set; }
        public string PointColor { get; set; }
    }
}
