// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    /// <summary>An add-in: the host creates it and calls Load once the session is up.</summary>
    public abstract partial class AddinBase
    {
        public virtual void Load(AddinLoadContext context) { }
        public virtual void Unload(AddinUnloadContext context) { }
        public virtual Version Version { get { return GetType().Assembly.GetName().Version; } }
    }
}
