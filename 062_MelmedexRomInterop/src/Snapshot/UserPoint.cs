using System;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// A point on the ND parameter space created by the user, who disposes of it.
    /// </summary>
    public sealed class UserPoint : PointBase, IDisposable
    {
        public UserPoint() : base(Create(Wrapper.RomUserPointCreate))
        {
        }

        public void Dispose()
        {
            Release();
        }
    }
}
