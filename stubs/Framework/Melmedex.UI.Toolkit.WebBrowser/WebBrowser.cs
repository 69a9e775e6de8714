// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit.WebBrowser
{
    /// <summary>The toolkit's web view. The stand-in renders nothing: it keeps the page it was sent to and the
    /// data objects handed to the page.</summary>
    public partial class WebBrowser : Control
    {
        private readonly List<DataObject> dataObjects = new List<DataObject>();

        public Uri Url { get; set; }

        /// <summary>While set, the page may not navigate away on its own.</summary>
        public bool PreventNavigation { get; set; }

        public List<DataObject> DataObjects { get { return dataObjects; } }

        /// <summary>The pages navigated to, in order.</summary>
        public List<Uri> History { get; } = new List<Uri>();

        public void Navigate(Uri url)
        {
            Url = url;
            History.Add(url);
        }
    }

    /// <summary>A named object of properties given to the page's scripts.</summary>
    public partial class DataObject
    {
        public DataObject(string name) { Name = name; }
        public string Name { get; private set; }
        public List<Property> Properties { get; } = new List<Property>();
    }

    public partial class Property
    {
        public Property(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }
}
