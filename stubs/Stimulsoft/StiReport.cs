// Stand-in for Stimulsoft's StiReport (commercial renderer, not served): a template of plain text whose
// {name}-style placeholders are filled with the report's variables, plus one picture.
using Stimulsoft.Report.Components;
using System.IO;
using System.Linq;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        public Dictionary.StiDictionary Dictionary { get; } = new Dictionary.StiDictionary();
        public StiImage Image { get; } = new StiImage();
        public string Template { get; private set; } = string.Empty;
        public string RenderedText { get; private set; } = string.Empty;

        public void Load(string path)
        {
            Template = File.ReadAllText(path);
        }

        public void Render()
        {
            RenderedText = Dictionary.Variables.Aggregate(Template, (text, v) => text.Replace("{" + v.Name + "}", v.Value));
        }
    }
}
