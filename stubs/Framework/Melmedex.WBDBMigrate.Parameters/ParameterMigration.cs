// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.WBDBMigrate.Parameters
{
    public partial class ParameterMigration
    {
        public List<ParameterR11> Parameters { get; } = new List<ParameterR11>();

        public IEnumerable<ParameterR11> GetParametersByAttributeName(string attributeName)
        {
            string value = null;
            return Parameters.Where(p => p.TryGetAttributeValue(attributeName, ref value));
        }
    }
}
