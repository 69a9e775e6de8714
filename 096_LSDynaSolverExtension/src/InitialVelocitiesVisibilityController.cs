/*
 * Decides whether a property is visible from a sibling in its own property group: it is shown only
 * while "Initial Velocities are applied immediately" holds the No option value. The constructor
 * only stores its arguments.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class InitialVelocitiesVisibilityController
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _entity;
        private readonly ISimProperty _property;

        public InitialVelocitiesVisibilityController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
        {
            _api = api;
            _entity = entity;
            _property = property;

            _entity = entity;
        }


        /// <summary>
        /// The sibling is read on every call, so visibility follows changes to it; any value other
        /// than No, including Yes, hides the property.
        /// </summary>
        public bool isvisible(IUserObject entity, ISimProperty property)
        {
            return property.ParentPropertyGroup.Properties.GetByName("Initial Velocities are applied immediately").ValueString == LSDynaSolverExtension.ID_NoPropertyValue;

        }
    }
}
