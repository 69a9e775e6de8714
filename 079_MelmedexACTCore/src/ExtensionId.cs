/*
 * Wraps a definition identifier and exposes only its unique id, read from the wrapped identifier
 * on every access rather than copied.
 */
using Melmedex.ACT.Interop;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Core
{
    [Published]
    public class ExtensionId
    {
        private readonly IDefinitionIdentifier _identifier;

        public ExtensionId(IDefinitionIdentifier identifier)
        {
            _identifier = identifier;
        }

        [Published]
        public string UniqueId
        {
            get { return _identifier.UniqueId; }
        }
    }
}
