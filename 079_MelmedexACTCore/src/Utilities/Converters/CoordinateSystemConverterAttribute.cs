/*
 * Marks an ICoordinateSystem property and journals it as a lookup by coordinate system id.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class CoordinateSystemConverterAttribute : PropertyConverterAttribute
    {
        public CoordinateSystemConverterAttribute(int dispId) : base("CSYSSelection", typeof(ICoordinateSystem), dispId) { }

        public override string ConvertToPythonJournalString(string variableName, object value)
        {
            // The value must implement ICoordinateSystem. An Id of 12 gives "cs =
            // ExtAPI.DataModel.CoordinateSystemById(12)".
            return variableName + @" = ExtAPI.DataModel.CoordinateSystemById(" + ((ICoordinateSystem)value).Id + ")";
        }

    }
}
