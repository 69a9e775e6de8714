// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>The toolbox: the entries of the active toolbox models, by group.</summary>
    public partial class ToolboxView : View
    {
        public Dictionary<string, bool> ExpandedGroups { get; } = new Dictionary<string, bool>();

        public void SetIsExpanded(string group, bool expanded) { ExpandedGroups[group] = expanded; }
    }
}
