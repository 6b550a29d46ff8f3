using System.Collections.Generic;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// How a <see cref="SmartTreeView"/> builds a node's text from its row: the values of Fields,
    /// in order, are the arguments of the composite format string Format ("{1}({0})").
    /// </summary>
    public class TreeNodeTextFormat
    {
        private readonly List<string> _fields = new List<string>();

        public TreeNodeTextFormat()
        {
            Format = "{0}";
        }

        public string Format { get; set; }

        public List<string> Fields => _fields;

        public int Count => _fields.Count;
    }
}
