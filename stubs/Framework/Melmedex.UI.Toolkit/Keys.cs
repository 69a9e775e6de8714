// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>Keys of a shortcut, combined with a modifier.</summary>
    [Flags]
    public enum Keys
    {
        None = 0,
        Return = 13,
        Enter = Return,
        Escape = 27,
        End = 35,
        Home = 36,
        Delete = 46,
        E = 69,
        N = 78,
        T = 84,
        Shift = 0x10000,
        Control = 0x20000,
        Alt = 0x40000
    }
}
