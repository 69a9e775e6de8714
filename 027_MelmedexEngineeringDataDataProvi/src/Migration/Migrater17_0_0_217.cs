/*
 * Reshapes the qualifiers of each Damage Evolution Law data entry. A Table qualifier receives the
 * entry's DefinitionMethod. An Active Table qualifier receives the active Method option and a copy
 * of the Method options. After that, the Method qualifier is removed and DefinitionMethod is
 * cleared. This order matters, because both new qualifiers read the values that the last two steps
 * discard.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Core;

    [ImportMigrater("17.0.0.217")]
    public class Migrater17_0_0_217 : IMigrate
    {
        #region Private Constants
        private const string DamageEvolutionLaw = "Damage Evolution Law";
        private const string DefMethod = "Definition";
        private const string Table = "Table";
        private const string Method = "Method";
        private const string ActiveTable = "Active Table";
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

            // Unlike the other Damage Evolution Law step, this one changes every data entry of the
            // property.
            foreach (IMaterialPropertyData matPropData in damEvoLaw.MaterialPropertyDatas)
            {
                // Each add is guarded by name, so an entry that already has Table or Active Table
                // keeps the existing qualifier.
                if (matPropData.GetQualifierByName(Table) == null)
                {
                    QualifierClass qTab = matPropData.QualifierColl.AddNew() as QualifierClass;
                    qTab.Name = Table;
                    qTab.Qualification = matPropData.DefinitionMethod;
                }
                if (matPropData.GetQualifierByName(ActiveTable) == null)
                {
                    QualifierClass qActTab = matPropData.QualifierColl.AddNew() as QualifierClass;
                    qActTab.Name = ActiveTable;
                    // This reads Method's active option before Method is removed below, so Active
                    // Table keeps the chosen value.
                    qActTab.Qualification = matPropData.GetQualifierActiveOptionByName(Method);
                    var qMethod = matPropData.GetQualifierByName(Method);
                    // The options are copied one by one in their existing order, and only when a
                    // Method qualifier exists.
                    if (qMethod != null)
                        foreach (string str in qMethod.QualificationOptions)
                            qActTab.QualificationOptions.Add(str);
                }
                // This and the next line run on every entry whether or not the qualifiers above
                // were added, so each entry ends without Method and with an empty
                // DefinitionMethod.
                matPropData.QualifierColl.Remove(matPropData.GetQualifierByName(Method));
                matPropData.DefinitionMethod = "";
            }
        }
        #endregion
    }
}
