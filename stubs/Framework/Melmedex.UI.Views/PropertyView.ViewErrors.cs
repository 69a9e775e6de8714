// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    public partial class PropertyView
    {
        /// <summary>The errors the view lists under its table.</summary>
        public ViewErrors ErrorsInView { get; } = new ViewErrors();
    }

    /// <summary>Error messages a view lists (nothing is drawn): each message once.</summary>
    public partial class ViewErrors
    {
        private readonly List<string> messages = new List<string>();

        public void AddError(string message, View view)
        {
            if (!messages.Contains(message)) messages.Add(message);
        }
    }
}
