// Missing from the first commit: the piece of the partial class that MigrateMaterial calls, written from it,
// its constants and the earlier migraters that set up the field variable qualifiers.
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using System.Collections.Generic;

    using Melmedex.EngineeringData.Material;

    using Melviren.TabularData;

    public partial class Migrater17_0_0_166
    {
        /// <summary>
        /// The Yes/No qualifiers of the earlier versions give way to one qualifier naming the compatible
        /// field variables; Temperature where none said Yes.
        /// </summary>
        private static void SetFieldVariableQualifiers(IMaterialPropertyData matPropData)
        {
            Dictionary<string, string> oldNames = new Dictionary<string, string>
            {
                { FIELD_VARIABLE_Temperature, TEMPERATURE },
                { FIELD_VARIABLE_Shear_Angle, SHEAR_ANGLE },
                { FIELD_VARIABLE_Degradation_Factor, DEGRADATION_FACTOR }
            };
            List<string> compatible = new List<string>();
            foreach (KeyValuePair<string, string> old in oldNames)
            {
                IQualifier q = matPropData.GetQualifierByName(old.Key);
                if (q == null)
                    continue;
                if (q.Qualification == "Yes")
                    compatible.Add(old.Value);
                matPropData.QualifierColl.Remove(q);
            }
            if (compatible.Count == 0)
                compatible.Add(TEMPERATURE);
            SetQualifier(matPropData, FIELD_VARIABLE_COMPATIBLE, string.Join(",", compatible));
        }
    }
}
