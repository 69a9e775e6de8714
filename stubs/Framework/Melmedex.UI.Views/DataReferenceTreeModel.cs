// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    /// <summary>A table of a container's entities of the listed types, in that order (the context is the container); it has no child rows.</summary>
    public partial class DataReferenceTreeModel : TreeModel
    {
        public DataReferenceTreeModel(List<string> typesToDisplay, List<string> typesToPublish)
        {
            TypesToDisplay = typesToDisplay;
            TypesToPublish = typesToPublish;
        }

        public List<string> TypesToDisplay { get; private set; }
        public List<string> TypesToPublish { get; private set; }

        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            Project project = CurrentContext.AsQueryContext.Project;
            return TypesToDisplay.Distinct().SelectMany(t => project.GetDataReferencesByType((DataContainerReference)treeContext, t))
                .Select(r => new TreeNodeInfo(r, null) { DisplayText = r.Name }).ToList();
        }

        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent) { return new TreeNodeInfo[0]; }
    }
}
