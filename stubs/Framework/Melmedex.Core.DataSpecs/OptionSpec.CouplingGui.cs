// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a colour (red, green, blue) a cell edits.</summary>
    public partial class RgbColorSpec : DataSpec
    {
        public RgbColorSpec() : base(typeof(Melmedex.Utilities.Color)) { }

        /// <summary>A colour as text: its red, green, blue and alpha (0 to 255), comma separated (017 saves a preference so).</summary>
        public override string ConvertToString(object value, IExecutionContext context)
        {
            Melmedex.Utilities.Color color = value as Melmedex.Utilities.Color;
            return color == null ? base.ConvertToString(value, context) : color.Red + "," + color.Green + "," + color.Blue + "," + color.Alpha;
        }

        /// <summary>The colour of its text form (ConvertToString's).</summary>
        public override object ConvertToImplementationType(object value, IExecutionContext context)
        {
            string text = value as string;
            if (text == null) return base.ConvertToImplementationType(value, context);
            byte[] parts = System.Array.ConvertAll(text.Split(','), p => byte.Parse(p.Trim(), System.Globalization.CultureInfo.InvariantCulture));
            return Melmedex.Utilities.Color.FromARGB(parts[3], parts[0], parts[1], parts[2]);
        }
    }
}
