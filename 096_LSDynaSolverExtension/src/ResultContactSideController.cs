/*
 * Validates the Side property of a contact result by passing validation on to the controller of
 * the Contact property.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACTLSDYNA.Interfaces;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class ResultContactSideController
    {
        readonly IMechanicalExtAPI _api;
        readonly IUserResult _result;
        readonly ISimProperty _property;

        public ResultContactSideController(IMechanicalExtAPI api, IUserResult result, ISimProperty property)
        {
            _api = api;
            _result = result;
            _property = property;
        }

        #region Public Methods
        /// <summary>
        /// Forwards the result and its Contact property, not prop, and only when Contact is driven
        /// by a ResultContactPropertyController, whose onvalidate does nothing.
        /// </summary>
        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            var contactprop = _result.Properties.GetByName("Contact");
            var controller = contactprop.Controller as ResultContactPropertyController;
            if (controller != null)
            {
                controller.onvalidate(_result as IMechanicalUserResult, contactprop);
            }
        }
        #endregion
    }
}
