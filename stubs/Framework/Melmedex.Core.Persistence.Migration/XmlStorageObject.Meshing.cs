// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        /// <summary>The named value read as a boolean; no success where it is missing or not a boolean.</summary>
        public MethodResult<bool> TryReadBoolean(string name)
        {
            bool value;
            return element.HasAttribute(name) && bool.TryParse(element.GetAttribute(name), out value)
                ? new MethodResult<bool>(true, value) : new MethodResult<bool>(false, false);
        }

        public void DeleteValue(string name)
        {
            element.RemoveAttribute(name);
        }
    }
}
