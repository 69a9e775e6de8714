// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace Melmedex.Core.Persistence
{
    /// <summary>Reads and writes a saved data object's members, kept as JSON text in its "member-data" value.</summary>
    public static partial class ProjectPersistDataHelper
    {
        public static IDictionary<string, string> GetDataObjectMembers(IStorageObjectReader storage)
        {
            var text = storage.TryReadString("member-data");
            if (!text.Success || string.IsNullOrEmpty(text.ResultObject))
                return new Dictionary<string, string>();
            var values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(text.ResultObject);
            return values.ToDictionary(p => p.Key, p => p.Value == null ? null : p.Value.ToString());
        }

        public static string ConvertDictionaryToString(IDictionary<string, string> members)
        {
            return new JavaScriptSerializer().Serialize(members);
        }
    }
}
