/*
 * Simulation parameter whose usage and numeric control type are parsed from XML text into enums;
 * the XML constructor chains to an id-assigning constructor, then ReadDataModel runs the base
 * reader before mapping the two strings case-insensitively.
 */
using System;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public enum ParameterUsage
    {
        Input,
        Output
    }

    public enum ParameterDataType
    {
        Double,
        Float,
        Long,
        Quantity
    }

    public class Parameter : SimEntity
    {
        #region Attributes

        /// <summary>
        /// Set only by ReadDataModel; it stays Input, the enum default, when the XML value is null
        /// or empty.
        /// </summary>
        public ParameterUsage Usage;

        /// <summary>
        /// Likewise stays Double when the XML text is null or empty.
        /// </summary>
        public ParameterDataType Control;

        #endregion

        #region Constructors

        public Parameter(Extension extension, ACT.Core.XmlDataModel.Parameter parameter) : this(extension.SimulationDataManager)
        {
            ReadDataModel(parameter);
        }

        private void ReadDataModel(ACT.Core.XmlDataModel.Parameter parameter)
        {
            // Base fields are read first; the mapping below only touches Usage and Control.
            base.ReadDataModel(parameter);

            if (!string.IsNullOrEmpty(parameter.Usage))
            {
                // Invariant lowering makes matching case-insensitive without culture effects, so
                // "OUTPUT" becomes "output" and maps to Output.
                switch (parameter.Usage.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "input":
                        Usage = ParameterUsage.Input;
                        break;

                    case "output":
                        Usage = ParameterUsage.Output;
                        break;

                    // Unrecognised text falls back to Input, the same result an empty value gives
                    // on a new parameter.
                    default:
                        Usage = ParameterUsage.Input;
                        break;
                }
            }

            if (!string.IsNullOrEmpty(parameter.Control))
            {
                switch (parameter.Control.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "double":
                        Control = ParameterDataType.Double;
                        break;

                    case "float":
                        Control = ParameterDataType.Float;
                        break;

                    case "long":
                        Control = ParameterDataType.Long;
                        break;

                    case "quantity":
                        Control = ParameterDataType.Quantity;
                        break;

                    // Any other text, such as "int", becomes Double.
                    default:
                        Control = ParameterDataType.Double;
                        break;
                }
            }
        }


        public Parameter(SimDataManager manager) : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public Parameter(SimDataManager manager, int id) : base(manager, id)
        {
        }
        #endregion
    }
}
