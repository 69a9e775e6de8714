// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel
{
    /// <summary>What changed in a watched file or folder.</summary>
    public partial class FileSystemChangedEventArgs : EventArgs
    {
    }
}
