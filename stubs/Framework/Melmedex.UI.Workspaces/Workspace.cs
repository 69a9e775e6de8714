// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Workspaces
{
    /// <summary>The workspace's status bar: one message per key, printed as it changes.</summary>
    public partial class Workspace
    {
        private readonly Dictionary<string, string> status = new Dictionary<string, string>();

        public IDictionary<string, string> Status { get { return status; } }

        public void SetStatus(string key, string message, string image)
        {
            status[key] = message;
            Console.WriteLine("status: " + message);
        }

        public void ClearStatus(string key) { status.Remove(key); }
    }
}
