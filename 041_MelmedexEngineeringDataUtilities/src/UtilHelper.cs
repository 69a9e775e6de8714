using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// Helpers for affix settings, merging master materials and cloning materials while keeping
    /// their transfer identifiers.
    /// </summary>
    public class UtilHelper
    {
        public const string PREFIX = "prefix";
        public const string POSTFIX = "postfix";
        public const string SUFFIX = "suffix";
        public const string NONE = "none";
        public const string HIDE = "hide";

        /// <summary>
        /// The check is case-sensitive, unlike the Is... helpers below, so "Prefix" fails here but
        /// passes IsPrefix.
        /// </summary>
        public static bool IsValidAffix(string affix)
        {
            switch (affix)
            {
                case PREFIX:
                case POSTFIX:
                case SUFFIX:
                case NONE:
                case HIDE:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsPrefix(string affix)
        {
            // A null affix never matches, because string.Compare puts null before any non-null
            // string.
            return (string.Compare(affix, PREFIX, true) == 0);
        }

        public static bool IsPostfix(string affix)
        {
            return (string.Compare(affix, POSTFIX, true) == 0);
        }

        public static bool IsSuffix(string affix)
        {
            return (string.Compare(affix, SUFFIX, true) == 0);
        }

        public static bool IsNoneOrHide(string affix)
        {
            return ((string.Compare(affix, NONE, true) == 0) || (string.Compare(affix, HIDE, true) == 0));
        }

        /// <summary>
        /// Two null affixes compare as equal here, since string.Compare treats two nulls as the
        /// same.
        /// </summary>
        public static bool AreAffixSame(string affix1, string affix2)
        {
            return (string.Compare(affix1, affix2, true) == 0);
        }

        public static bool IsPostfixOrSuffix(string affix)
        {
            return (string.Compare(affix, POSTFIX, true) == 0 || string.Compare(affix, SUFFIX, true) == 0);
        }

        public static string GetDefinitionAffixForMaterialProperty(IMaterialProperty matProp)
        {
            return GetDefinitionAffixForMaterialProperty(matProp, matProp.DefinitionMethod, matProp.Behavior);
        }

        /// <summary>
        /// An exact type and qualifier match wins; only after that does the first data with the
        /// same definition method and behavior, ignoring case, supply the affix.
        /// </summary>
        public static string GetDefinitionAffixForMaterialProperty(IMaterialProperty matProp, string definitionMethod, string behavior)
        {
            IMaterialPropertyData matPropData;

            // The lookup uses the property's own qualifiers, not the definitionMethod and behavior
            // passed in, so those two only matter for the fallback loop.
            matPropData = matProp.GetMaterialPropertyDataByQualifier(matProp.TypeName, matProp.QualifierColl);
            if (matPropData != null)
            {
                return matPropData.DefinitionAffix;
            }

            foreach (IMaterialPropertyData matPropDataItr in matProp.MaterialPropertyDatas)
            {
                if (string.Compare(definitionMethod, matPropDataItr.DefinitionMethod, true) == 0 &&
                    string.Compare(behavior, matPropDataItr.Behavior, true) == 0)
                {
                    return matPropDataItr.DefinitionAffix;
                }
            }

            // This throws when neither lookup finds a match, so callers never get a null affix
            // back.
            throw new Exception("Could not determine the Definition Affix for Material Property : " + definitionMethod + " " + behavior);
        }

        /// <summary>
        /// Builds a new material from a clone of masterMaterial and adds whatever otherMaster has
        /// that the clone lacks, so masterMaterial itself is left unchanged.
        /// </summary>
        public static IMaterial MergeMasterMaterials(IMaterial masterMaterial, IMaterial otherMaster, Dictionary<string, string> metaGloss = null)
        {
            IMaterial newMasterMaterial = new MaterialClass();
            newMasterMaterial.Clone(masterMaterial);


            foreach (IMaterialProperty otherMatProp in otherMaster.MaterialProperties)
            {
                // Properties are matched on otherMatProp.Name via GetByType, and only a property
                // with no match is added whole.
                IMaterialProperty origMatProp = newMasterMaterial.MaterialProperties.GetByType(otherMatProp.Name);
                if (origMatProp == null)
                {
                    // if this material is not in the original model, simply add it
                    newMasterMaterial.MaterialProperties.Add(otherMatProp);
                }
                else
                {
                    // For a property both materials share, each data table from otherMaster is
                    // added only when no table with an equal MaterialPropertyKey already exists,
                    // so existing data is never replaced.
                    foreach (IVariableTable otherMatPropData in otherMatProp.MaterialPropertyDatas)    // <table> : temperature dependent properties
                    {
                        bool dataExist = false;
                        foreach (IVariableTable origMatPropData in origMatProp.MaterialPropertyDatas)
                        {
                            if (new MaterialPropertyKey(origMatPropData) ==
                                new MaterialPropertyKey(otherMatPropData))
                            {
                                // existing
                                dataExist = true;
                                break;
                            }
                        }

                        if (!dataExist)
                        {
                            origMatProp.MaterialPropertyDatas.Add(otherMatPropData);
                        }
                    }
                }
            }

            // A null metaGloss skips the glossary step, and the merged material is still returned.
            if (metaGloss != null)
            {
                // add meta glossary info if it's not already there
                foreach (IMaterialProperty matProp in newMasterMaterial.MaterialProperties)
                {
                    // The Contains check keeps repeated merges from appending the same glossary
                    // text twice.
                    if (metaGloss.ContainsKey(matProp.TypeName) && (!matProp.Glossary.Contains(metaGloss[matProp.TypeName])))
                    {
                        matProp.Glossary += metaGloss[matProp.TypeName];
                    }

                    // The same glossary rule applies to each data table and then to each variable,
                    // each looked up by its own TypeName.
                    foreach (IVariableTable matPropData in matProp.MaterialPropertyDatas)
                    {
                        if (metaGloss.ContainsKey(matPropData.TypeName) && (!matPropData.Glossary.Contains(metaGloss[matPropData.TypeName])))
                        {
                            matPropData.Glossary += metaGloss[matPropData.TypeName];
                        }

                        foreach (IMaterialVariable matPropVar in matPropData.Variables)
                        {
                            if (metaGloss.ContainsKey(matPropVar.TypeName) && (!matPropVar.Glossary.Contains(metaGloss[matPropVar.TypeName])))
                            {
                                matPropVar.Glossary += metaGloss[matPropVar.TypeName];
                            }
                        }
                    }
                }
            }

            return newMasterMaterial;
        }


        /// <summary>
        /// Clone the specified MELMEDEX Material.  Should be used only when cloning a Material that has been changed and saved 
        /// thereby making the .DataTransferID a null value.
        /// </summary>
        /// <param name="material"></param>
        /// <param name="otherMaterial"></param>
        public static void CloneMaterialWithDataTransferID(IMaterial material, IMaterial otherMaterial)
        {
            // CloneMaterial resets the transfer IDs, so the DataTransferID has to be copied after
            // the clone, not before.
            UtilHelper.CloneMaterial(material, otherMaterial);

            // New IMaterial only
            material.DataTransferID = otherMaterial.DataTransferID;
        }


        /// <summary>
        /// Same as <code>CloneMaterial(Material, Material)</code> then adds a previousTransferId to
        /// the material and also to the otherMaterial.  Both materials will have a new TransferID.
        /// The original transferID will be added to the previousTransferIDs collection.
        /// </summary>
        /// <param name="material"></param>
        /// <param name="otherMaterial"></param>
        public static void CloneMaterialWithPreviousTransferID(IMaterial material, IMaterial otherMaterial)
        {
            UtilHelper.CloneMaterial(material, otherMaterial);

            // Now that both materials are identical, add a previous transferId to
            // the material and also to the otherMaterial.  Both materials will have
            // a new TransferID.  The original transferID will be added to the
            // previousTransferIDs collection.
            material.AddPreviousTransferId(otherMaterial.DataTransferID);

            // Only a MaterialClass instance exposes ResetDataTransferID, so any other IMaterial
            // keeps its DataTransferID unchanged.
            var otherMat = otherMaterial as MaterialClass;
            if (otherMat != null)
            {
                // The old ID has to be recorded before the reset, because the reset replaces the
                // value this line reads.
                otherMat.AddPreviousTransferId(otherMaterial.DataTransferID);
                otherMat.ResetDataTransferID();
            }
        }

        /// <summary>
        /// Copies otherMaterial into material and then rebuilds the previous transfer ID list from
        /// otherMaterial in the same order.
        /// </summary>
        private static void CloneMaterial(IMaterial material, IMaterial otherMaterial)
        {
            material.Clone(otherMaterial);

            // This call removes all previous TransfeIds cloned from the data source.
            material.ResetPreviousTransferIds();

            // The count is read on every pass, so otherMaterial must not change during the loop.
            for (int i = 0; i < otherMaterial.GetPreviousTransferIDsCount(); i++)
            {
                material.AddPreviousTransferId(otherMaterial.GetPreviousTransferID(i));
            }
        }

        /// <summary>
        /// Get the visibility status for CTE Reference Temperature parameter. This parameter visible when there are 
        /// more than 1 data points at default zero strain reference temperature in Coefficient of Thermal Expansion. 
        /// </summary>
        /// <param name="matlProp"></param>
        /// <param name="qualifierColl"></param>
        /// <returns>The visibility status for CTE Reference Temperature</returns>
        public static bool IsZeroThermalStrainRefTVisible(IMaterialProperty matlProp, IQualifierColl qualifierColl)
        {
            IVariableTable variableTable = matlProp.MaterialPropertyDatas.GetByQualifier("Coefficient of Thermal Expansion",
                                                                                        qualifierColl, true, true);
            // A null return from GetByQualifier would throw here, so the Coefficient of Thermal
            // Expansion data must exist for these qualifiers.
            return (variableTable.RowsCount > 1);
        }
    }
}
