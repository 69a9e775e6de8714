// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Reads a cell state from its name, as a journal writes it (e.g. "UpToDate").</summary>
    public partial class ComponentStateConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);
            return new ComponentState((State)Enum.Parse(typeof(State), text.Trim(), true), "");
        }
    }
}
