// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>Data attached under a key: one object a key.</summary>
        private readonly Dictionary<string, object> keyedData = new Dictionary<string, object>();

        public void AttachCustomData<T>(T data) { AttachCustomData((object)data); }

        public void AttachCustomData(string key, object data) { keyedData[key] = data; }

        public static void AttachCustomDataToCurrentWorkspace<T>(T data) { Default.AttachCustomData((object)data); }

        public static void AttachCustomDataToCurrentWorkspace(string key, object data) { Default.AttachCustomData(key, data); }
    }
}
