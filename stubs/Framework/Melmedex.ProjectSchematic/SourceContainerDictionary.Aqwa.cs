// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary
    {
        public SourceContainerDictionary() { }

        public SourceContainerDictionary(IDictionary<string, List<DataContainerReference>> sources) : base(sources) { }
    }
}
