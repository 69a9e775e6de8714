// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class SessionAddins
    {
        /// <summary>What the session knows of its loaded add-ins.</summary>
        public IEnumerable<AddinInformation> GetAddins()
        {
            return session.Addins.Select(a => new AddinInformation(a)).ToList();
        }
    }

    /// <summary>A loaded add-in: its class name and assembly.</summary>
    public partial class AddinInformation
    {
        public AddinInformation(AddinBase addin)
        {
            AddinClassName = addin.GetType().FullName;
            AddinAssembly = addin.GetType().Assembly;
        }

        public string AddinClassName { get; private set; }
        public System.Reflection.Assembly AddinAssembly { get; private set; }
    }
}
