using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    [ImportMigrater("14.5.0.245")]
    public class Migrater14_5_0_245 : IMigrate
    {
        /// <summary>
        /// Thirteen creep model names; each is used both as the property type and as the data type
        /// when looking up the table.
        /// </summary>
        private List<string> creepPropNames = new List<string>() { "Strain Hardening", "Time Hardening", "Generalized Exponential", "Generalized Graham", "Generalized Blackburn", "Modified Time Hardening", "Modified Strain Hardening", "Generalized Garofalo", "Exponential Form", "Norton", "Combined Time Hardening", "Rational Polynomial", "Generalized Time Hardening" };

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            foreach (string propName in creepPropNames)
            {
                var prop = material.GetPropertyByType(propName);
                if (prop != null)
                {
                    var dataObject = prop.GetMaterialPropertyDataByType(propName, string.Empty, string.Empty);
                    if (dataObject != null)
                    {
                        if (dataObject.QualifierColl != null)
                        {
                            var qual = dataObject.QualifierColl.GetByName("Reference Length Unit");
                            if (qual != null)
                            {
                                string unit = qual.Qualification;
                                // The old qualifier is removed before the new one is added, so a
                                // table never holds both and a second run finds nothing to
                                // convert.
                                dataObject.QualifierColl.Remove(qual);
                                // Maps a length unit to its four-unit set, e.g. "mm" becomes "mm,
                                // s, K, tonne mm s^-2"; any unlisted unit, including an empty one,
                                // falls back to the metre set.
                                switch (unit)
                                {
                                    case "m":
                                        unit = "m, s, K, N";
                                        break;
                                    case "cm":
                                        unit = "cm, s, K, dyne";
                                        break;
                                    case "mm":
                                        unit = "mm, s, K, tonne mm s^-2";
                                        break;
                                    case "um":
                                        unit = "um, s, K, uN";
                                        break;
                                    case "ft":
                                        unit = "ft, s, R, slug ft s^-2";
                                        break;
                                    case "in":
                                        unit = "in, s, R, slinch in s^-2";
                                        break;
                                    default:
                                        unit = "m, s, K, N";
                                        break;
                                }
                                IQualifier newQual = dataObject.QualifierColl.AddNew();
                                ((Core.QualifierClass)newQual).Name = "Reference Units (Length, Time, Temperature, Force)";
                                ((Core.QualifierClass)newQual).Qualification = unit;
                            }

                        }
                    }
                }
            }
        }
    }
}
