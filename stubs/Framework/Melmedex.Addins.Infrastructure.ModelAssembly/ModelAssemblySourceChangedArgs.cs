// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.ModelAssembly
{
    /// <summary>A source of a model assembly changed (sent to the cells it feeds).</summary>
    public class ModelAssemblySourceChangedArgs : EventArgs
    {
        public IFullContext Context { get; set; }
        public string TransferType { get; set; }
    }
}
