// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit.WebBrowser
{
    /// <summary>An object handed to a page's scripts, by name, with its properties.</summary>
    public partial class DataObject
    {
        public DataObject(string name) { Name = name; }

        public string Name { get; private set; }
        public List<Property> Properties { get; } = new List<Property>();
    }
}
