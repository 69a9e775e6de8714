/*
 * Sets up the Definition and Method qualifiers on the Damage Evolution Law data entry of a
 * material. It finds the property, then the entry typed Damage Evolution Law, queried with empty
 * second and third arguments. Both qualifiers are set to Material Property Degradation. The
 * options of Method are reset to exactly Continuum Damage Mechanics and Material Property
 * Degradation.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Core;

    [ImportMigrater("17.0.0.85")]
    public class Migrater17_0_0_85 : IMigrate
    {
        #region Private Constants
        private const string DamageEvolutionLaw = "Damage Evolution Law";
        private const string DefMethod = "Definition";
        private const string Method = "Method";
        private const string MatPropDeg = "Material Property Degradation";
        private const string ContDamMech = "Continuum Damage Mechanics";
        #endregion

        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            IMaterialProperty damEvoLaw = material.GetPropertyByType(DamageEvolutionLaw);

            if (damEvoLaw == null)
                return;

            // Only this single entry is changed, and the method returns without changes when no
            // entry matches.
            IMaterialPropertyData matPropData = damEvoLaw.GetMaterialPropertyDataByType(DamageEvolutionLaw, string.Empty, string.Empty);

            if (matPropData == null)
                return;

            // An existing qualifier is reused, otherwise a blank one is added. In both cases the
            // name and value are overwritten, so an earlier value is replaced.
            QualifierClass qual = (matPropData.GetQualifierByName(DefMethod) ?? matPropData.QualifierColl.AddNew()) as QualifierClass;
            qual.Name = DefMethod;
            qual.Qualification = MatPropDeg;

            QualifierClass qualAct = (matPropData.GetQualifierByName(Method) ?? matPropData.QualifierColl.AddNew()) as QualifierClass;
            qualAct.Name = Method;
            qualAct.Qualification = MatPropDeg;
            // Clearing the options first leaves exactly two options after every run, in the order
            // Continuum Damage Mechanics then Material Property Degradation.
            qualAct.QualificationOptions.Clear();
            qualAct.QualificationOptions.Add(ContDamMech);
            qualAct.QualificationOptions.Add(MatPropDeg);
        }
        #endregion
    }
}
