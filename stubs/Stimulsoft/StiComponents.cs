// Stand-in for Stimulsoft's report components and dictionary (commercial renderer, not served).
namespace Stimulsoft.Report.Components
{
    public class StiImage
    {
        public byte[] ImageBytes { get; set; }
    }
}

namespace Stimulsoft.Report.Dictionary
{
    public class StiVariable
    {
        public StiVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }

    public class StiDictionary
    {
        public System.Collections.Generic.List<StiVariable> Variables { get; } = new System.Collections.Generic.List<StiVariable>();
    }
}
