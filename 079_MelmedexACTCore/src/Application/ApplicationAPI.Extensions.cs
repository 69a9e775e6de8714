using System.Collections.Generic;

namespace Melmedex.ACT.Core.Application
{
    public abstract partial class ApplicationAPI
    {
        /// <summary>
        /// The ExtAPIs handed out so far, one an extension.
        /// </summary>
        public IEnumerable<ExtensionAPI> ExtensionAPIs
        {
            get { return _extensionApis.Values; }
        }
    }
}
