/*
 * Gives user code the host object and extension method of a DXCustomDefinition through
 * IUserExtensionParameter. It follows the same pattern as the optimization criterion wrapper, on a
 * UserEntity built from a SimExtensionObject.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXUserParameterCustomDefinition : UserEntity, IUserExtensionParameter
    {
        private readonly DXCustomDefinition _dxDefinition;

        public DXUserParameterCustomDefinition(SimExtensionObject definition, DXCustomDefinition dxDefinition) : base(definition)
        {
            _dxDefinition = dxDefinition;
        }

        /// <summary>
        /// Typed view of base.Entity. The cast holds because the constructor passes a
        /// SimExtensionObject to the base.
        /// </summary>
        protected SimExtensionObject Entity { get { return (SimExtensionObject)base.Entity; } }

        public object HostObject
        {
            // Both getters read the DXCustomDefinition on every access, so they return null until
            // its setters have been called.
            get { return _dxDefinition.HostExtensionObject; }
        }

        public IUserObject ExtensionMethod
        {
            get { return _dxDefinition.ExtensionMethod; }
        }
    }
}
