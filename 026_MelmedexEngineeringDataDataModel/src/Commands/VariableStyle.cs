// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The render style of a curve, handed to SetRenderStyle.</summary>
    public partial class VariableStyle
    {
        /// <summary>
        /// Named RGB colours with each channel at 0 or 255; ColorPallette starts with these four,
        /// in the order blue, red, green, purple.
        /// </summary>
        public static class Colors
        {
            public static readonly Color RED = new Color(255, 0, 0);
            public static readonly Color GREEN = new Color(0, 255, 0);
            public static readonly Color BLUE = new Color(0, 0, 255);
            public static readonly Color PURPLE = new Color(255, 0, 255);
        }

        /// <summary>
        /// Aliases of RenderStyle members, so callers can write VariableStyle.LineStyles.SOLID;
        /// each constant is the RenderStyle value itself.
        /// </summary>
        public static class LineStyles
        {
            public const RenderStyle.LineStyles NONE = RenderStyle.LineStyles.None;
            public const RenderStyle.LineStyles SOLID = RenderStyle.LineStyles.Solid;
        }

        public static class DotStyles
        {
            public const RenderStyle.DotStyles NONE = RenderStyle.DotStyles.None;
            public const RenderStyle.DotStyles CIRCLE = RenderStyle.DotStyles.CIRCLE;
        }

        public static class Axis
        {
            public const RenderStyle.Axis X = RenderStyle.Axis.X;
        }

        /// <summary>Distinct curve colours, in the order charts hand them out.</summary>
        public static readonly List<Color> ColorPallette = new List<Color>
        {
            Colors.BLUE, Colors.RED, Colors.GREEN, Colors.PURPLE, new Color(0, 0, 0), new Color(139, 90, 0),
            new Color(0, 255, 255), new Color(0, 100, 0), new Color(0, 0, 128), new Color(255, 255, 0),
            new Color(128, 128, 128), new Color(255, 128, 0)
        };

        /// <summary>
        /// Each read builds a new instance, so a caller can change the returned style without
        /// affecting anyone else's default.
        /// </summary>
        public static VariableStyle DefaultStyle { get { return new VariableStyle(); } }

        /// <summary>
        /// Field defaults give a solid XY curve of width 1 with symbol size 1, a single colour band
        /// graded along Y, and components sorted along X.
        /// </summary>
        public VariableBase.VariableStyle VarStyle = VariableBase.VariableStyle.XY;
        public RenderStyle.LineStyles LineStyle = RenderStyle.LineStyles.Solid;
        public RenderStyle.DotStyles DotStyle = RenderStyle.DotStyles.Solid;
        public int FillStyle;
        /// <summary>
        /// The three colour lists start empty; Clone gives each copy its own lists.
        /// </summary>
        public List<Color> LineColors = new List<Color>();
        public List<Color> FillColors = new List<Color>();
        public List<Color> OutlineColors = new List<Color>();
        public int NumColorBands = 1;
        public RenderStyle.Axis GradientAxis = RenderStyle.Axis.Y;
        public bool Smoothing;
        public double BarWidth;
        public double BarOffset;
        public double LineWidth = 1;
        public double SymbolSize = 1;
        public RenderStyle.Axis ComponentSortAxis = RenderStyle.Axis.X;
        public bool ShowLinearInterpolation = true;

        /// <summary>
        /// Clone is a property, so every read returns a new, independent copy.
        /// </summary>
        public VariableStyle Clone
        {
            get
            {
                // MemberwiseClone copies every field, but the copy would still share the three
                // colour lists with this instance.
                VariableStyle copy = (VariableStyle)MemberwiseClone();
                // The shared lists are swapped for new ones holding the same entries, so adding or
                // removing a colour on the copy leaves the original unchanged.
                copy.LineColors = new List<Color>(LineColors);
                copy.FillColors = new List<Color>(FillColors);
                copy.OutlineColors = new List<Color>(OutlineColors);
                return copy;
            }
        }
    }
}
