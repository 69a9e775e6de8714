using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider.Attributes;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    /// <summary>
    /// This migrater handles version 13.0 material migration
    /// </summary>

    [ImportMigrater("13.0.0.0")]
    public class Migrater130 : IMigrate
    {
        #region IMigrate Members

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            // Tags the Chaboche kinematic hardening data with the Samcef source qualifier, adding
            // the qualifier or replacing an existing one.
            MigrationUtils.AddOrReplaceSourceQualifier(material, "Kinematic Hardening", "Chaboche", "Samcef");
        }
        #endregion
    }
}
