/*
 * Exposes the host object and extension method of a DXCustomDefinition through
 * IUserExtensionOptimizationCriterion, on top of a UserEntity built from the SimExtensionObject
 * passed to the constructor.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.API.Common;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXUserOptimizationCriterionCustomDefinition : UserEntity, IUserExtensionOptimizationCriterion
    {
        private readonly DXCustomDefinition _dxDefinition;

        public DXUserOptimizationCriterionCustomDefinition(SimExtensionObject definition, DXCustomDefinition dxDefinition) : base(definition)
        {
            _dxDefinition = dxDefinition;
        }

        /// <summary>
        /// Hides base.Entity with a typed view. The cast holds because the constructor passes a
        /// SimExtensionObject to the base.
        /// </summary>
        protected SimExtensionObject Entity { get { return (SimExtensionObject)base.Entity; } }

        public object HostObject
        {
            // Read on every access, so later changes to the DXCustomDefinition show through here.
            get { return _dxDefinition.HostExtensionObject; }
        }

        public IUserObject ExtensionMethod
        {
            get { return _dxDefinition.ExtensionMethod; }
        }
    }
}
