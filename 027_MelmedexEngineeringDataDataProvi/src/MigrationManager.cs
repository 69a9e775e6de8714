using System;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Provides useful migration methods
    /// </summary>
    internal static class MigrationManager
    {
        /// <summary>
        /// Migrate data with Migrators.
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="metaContainer">Meta Container</param>
        /// <param name="currentVersion">Current Version</param>
        /// <param name="toVersion">Version the Migrate to.</param>
        /// <param name="format">Data foramt</param>
        internal static void MigrateData(object data, object metaContainer, Version currentVersion, Version toVersion, string format)
        {
            // Other data types are ignored. A null metaContainer skips the whole migration,
            // including the elasticity and S-N curve repairs.
            if(data is IMaterial)
            {
                if(metaContainer == null)
                {
                    return;
                }
                // metaContainer is passed on as IMaterial; a non-material container arrives as
                // null.
                MigrateMaterial(data as IMaterial, metaContainer as IMaterial, currentVersion, toVersion, format);
            }
            else if(data is IMaterialColl)
            {
                if(metaContainer == null)
                {
                    return;
                }
                MigrateMaterialColl(data as IMaterialColl, metaContainer as IMaterial, currentVersion, toVersion, format);
            }
        }

        /// <summary>
        /// Migrate material with Migrators.
        /// </summary>
        /// <param name="material">The material to migrate.</param>
        /// <param name="masterMaterial">The master material</param>
        /// <param name="currentVersion">The material's version.</param>
        /// <param name="toVersion">Version the materail should migrate to.</param>
        /// <param name="format">Format of the material data</param>
        internal static void MigrateMaterial(IMaterial material, IMaterial masterMaterial, Version currentVersion, Version toVersion, string format)
        {
            DoGenericMigrateData(material, masterMaterial, currentVersion, toVersion, format, EngineeringDataType.Materials);
            // Extra metadata and entry limits are applied only when migrating to the current
            // version, or when no target is given, which is treated as current.
            if(toVersion == null || toVersion == VersionUtils.CurrentVersion)
            {
                foreach(IMaterialProperty prop in material.MaterialProperties)
                {
                    MaterialClass.SetExtraMetaData(masterMaterial, prop);
                    MigrationAssistant.SetMaxEntriesLimit(prop);
                }
            }
            // These repairs run after the migraters and whatever the target version is.
            ProcessIsotropicElasticity(material);
            ProcessBilinearSNCurve(material);
        }

        /// <summary>
        /// Migrate material coll with Migrators.
        /// </summary>
        /// <param name="materialColl">The materialColl to migrate.</param>
        /// <param name="masterMaterial">The master material</param>
        /// <param name="currentVersion">The material's version.</param>
        /// <param name="toVersion">Version the materail should migrate to.</param>
        /// <param name="format">Format of the material data</param>
        internal static void MigrateMaterialColl(IMaterialColl materialColl, IMaterial masterMaterial, Version currentVersion, Version toVersion, string format)
        {
            foreach(IMaterial material in materialColl)
            {
                MigrateMaterial(material, masterMaterial, currentVersion, toVersion, format);
            }
        }

        /// <summary>
        /// Generic migratin method
        /// </summary>
        /// <param name="data">Data to migrate</param>
        /// <param name="metaContainer">Container for data (if any)</param>
        /// <param name="currentVersion">Version of the data</param>
        /// <param name="toVersion">Version the data should migrate to</param>
        /// <param name="format">Data format</param>
        /// <param name="edDataType">Data Type</param>
        private static void DoGenericMigrateData(object data, object metaContainer, Version currentVersion, Version toVersion, string format, EngineeringDataType edDataType)
        {
            List<MigrationMetaData> allMetaDataList = MigrationLoader.GetMigraterList();
            List<MigrationMetaData> formatMetaDataList = MigrationLoader.GetMigraterList(format);

            int formatMigrationCount = 0;
            bool generalMigraterInvoked = false;

            for(int i = 0; i < allMetaDataList.Count; ++i)
            {
                // A migrater at or below the data's version has already been applied.
                if(allMetaDataList[i].ToVersion <= currentVersion)
                {
                    continue;
                }
                // Lists are sorted, so the first migrater past the target ends the loop.
                if(toVersion != null && allMetaDataList[i].ToVersion > toVersion)
                {
                    break;
                }
                if(!generalMigraterInvoked)
                {
                    // Format migraters between the data's version and the first general step run first.
                    foreach(MigrationMetaData formatMetaData in formatMetaDataList)
                    {
                        if(formatMetaData.ToVersion.CompareTo(currentVersion) > 0 && formatMetaData.ToVersion < allMetaDataList[i].ToVersion)
                        {
                            InvokeMigrater(formatMetaData, edDataType, data, metaContainer);
                        }
                    }
                    generalMigraterInvoked = true;
                }
                InvokeMigrater(allMetaDataList[i], edDataType, data, metaContainer);
                //if there are more than on migrator to run then we need to check if there are any format migrator that needs to be ran.
                if(i < allMetaDataList.Count - 1)
                {
                    for(int formatIndex = formatMigrationCount; formatIndex < formatMetaDataList.Count; formatIndex++)
                    {
                        if(formatMetaDataList[formatIndex].ToVersion < allMetaDataList[i].ToVersion)
                        {
                            continue;
                        }
                        if(toVersion != null && formatMetaDataList[formatIndex].ToVersion > toVersion)
                        {
                            break;
                        }
                        if(formatMetaDataList[formatIndex].ToVersion >= allMetaDataList[i + 1].ToVersion)
                        {
                            // Remembers where to resume so the next general step does not rerun
                            // format migraters.
                            formatMigrationCount = formatIndex;
                            break;
                        }
                        else
                        {
                            InvokeMigrater(formatMetaDataList[formatIndex], edDataType, data, metaContainer);
                        }
                    }
                }
                else
                {
                    for(int formatIndex = formatMigrationCount; formatIndex < formatMetaDataList.Count; formatIndex++)
                    {
                        if(formatMetaDataList[formatIndex].ToVersion < allMetaDataList[i].ToVersion)
                        {
                            continue;
                        }
                        if(toVersion != null && formatMetaDataList[formatIndex].ToVersion > toVersion)
                        {
                            break;
                        }
                        InvokeMigrater(formatMetaDataList[formatIndex], edDataType, data, metaContainer);
                    }
                }
            }
            // With no general step to apply, the format migraters still bring the data up to the target.
            if(!generalMigraterInvoked)
            {
                foreach(MigrationMetaData formatMetaData in formatMetaDataList)
                {
                    if(formatMetaData.ToVersion.CompareTo(currentVersion) > 0 && (toVersion == null || formatMetaData.ToVersion <= toVersion))
                    {
                        InvokeMigrater(formatMetaData, edDataType, data, metaContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Invokes the migrater.
        /// </summary>
        /// <param name="migraterMetaData">The migrater meta data.</param>
        /// <param name="edDataType">The data type.</param>
        /// <param name="data">The data.</param>
        /// <param name="metaContainer">The meta container.</param>
        private static void InvokeMigrater(MigrationMetaData migraterMetaData, EngineeringDataType edDataType, object data, object metaContainer)
        {
            // One new migrater instance per call, so migraters carry no state between runs.
            Interfaces.IMigrate migrater = migraterMetaData.CreateInstance();
            switch(edDataType)
            {
                case EngineeringDataType.Materials:
                    migrater.MigrateMaterial(data as IMaterial, metaContainer as IMaterial);
                    break;
                case EngineeringDataType.Loads:
                    // Only materials are migrated; loads and beams throw.
                    throw new NotImplementedException("Migration of loads is not supported yet.");
                case EngineeringDataType.Beam:
                    throw new NotImplementedException("Migration of beams is not supported yet.");
            }
        }

        /// <summary>
        /// Needed for VERSEC-19023 fix.  In v161 release stiffnessMatrix creates 
        /// an OrderedDictionary: {(1,1).2.3.4...(6,6} causing a cyclical reference by
        /// property data which duplicates the existing list in its DatumColl.<br />
        /// Need to process the TabularData's list by setting back into the OD.
        /// Can't call Table.Set() because the qualifiers' values0 are increasing by one each set
        /// because they are active.
        /// Kept this here even though it was implement as a V170 migration since
        /// this worked fine in v160 and this was resubmit of v160 fix.
        /// </summary>
        private static void ProcessIsotropicElasticity(IMaterial material) 
        {
            // Rewrites each datum of the first variable of the active Isotropic pair back into
            // itself. Materials without this property, data or qualifier are left as they are.
            IMaterialProperty prop = material.GetPropertyByType("Elasticity");
            if(prop == null)
            {
                return;
            }
            IMaterialPropertyData iso = prop.GetMaterialPropertyDataByType(prop.TypeName, String.Empty, "Isotropic");
            if(iso == null)
            {
                return;
            }
            IQualifier qualifier = iso.GetQualifierByName("Derive from");
            if(qualifier == null)
            {
                return;
            }
            string derive = iso.GetQualifierActiveOptionByName("Derive from");
            // With no active option, the Young's Modulus and Poisson's Ratio pair is assumed.
            if(String.IsNullOrEmpty(derive))
            {
                derive = "Young's Modulus and Poisson's Ratio";
            }
            IDataVariable optionVariable = null;
            IDataVariable baseVariable = null;

            // An unknown option leaves both variables null, so nothing is rewritten.
            switch(derive)
            {
                case "Young's Modulus and Poisson's Ratio":
                    optionVariable = iso.GetVariableByType("Young's Modulus");
                    baseVariable = iso.GetVariableByType("Poisson's Ratio");
                    break;
                case "Bulk Modulus and Shear Modulus":
                    optionVariable = iso.GetVariableByType("Bulk Modulus");
                    baseVariable = iso.GetVariableByType("Shear Modulus");
                    break;
                case "Bulk Modulus and Young's Modulus":
                    optionVariable = iso.GetVariableByType("Bulk Modulus");
                    baseVariable = iso.GetVariableByType("Young's Modulus");
                    break;
                case "Bulk Modulus and Poisson's Ratio":
                    optionVariable = iso.GetVariableByType("Bulk Modulus");
                    baseVariable = iso.GetVariableByType("Poisson's Ratio");
                    break;
                case "Shear Modulus and Young's Modulus":
                    optionVariable = iso.GetVariableByType("Shear Modulus");
                    baseVariable = iso.GetVariableByType("Young's Modulus");
                    break;
                case "Shear Modulus and Poisson's Ratio":
                    optionVariable = iso.GetVariableByType("Shear Modulus");
                    baseVariable = iso.GetVariableByType("Poisson's Ratio");
                    break;
            }
            if(optionVariable != null && baseVariable != null)
            {
                IDatumColl datumColl = optionVariable.DatumColl;
                // Only the first variable of the pair is rewritten; the second just has to exist.
                // The last argument is false on every call.
                for(int i = 0; i < datumColl.Count; ++i)
                {
                    IDatum datum = datumColl.Get(i);
                    if(datum != null)
                    {
                        optionVariable.SetDatum((uint)i, datum.Value, datum.Unit, false);
                    }
                }
            }
        }

         /// <summary>
         /// Same repair for the Bilinear S-N curve: the first variable of the active option is
         /// rewritten in place, but all four variables must exist.
         /// </summary>
         private static void ProcessBilinearSNCurve(IMaterial material)
        {
            IMaterialProperty prop = material.GetPropertyByType("S-N Curve");
            if(prop == null)
            {
                return;
            }
            IMaterialPropertyData biLinear = prop.GetMaterialPropertyDataByType(prop.TypeName, "Bilinear", String.Empty);
            if(biLinear == null)
            {
                return;
            }
            IQualifier qualifier = biLinear.GetQualifierByName("Derive from");
            if(qualifier == null)
            {
                return;
            }
            string derive = biLinear.GetQualifierActiveOptionByName("Derive from");
            if(String.IsNullOrEmpty(derive))
            {
                // With no active option, Coefficients and Exponents is assumed.
                derive = "Coefficients and Exponents";
            }
            IDataVariable optionVariable = null;
            IDataVariable baseVariable = null;
            IDataVariable optionVariable1 = null;
            IDataVariable baseVariable1 = null;

            switch(derive)
            {
                case "Coefficients and Exponents":
                    optionVariable = biLinear.GetVariableByType("First Fatigue Strength Coefficient, A");
                    baseVariable = biLinear.GetVariableByType("First Fatigue Strength Exponent, m");
                    optionVariable1 = biLinear.GetVariableByType("Second Fatigue Strength Coefficient, C");
                    baseVariable1 = biLinear.GetVariableByType("Second Fatigue Strength Exponent, r");
                    break;
                case "Transition Point":
                    optionVariable = biLinear.GetVariableByType("Stress Amplitude at Transition Point, Sq");
                    baseVariable = biLinear.GetVariableByType("First Fatigue Strength Exponent, m");
                    optionVariable1 = biLinear.GetVariableByType("Number of Cycles at Transition Point, Nq");
                    baseVariable1 = biLinear.GetVariableByType("Second Fatigue Strength Exponent, r");
                    break;
            }
            if(optionVariable != null && baseVariable != null && optionVariable1 != null && baseVariable1 != null)
            {
                IDatumColl datumColl = optionVariable.DatumColl;
                for(int i = 0; i < datumColl.Count; ++i)
                {
                    IDatum datum = datumColl.Get(i);
                    if(datum != null)
                    {
                        optionVariable.SetDatum((uint)i, datum.Value, datum.Unit, false);
                    }
                }
            }
        }
  

    }
}
