// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    [Flags]
    public enum FileCategory
    {
        None = 0,
        EntityData = 1,
        All = -1,
        NonReproducible = 2,
        Project = 2,
        Cache = 4,
        Physics = 8,
        ResultFiles = 16,
        Invalid = 32,
        ROSources
    }
}
