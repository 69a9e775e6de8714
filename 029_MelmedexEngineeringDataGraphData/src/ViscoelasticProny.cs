/*
 * Supplies chart data and per-table drawing styles for Prony-series viscoelastic material
 * properties. Chart data comes straight from the hyperelasticity base class, and this class adds
 * only the styles. GetVariableStyles walks the bound property's tables in order and returns one
 * style per table. Relaxation-curve tables are drawn as solid lines, viscoelastic test-data tables
 * as circle markers, and any other table as a red line. Curves and markers draw from one colour
 * counter, so they take palette colours in table order.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Commands.Attributes;

using Melviren.TabularData;
using Melmedex.EngineeringData.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;

using Melmedex.Units.Commands;
using Melmedex.Units.DataModel;
using Melmedex.Graphics;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    /// <summary>
    /// Both attributes register a Prony import, one for volumetric and one for shear relaxation,
    /// each taking an integer number of terms.
    /// </summary>
    [ImportGraphData("Prony", "Volumetric Relaxation", "", "Number of Terms::int")]
    [ImportGraphData("Prony", "Shear Relaxation", "", "Number of Terms::int")]
    public class ViscoelasticProny : HyperElasticityGraphData
    {
        /// <summary>
        /// Adds nothing; the base class builds the tabular data.
        /// </summary>
        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // Return Chart Tabular Data for Graphing
            return base.UpdateGraphData(context, sourceKey);
        }


        public override List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef)
        {
            IMaterialProperty def = context.Project.TryBind<IMaterialProperty>(chartedDataRef);
            // Gives null, not an empty list, when the charted reference does not bind to a
            // material property or the property has no tables.
            if (def == null || def.MaterialPropertyDatas.Count == 0)
                return null;

            List<VariableStyle> styles = new List<VariableStyle>();

            int terms = 0;
            int colorIndex = 0;
            SortedDictionary<int, string> sections = new SortedDictionary<int, string>();


            foreach (IVariableTable table in def.MaterialPropertyDatas)
            {
                if (table.TypeName.StartsWith("Shear Data") || table.TypeName.StartsWith("sdec") || table.TypeName.StartsWith("Bulk Data") || table.TypeName.StartsWith("bdec"))
                {
                    sections.Add(terms, table.TypeName);
                    terms++;
                }
            }

            foreach (IVariableTable table in def.MaterialPropertyDatas)
            {
                VariableStyle style = VariableStyle.DefaultStyle.Clone;

                // Type names may carry text after a known prefix; reducing them to the bare prefix
                // lets the switch match, so "sdec 2" is styled as "sdec".
                string name = table.TypeName;
                if (table.TypeName.StartsWith("Shear Data - Viscoelastic"))
                    name = "Shear Data - Viscoelastic";
                else if (table.TypeName.StartsWith("sdec"))
                    name = "sdec";
                else if (table.TypeName.StartsWith("Bulk Data - Viscoelastic"))
                    name = "Bulk Data - Viscoelastic";
                else if (table.TypeName.StartsWith("bdec"))
                    name = "bdec";

                switch (name)
                {
                    case "sdec":
                    case "bdec":
                        // Each relaxation curve takes the next palette colour, so colours follow
                        // the table order; the palette wraps around when there are more shear or
                        // bulk tables than colours.
                        style.LineColors = style.FillColors = new List<Color> { VariableStyle.ColorPallette[colorIndex++ % VariableStyle.ColorPallette.Count] };
                        style.LineStyle = VariableStyle.LineStyles.SOLID;
                        style.DotStyle = VariableStyle.DotStyles.NONE;
                        style.ComponentSortAxis = VariableStyle.Axis.X;
                        break;
                    case "Shear Data - Viscoelastic":
                    case "Bulk Data - Viscoelastic":
                        // Fill and line take the current colour without advancing the counter. The
                        // outline below reuses that same colour and then advances. With a data
                        // table at counter 1, fill and outline both get palette colour 1, and the
                        // next table gets colour 2.
                        style.LineColors = style.FillColors = new List<Color> { VariableStyle.ColorPallette[colorIndex % VariableStyle.ColorPallette.Count] };
                        style.LineStyle = VariableStyle.LineStyles.NONE;
                        style.DotStyle = VariableStyle.DotStyles.CIRCLE;
                        style.OutlineColors = new List<Color> { VariableStyle.ColorPallette[colorIndex++ % VariableStyle.ColorPallette.Count] };
                        style.ComponentSortAxis = VariableStyle.Axis.X;
                        break;
                    default:
                        // Unrecognised tables get a fixed red line, set no sort axis, and leave
                        // the colour counter alone, so they do not shift the colours of later
                        // curves.
                        style.LineColors = new List<Color> { VariableStyle.Colors.RED };
                        style.LineStyle = VariableStyle.LineStyles.SOLID;
                        style.DotStyle = VariableStyle.DotStyles.NONE;
                        break;
                }
                // Styles are added in the same order as MaterialPropertyDatas, so the i-th style
                // belongs to the i-th table.
                styles.Add(style);
            }
            return styles;
        }
    }
}
