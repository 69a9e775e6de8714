// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Addins;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>What an add-in's templates file held: its system templates and the quick help of its cells.</summary>
    public partial class TemplatesData
    {
        public TemplatesData()
        {
            Systems = new List<SystemTemplateRecord>();
            QuickHelpIds = new Dictionary<string, string>();
        }

        public List<SystemTemplateRecord> Systems { get; private set; }

        /// <summary>By component template name and state, "name|state".</summary>
        public Dictionary<string, string> QuickHelpIds { get; private set; }

        /// <summary>The quick help shown for a cell of the template in the state; null where the file gives none.</summary>
        public string GetQuickHelpId(string componentTemplateName, object state)
        {
            string id;
            QuickHelpIds.TryGetValue(componentTemplateName + "|" + state, out id);
            return id;
        }
    }
}
