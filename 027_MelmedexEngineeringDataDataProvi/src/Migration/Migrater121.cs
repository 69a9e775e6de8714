using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider.Attributes;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    [ImportMigrater("12.1.0.7")]
    public class Migrater121 : IMigrate
    {
        #region IMigrate Members

        /// <summary>
        /// Both materials are passed on to every call; how they are changed is decided inside
        /// ProcessRelatedProperties.
        /// </summary>
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            List<string> ptypes = new List<string>();
            List<string> qtypes = new List<string>();
            List<string> stypes = new List<string>();
            List<string> newsources = new List<string>();
            ptypes.Add("Isotropic Elasticity");
            ptypes.Add("Orthotropic Elasticity");
            qtypes.Add(string.Empty);
            qtypes.Add(string.Empty);
            stypes.Add("Isotropic");
            stypes.Add("Orthotropic");
            newsources.Add(string.Empty);
            newsources.Add(string.Empty);
            MigrationUtils.ProcessRelatedProperties(material, masterMaterial, ptypes, qtypes, stypes,newsources, "Elasticity");

            // newsources is not cleared here: its two empty entries from the elasticity group
            // still match the two entries of this group and of the next two groups.
            ptypes.Clear(); qtypes.Clear(); stypes.Clear(); //qualifications are different for each of the properties
            //relative permeability
            ptypes.Add("Relative Permeability");
            ptypes.Add("Relative Permeability (Orthotropic)");
            qtypes.Add(string.Empty);
            qtypes.Add(string.Empty);
            stypes.Add("Isotropic");
            stypes.Add("Orthotropic");
            MigrationUtils.ProcessRelatedProperties(material, masterMaterial, ptypes, qtypes, stypes,newsources, "Relative Permeability");

            //thermoelectrics
            ptypes.Clear(); qtypes.Clear(); stypes.Clear(); //qualifications are different for each of the properties
            ptypes.Add("Seebeck Coefficient");
            ptypes.Add("Orthotropic Seebeck Coefficient");
            qtypes.Add(string.Empty);
            qtypes.Add(string.Empty);
            stypes.Add("Isotropic");
            stypes.Add("Orthotropic");
            MigrationUtils.ProcessRelatedProperties(material, masterMaterial, ptypes, qtypes, stypes, newsources, "Seebeck Coefficient");

            //isotropic hardening
            ptypes.Clear(); qtypes.Clear(); stypes.Clear(); //qualifications are different for each of the properties
            ptypes.Add("Bilinear Isotropic Hardening");
            ptypes.Add("Multilinear Isotropic Hardening");
            qtypes.Add("Bilinear");
            qtypes.Add("Multilinear");
            stypes.Add(string.Empty);
            stypes.Add(string.Empty);
            MigrationUtils.ProcessRelatedProperties(material, masterMaterial, ptypes, qtypes, stypes,newsources, "Isotropic Hardening");

            //kinematic hardening
            ptypes.Clear(); qtypes.Clear(); stypes.Clear(); newsources.Clear(); //qualifications are different for each of the properties
            ptypes.Add("Bilinear Kinematic Hardening");
            ptypes.Add("Multilinear Kinematic Hardening");
            ptypes.Add("Chaboche Kinematic Hardening");
            // The Chaboche name appears twice with the same qualifier; the two entries differ only
            // in their newsources value, so each source variant is passed as its own row.
            ptypes.Add("Chaboche Kinematic Hardening");
            qtypes.Add("Bilinear");
            qtypes.Add("Multilinear");
            qtypes.Add("Chaboche");
            qtypes.Add("Chaboche");
            stypes.Add(string.Empty);
            stypes.Add(string.Empty);
            stypes.Add(string.Empty);
            stypes.Add(string.Empty);
            newsources.Add(string.Empty);
            newsources.Add(string.Empty);
            newsources.Add("MELMEDEX");
            newsources.Add("Samcef");
            MigrationUtils.ProcessRelatedProperties(material, masterMaterial, ptypes, qtypes, stypes, newsources, "Kinematic Hardening");

        }

        #endregion
    }
}
