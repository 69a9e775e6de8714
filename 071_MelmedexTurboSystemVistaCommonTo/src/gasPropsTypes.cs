/*
 * Declares the option sets for choosing a material, a viscosity model, a gas model and a property
 * source. Each is an enum whose Spec attribute carries one display label per member, in member
 * order.
 */
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Serves only as a container; gasProps refers to the nested enums as
    /// GasPropsTypes.ViscosityType.
    /// </summary>
    public class GasPropsTypes
    {
        /// <summary>
        /// Available materials
        /// </summary>
        [Spec(OptionLabels = new string[] {
                    "Air",
                    "CarbonDioxide",
                    "Hydrogen",
                    "Methane",
                    "Nitrogen",
                    "Oxygen",
                    "Parahydrogen",
                    "Propylene",
                    "R123",
                    "R125",
                    "R134a",
                    "R141b",
                    "R142b",
                    "R245fa",
                    "Water"
        })]
        public enum MaterialNamesList
        {
            // Labels repeat the member names exactly, so a new material needs an entry in both
            // lists at the same position.
            Air,
            CarbonDioxide,
            Hydrogen,
            Methane,
            Nitrogen,
            Oxygen,
            Parahydrogen,
            Propylene,
            R123,
            R125,
            R134a,
            R141b,
            R142b,
            R245fa,
            Water
        }
        /// <summary>
        /// Viscosity type
        /// </summary>
        [Spec(OptionLabels = new string[]{
                        "Sutherland",
                        "Dynamic",
                        "Kinematic"
                    })]
   
        public enum ViscosityType
        {
            // ReadMaterials maps the lowercase XML strings sutherland, dynamic and kinematic onto
            // these members and throws on any other string.
            Sutherland,
            Dynamic,
            Kinematic
        }
        /// <summary>
        /// Gas model type
        /// </summary>
        [Spec(OptionLabels = new string[]{
                        "Ideal gas",
                        "Real gas"
                    })]

        public enum GasModelType
        {
            // Members take default values, so Ideal is 0 and Real is 1.
            Ideal,
            Real
        }
        /// <summary>
        /// Material properties type
        /// </summary>
        [Spec(OptionLabels = new string[]{
                        "Select material",
                        "User specified"
                    })]

        public enum MaterialPropsType
        {
            // Database pairs with the "Select material" label, User with "User specified".
            Database,
            User
        }
    }
}
