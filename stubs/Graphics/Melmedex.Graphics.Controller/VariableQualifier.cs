// Stand-in of the host charting library (see README): written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Graphics.Controller
{
    /// <summary>Identifies a variable of a chart, with a value and a label to show for it (in a group of properties).</summary>
    public class VariableQualifier : IQualifier
    {
        public VariableQualifier(DataReference variable, string value, string label)
        {
            Variable = variable;
            Value = value;
            StringValue = value;
            Label = label;
        }

        /// <summary>A number to show for the variable, as invariant text (017's calls).</summary>
        public VariableQualifier(DataReference variable, double value, string label)
            : this(variable, value.ToString(System.Globalization.CultureInfo.InvariantCulture), label)
        {
            StringValue = null;
        }

        public DataReference Variable { get; private set; }

        public string Value { get; private set; }

        public string Label { get; private set; }

        public string PropertyGroup { get; set; }

        /// <summary>The value given as text; null where it was given as a number (018's navigator).</summary>
        public string StringValue { get; private set; }

        /// <summary>The variable and its label, under the names 018's navigator reads.</summary>
        public DataReference DataReference { get { return Variable; } }

        public string DisplayText { get { return Label; } }
    }
}
