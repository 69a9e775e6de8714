/*
 * Supplies the fixed choice lists for two ASCII post-processing objects, nodal output and material
 * summary, on top of the shared AsciiPostObjectController base. Each controller overrides
 * FillOptions to route to its own static filler, which first clears the property's options and
 * then adds identifiers from LSDynaSolverExtension in a set order. Both report "Value" as their
 * FigurePropertyName.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public class NodoutObjectController : AsciiPostObjectController
    {

        public NodoutObjectController(IMechanicalExtAPI api, IMechanicalUserObject entity) : base(api, entity)
        {
        }

        /// <summary>
        /// The object is cast with "as", so a non-IUserLoad becomes null; the filler only touches
        /// the property, so the choices are still set.
        /// </summary>
        protected override void FillOptions(IUserObject load, ISimProperty simProperty)
        {
            SetNodoutValuesChoices(load as IUserLoad, simProperty);
        }

        public override string FigurePropertyName => "Value";


        private static void SetNodoutValuesChoices(IUserLoad load, ISimProperty property)
        {
            // Clearing first means repeated calls replace the list rather than appending
            // duplicates.
            property.ClearOptions();
            // Twelve choices in the order they appear in the list: X, Y and Z components of
            // displacement, then velocity, then acceleration, then position.
            property.AddOption(LSDynaSolverExtension.ID_XDisplacement);
            property.AddOption(LSDynaSolverExtension.ID_YDisplacement);
            property.AddOption(LSDynaSolverExtension.ID_ZDisplacement);
            property.AddOption(LSDynaSolverExtension.ID_XVelocity);
            property.AddOption(LSDynaSolverExtension.ID_YVelocity);
            property.AddOption(LSDynaSolverExtension.ID_ZVelocity);
            property.AddOption(LSDynaSolverExtension.ID_XAcceleration);
            property.AddOption(LSDynaSolverExtension.ID_YAcceleration);
            property.AddOption(LSDynaSolverExtension.ID_ZAcceleration);
            property.AddOption(LSDynaSolverExtension.ID_XPosition);
            property.AddOption(LSDynaSolverExtension.ID_YPosition);
            property.AddOption(LSDynaSolverExtension.ID_ZPosition);
        }
    }

    public class MatsumObjectController : AsciiPostObjectController
    {

        public MatsumObjectController(IMechanicalExtAPI api, IMechanicalUserObject entity) : base(api, entity)
        {
        }

        /// <summary>
        /// The object is cast with "as", so a non-IUserLoad becomes null; the filler only uses the
        /// property.
        /// </summary>
        protected override void FillOptions(IUserObject load, ISimProperty simProperty)
        {
            SetMatsumValuesChoices(load as IUserLoad, simProperty);
        }

        public override string FigurePropertyName => "Value";

        /// <summary>
        /// Unlike the nodal filler this one is public, so other code can fill a property with the
        /// same list. It clears and then adds twelve choices: five energy entries, three moments,
        /// three rigid-body velocities and added mass.
        /// </summary>
        public static void SetMatsumValuesChoices(IUserLoad load, ISimProperty property)
        {
            property.ClearOptions();
            property.AddOption(LSDynaSolverExtension.ID_KineticEnergyString);
            property.AddOption(LSDynaSolverExtension.ID_InternalEnergyString);
            property.AddOption(LSDynaSolverExtension.ID_HourglassEnergyString);
            property.AddOption(LSDynaSolverExtension.ID_ErodedKineticEnergyString);
            property.AddOption(LSDynaSolverExtension.ID_ErodedInternalEnergyString);
            property.AddOption(LSDynaSolverExtension.ID_XMoment);
            property.AddOption(LSDynaSolverExtension.ID_YMoment);
            property.AddOption(LSDynaSolverExtension.ID_ZMoment);
            property.AddOption(LSDynaSolverExtension.ID_XRigidBodyVelocity);
            property.AddOption(LSDynaSolverExtension.ID_YRigidBodyVelocity);
            property.AddOption(LSDynaSolverExtension.ID_ZRigidBodyVelocity);
            property.AddOption(LSDynaSolverExtension.ID_AddedMass);
        }
    }
}
