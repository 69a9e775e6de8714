// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The key under which an operation's picked files are remembered, and its file filter.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class RecentlyUsedFilesAttribute : Attribute
    {
        public RecentlyUsedFilesAttribute(string key) { Key = key; }
        public string Key { get; private set; }
        public string FileFilter { get; set; }
    }
}
