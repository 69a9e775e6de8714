// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>An add-in's key to the container objects it adds to the project.</summary>
    public partial class ContainerKey
    {
        private readonly string id = Guid.NewGuid().ToString();

        public override string ToString() { return id; }
    }
}
