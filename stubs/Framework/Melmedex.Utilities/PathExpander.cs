// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Text.RegularExpressions;

namespace Melmedex.Utilities
{
    /// <summary>Expands $(NAME) with the environment variable NAME (empty where it is not set).</summary>
    public partial class PathExpander
    {
        public string Expand(string path)
        {
            return Regex.Replace(path, @"\$\((\w+)\)", m => Environment.GetEnvironmentVariable(m.Groups[1].Value) ?? "");
        }
    }
}
