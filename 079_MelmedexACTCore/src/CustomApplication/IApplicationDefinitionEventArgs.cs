/*
 * Event argument types carrying an application definition, one as the IApplicationDefinition
 * interface and one as the concrete class.
 */
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.CustomApplication
{
    public class IApplicationDefinitionEventArgs: System.EventArgs
    {
        public IApplicationDefinition ApplicationDefinition { get; set; }
    }

    public class ApplicationDefinitionEventArgs: System.EventArgs
    {
        public ApplicationDefinition ApplicationDefinition { get; set; }
    }

}
