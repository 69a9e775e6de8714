using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    /// Utility Methods for Migrating Processing
    internal static class MigrationUtils
    {
        /// <summary>
        /// Processes multiple sets of properties for migration, this applies mainly to complex properties like Stress and Strain
        /// </summary>
        /// <param name="material">Material being used in migration</param>
        /// <param name="masterMaterial">Master Material for including values</param>
        /// <param name="oldPropNames">List of old property names</param>
        /// <param name="newDefinitions">List of definitions for new properties</param>
        /// <param name="newBehaviors">List of behaviors for new properties</param>
        /// <param name="newSources">List of sources for new properties</param> 
        /// <param name="newPropName">Type Name of the new property</param>
        internal static void ProcessRelatedProperties(IMaterial material, IMaterial masterMaterial, List<string> oldPropNames, List<string> newDefinitions, List<string> newBehaviors, List<string> newSources, string newPropName)
        {   
            // Dictionary that holds all old property datas organized by the property type
            Dictionary<string, List<IMaterialPropertyData>> oldPropDatas = new Dictionary<string, List<IMaterialPropertyData>>();

            // Setup strings to hold information from old property datas such as behavior and definition
            string oldPropDefinitionMethod = "";
            // These two end up holding the definition and behavior of the last unsuppressed old
            // data seen, in list order; they stay empty if every old data is suppressed.
            string oldPropBehavior = "";

            // First pass: take every old property off the material and gather its datas by old
            // name, so the second pass can rebuild them under the new property.
            for (int i = 0; i < oldPropNames.Count; i++)
            {   
                // List to hold old property datas
                List<IMaterialPropertyData> sourcePropDataList = new List<IMaterialPropertyData>();

                // Get old material property for this property type
                IMaterialProperty sourceProp = material.GetPropertyByType(oldPropNames[i]);

                // If this material does not have this property, move on
                if (sourceProp == null)
                {   
                    //Attempt to add to dictionary
                    if (!oldPropDatas.ContainsKey(oldPropNames[i]))
                    {
                        // A missing old property still gets an empty entry, so the second pass
                        // finds a list for every name and simply does nothing for it.
                        oldPropDatas.Add(oldPropNames[i], sourcePropDataList);
                    }
                    continue;
                }
                
                // Remove old material property
                material.MaterialProperties.Remove(sourceProp);
                
                // Get material property datas of material property
                foreach (IMaterialPropertyData srcPropData in sourceProp.MaterialPropertyDatas)
                {   
                    // Add old property data to the list for this sub type of property
                    sourcePropDataList.Add(srcPropData);

                    // Get suppress qualifier
                    var suppressedQualifier = srcPropData.QualifierColl.GetByName("Suppressed");

                    // If data not suppressed set strings that contains information related to old property
                    if (suppressedQualifier == null || suppressedQualifier.Qualification != "true")
                    {   
                        // The four lists are read by the same index, so newDefinitions,
                        // newBehaviors and newSources must be at least as long as oldPropNames.
                        oldPropDefinitionMethod = newDefinitions[i];
                        oldPropBehavior = newBehaviors[i];
                    }
                }

                //Attempt to add to dictionary
                if (!oldPropDatas.ContainsKey(oldPropNames[i]))
                {
                    // A repeated old name keeps only the first list; a later duplicate's property
                    // is still removed, but its datas are dropped.
                    oldPropDatas.Add(oldPropNames[i], sourcePropDataList);
                }
            }

            // Property to hold new material property
            IMaterialProperty dstProp = material.GetPropertyByType(newPropName);

            // Process each old property list and process them together
            for (int j = 0; j < oldPropNames.Count; j++)
            {
                // Get current property data related to this subtype
                List<IMaterialPropertyData> sourceProps = new List<IMaterialPropertyData>();
                // Every old name was added to the dictionary in the first pass, so this lookup
                // always finds a list.
                oldPropDatas.TryGetValue(oldPropNames[j], out sourceProps);
                
                // Process each property data
                foreach (IMaterialPropertyData srcPropData in sourceProps)
                {
                    // Attempt to get new material property if it wasn't already created
                    if (dstProp == null)
                    {
                        // The new property is only included when there is at least one old data to
                        // move, so a material with none of the old properties gets no new one.
                        dstProp = material.IncludeProperty(masterMaterial, newPropName, oldPropDefinitionMethod, oldPropBehavior, false);
                    }
                    
                    // Determine name of new type of property data
                    string newMatPropDataName = ( srcPropData.TypeName == oldPropNames[j]) ? dstProp.TypeName : srcPropData.TypeName;
                    // Process property data and move it to new property
                    ProcessRelatedPropertyDatas(masterMaterial, dstProp, newMatPropDataName, srcPropData,  newDefinitions[j], newBehaviors[j], newSources[j]);

                }
            }
        }

        /// <summary>
        /// Processing of Material Property Datas, this moves them from old materail properties to new ones details are in comments
        /// </summary>
        /// <param name="masterMaterial">Master Material for including values</param>
        /// <param name="newMatProp">New material property</param>
        /// <param name="newMatPropDataName">Name of new property data</param>
        /// <param name="matPropData">Property data being moved</param>
        /// <param name="DefinitioMethod">Definition of new property data</param>
        /// <param name="Behavior">Behavior of new property data</param>
        /// <param name="Source">Source of new property data</param>
        private static void ProcessRelatedPropertyDatas(IMaterial masterMaterial, IMaterialProperty newMatProp, string newMatPropDataName, IMaterialPropertyData matPropData, string DefinitioMethod, string Behavior, string Source)
        {
            // Create temp qualifier collection with ONLY "definition" and "behavior" for target qualifier collection compare
            var tempNewMatPropQualifiers = QualifierCollHelper.CreateQualifierColl(DefinitioMethod, Behavior);
            
            // If a source is specified we need to add it
            if (!string.IsNullOrEmpty(Source))
            {
                // Adding the source to the temporary collection makes it part of the match, so
                // only datas tagged with this source are found.
                var sourceQualifier = tempNewMatPropQualifiers.AddNew();
                (sourceQualifier as QualifierClass).Name = "source";
                (sourceQualifier as QualifierClass).Qualification = Source;
            }
            
            // Try to get data in quiestion
            IMaterialPropertyData newMatPropData = newMatProp.GetMaterialPropertyDataByQualifier(newMatPropDataName, tempNewMatPropQualifiers);

            // If datad was NOT found then create property data using the Master material
            if (newMatPropData == null)
            {
                // When the new property has no matching data yet, one is cloned from the master
                // material, found under the new data name with the same qualifiers.
                IMaterialProperty srcMasterMatProp = masterMaterial.MaterialProperties.GetByType(newMatPropDataName);
                if (srcMasterMatProp != null)
                {
                    IMaterialPropertyData srcMasterMatPropData = srcMasterMatProp.GetMaterialPropertyDataByQualifier(newMatPropDataName, tempNewMatPropQualifiers);
                    if (srcMasterMatPropData != null)
                    {
                        newMatPropData = newMatProp.MaterialPropertyDatas.AddNew() as IMaterialPropertyData;
                        newMatPropData.Clone(srcMasterMatPropData);
                    }
                }
            }
            
            //If material property data NOT found return because there is nothing to do
            if (newMatPropData == null)
            {
                // With no match in either the material or the master, the old data's values are
                // left out of the new property.
                return;
            }

            // Iterate over the old data and use it to replace the new material property data
            List<IDataVariable> varsToRemove = new List<IDataVariable>();
            // Only the variables the new data already has are filled in; old variables with no
            // counterpart there are not carried over.
            foreach (IDataVariable srcVar in newMatPropData.Variables)
            {
                // if have this variable type then find it and clone it over.
                IDataVariable srcMatPropDataVar = matPropData.Variables.GetByType(srcVar.TypeName);
                if (srcMatPropDataVar == null)
                {
                    // Variables are removed after the loop, because removing them during it would
                    // change the collection being walked.
                    varsToRemove.Add(srcVar);
                    continue;
                }
                // Iterate over the variables datums and clone the values to the new material property data
                for (int j = 0; j < srcMatPropDataVar.DatumColl.Count; j++)
                {
                    IDatum srcDatum = srcMatPropDataVar.DatumColl.Get(j);
                    // Datum values are written by index, keeping the order and units of the old
                    // variable.
                    srcVar.SetDatum((uint)j, srcDatum.Value, srcDatum.Unit, false);
                }
            }

            foreach (var varToRemove in varsToRemove)
            {
                newMatPropData.RemoveVariable(varToRemove);
            }
               
            // Set suppressed state based on old qualifier
            var oldSuppressQualifier = matPropData.QualifierColl.GetByName("Suppressed");
            if (oldSuppressQualifier != null)
            {
                var newSuppressQualifier = newMatPropData.QualifierColl.AddNew();
                var newQSuppressed = newSuppressQualifier as QualifierClass;
                newQSuppressed.Name = oldSuppressQualifier.Name;
                newQSuppressed.Qualification = oldSuppressQualifier.Qualification;
                // A suppressed data whose definition and behavior match the property's own is
                // treated as the property's main data.
                if (newQSuppressed.Qualification == "true" && (newMatProp.DefinitionMethod == newMatPropData.DefinitionMethod && newMatProp.Behavior == newMatPropData.Behavior))
                {
                    var newPropSuppressed = newMatProp.QualifierColl.AddNew() as QualifierClass;
                    newPropSuppressed.Name = oldSuppressQualifier.Name;
                    newPropSuppressed.Qualification = oldSuppressQualifier.Qualification;
                }
            }
        }

        /// <summary>
        /// Sets the source qualifier of a property with the given definition, and of each of its property datas
        /// with that definition, adding the qualifier where it is missing
        /// </summary>
        /// <param name="material">Material being used in migration</param>
        /// <param name="propertyName">Type Name of the property</param>
        /// <param name="definition">Definition the property and its datas must have</param>
        /// <param name="sourceName">Value of the source qualifier</param>
        internal static void AddOrReplaceSourceQualifier(IMaterial material, string propertyName, string definition, string sourceName)
        {
            // Nothing changes unless the property exists and its definition matches exactly.
            IMaterialProperty property = material.GetPropertyByType(propertyName);
            if (property == null || property.DefinitionMethod != definition)
            {
                return;
            }

            // Source qualifier of the property itself
            var propSourceQualifier = property.QualifierColl.GetByName("source");
            if (propSourceQualifier != null)
            {
                (propSourceQualifier as QualifierClass).Qualification = sourceName;
            }
            else
            {
                var newPropSource = property.QualifierColl.AddNew() as QualifierClass;
                newPropSource.Name = "source";
                newPropSource.Qualification = sourceName;
            }

            // Source qualifier of the property datas with the same definition
            foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
            {
                // Only datas that share the given definition get the source; the others keep what
                // they have.
                if (propData.DefinitionMethod != definition)
                {
                    continue;
                }

                var dataSourceQualifier = propData.QualifierColl.GetByName("source");
                if (dataSourceQualifier != null)
                {
                    (dataSourceQualifier as QualifierClass).Qualification = sourceName;
                }
                else
                {
                    var newDataSource = propData.QualifierColl.AddNew() as QualifierClass;
                    newDataSource.Name = "source";
                    newDataSource.Qualification = sourceName;
                }
            }
        }
    }
}
