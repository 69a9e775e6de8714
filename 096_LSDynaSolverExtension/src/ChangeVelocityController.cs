/*
 * Keeps six motion properties of a load in step with a yes/no property: a Yes value zeroes and
 * locks the three components and three rotations, and a No value unlocks them.
 */
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.UserObject;
using System.Xml.Serialization;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using MechanicalTools;


namespace LSDynaSolverExtension
{
    public class ChangeVelocityController
    {
        private readonly IMechanicalExtAPI ExtApi;
        private readonly IUserLoad Entity;
        private ISimProperty _property;

        public ChangeVelocityController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }

        /// <summary>
        /// Acts on the entity and property passed in, not on the stored fields. The value is
        /// compared as an exact string against the extension's Yes and No identifiers. Yes sets
        /// each property read-only before writing 0.0, so the user cannot edit them afterwards. Any
        /// other value string leaves all six properties untouched.
        /// </summary>
        public void onvalidate(IUserLoad entity, ISimProperty prop)
        {
            if (prop.ValueString == LSDynaSolverExtension.ID_YesPropertyValue)
            {
                entity.Properties.GetByName("X Component").ReadOnly = true;
                entity.Properties.GetByName("X Component").Value = 0.0;
                entity.Properties.GetByName("Y Component").ReadOnly = true;
                entity.Properties.GetByName("Y Component").Value = 0.0;
                entity.Properties.GetByName("Z Component").ReadOnly = true;
                entity.Properties.GetByName("Z Component").Value = 0.0;
                entity.Properties.GetByName("Rotation X").ReadOnly = true;
                entity.Properties.GetByName("Rotation X").Value = 0.0;
                entity.Properties.GetByName("Rotation Y").ReadOnly = true;
                entity.Properties.GetByName("Rotation Y").Value = 0.0;
                entity.Properties.GetByName("Rotation Z").ReadOnly = true;
                entity.Properties.GetByName("Rotation Z").Value = 0.0;
            }
            else if (prop.ValueString == LSDynaSolverExtension.ID_NoPropertyValue)
            {
                // Unlocking restores no earlier values: a load switched from Yes to No keeps 0.0
                // in every field until the user edits it.
                entity.Properties.GetByName("X Component").ReadOnly = false;
                entity.Properties.GetByName("Y Component").ReadOnly = false;
                entity.Properties.GetByName("Z Component").ReadOnly = false;
                entity.Properties.GetByName("Rotation X").ReadOnly = false;
                entity.Properties.GetByName("Rotation Y").ReadOnly = false;
                entity.Properties.GetByName("Rotation Z").ReadOnly = false;
            }
        }
    }
}
