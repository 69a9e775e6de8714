// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    /// <summary>A cell's upstream containers, by the type of data they provide.</summary>
    public partial class SourceContainerDictionary : Dictionary<string, List<DataContainerReference>>
    {
    }
}
