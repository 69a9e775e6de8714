// Stand-in of the host framework (see README): written from part 017's calls.
using System;

namespace Melmedex.Core.Persistence
{
    public partial interface IPersistableModel
    {
        /// <summary>The version of the model the project was saved with.</summary>
        Version PersistedVersion { get; }
    }
}
