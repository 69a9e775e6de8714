// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit.WebBrowser
{
    /// <summary>A web page view. The stand-in renders nothing: it keeps the page it is sent to and the data objects handed to the page.</summary>
    public partial class WebBrowser : Melmedex.UI.Toolkit.Control
    {
        public List<DataObject> DataObjects { get; } = new List<DataObject>();
        public Uri Url { get; set; }

        /// <summary>Whether the page may navigate by itself (links, scripts).</summary>
        public bool PreventNavigation { get; set; }

        /// <summary>The pages navigated to, in order.</summary>
        public List<Uri> History { get; } = new List<Uri>();

        public void Navigate(Uri uri) { History.Add(uri); }
    }
}
