// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>The data object a reference's text (DataReference.ToString) names; null where the project has none.</summary>
    public static partial class GetDataEntityQuery
    {
        public static DataReference InvokeAndWait(string reference)
        {
            Project project = CurrentContext.AsQueryContext.Project;
            foreach (DataContainerReference container in project.GetContainers())
            {
                DataReference found = project.GetAllDataReferences(container).FirstOrDefault(r => r.ToString() == reference);
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>The container of that name; null where the project has none.</summary>
    public static partial class GetDataContainerQuery
    {
        public static DataContainerReference InvokeAndWait(string name)
        {
            return CurrentContext.AsQueryContext.Project.GetContainers().FirstOrDefault(c => c.Name == name || c.ToString() == name);
        }
    }
}
