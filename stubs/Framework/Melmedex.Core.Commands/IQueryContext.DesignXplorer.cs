// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Utilities.Apip;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        /// <summary>The usage-data service of the session.</summary>
        IApipService ApipService { get; }

        EventManager EventManager { get; }

        /// <summary>Whether a value was kept under that key in the session (AddData).</summary>
        bool HasData(string key);

        object GetData(string key);

        /// <summary>The read locks of several containers at once.</summary>
        IDisposable MultiContainerReadLock(IEnumerable<DataContainerReference> containers);

        IDisposable MultiContainerReadLock(params DataContainerReference[] containers);
    }
}
