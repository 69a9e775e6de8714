using System;
using System.ComponentModel;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Validation;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.State
{
    /// <summary>
    /// The Melmedex material state check.
    /// </summary>
    public class MelmedexMaterialStateCheck: IStateIdentifier
    {
        /// <summary>
        /// Check the active material properties for under defined or validation problems
        /// </summary>
        /// <param name="objMaterial"> the material object</param>
        /// <param name="isSupported"> true if the object is a known type for processing</param>
        /// <returns> the identified result or null</returns>
        public IState CheckState(object objMaterial, out bool isSupported)
        {
            isSupported = true;
            String strMessage;

            // Non-materials return null while isSupported stays true. StateCheck skips a null
            // state and moves on to the next checker.
            IMaterial material = objMaterial as IMaterial;
            if (material == null)
            {
                return null;
            }
           
            IMaterialPropertyColl materailPropertyColl = material.MaterialProperties;
            // A collection that holds only an Appearance property counts as having no properties,
            // because Appearance is skipped below anyway.
            if (materailPropertyColl == null || materailPropertyColl.Count == 0
                || (materailPropertyColl.Count == 1 && materailPropertyColl.Get(0).TypeName == "Appearance"))
            {
                strMessage = Message.Format("{0} has no properties defined or active.  Define or unsuppress a material property.", material.DisplayName);
                return new EDState(EnumState.Warning, strMessage);
            }

            // the default is "no state property"
            int applicablePropCount = 0;
            // When this is true, properties the active filter does not support are left out of
            // both the warning and the validation checks.
            bool ignoreRestriction = FilterInformation.FilterMaterialProperties(FilterInformation.ActiveStateFilter);

            // enumerate thru collection
            foreach (IMaterialProperty materialProperty in materailPropertyColl)
            {
                // ignore appearance
                if (materialProperty.TypeName == "Appearance")
                {
                    continue;
                }

                // Filter the states information and the validation based on restriction
                if (ignoreRestriction &&
                    !FilterInformation.IsSupportedMaterialProperty(
                    FilterInformation.ActiveStateFilter, 
                    material, 
                    materialProperty.TypeName, 
                    materialProperty.QualifierColl))
                {
                    continue;
                }

                // Only data matching the property's definition method and behavior, and not
                // suppressed, is checked. An empty method or behavior on the property accepts any
                // data.
                foreach (IMaterialPropertyData materialPropertyData in materialProperty.MaterialPropertyDatas)
                {
                    if (materialPropertyData == null)
                    {
                        continue;
                    }
                                 
                    // if material property definition method is specified, data need
                    // to corresponds
                    if (!String.IsNullOrEmpty(materialProperty.DefinitionMethod) &&
                        materialPropertyData.DefinitionMethod != materialProperty.DefinitionMethod)
                    {
                        continue;
                    }

                    // if material property behaviour is specified, data need
                    // to corresponds
                    if (!String.IsNullOrEmpty(materialProperty.Behavior) &&
                        materialPropertyData.Behavior != materialProperty.Behavior)
                    {
                        continue;
                    }

                    if (materialPropertyData.Suppressed)
                    {
                        continue;
                    }

                    if (materialPropertyData.IsUnderDefined && !materialPropertyData.Suppressed)
                    {
                        // The first under-defined data item ends the check with a Warning, and
                        // validation is not run for it.
                        return new EDState(EnumState.Warning, Locale.UnderDefined(materialPropertyData.TypeName));
                    }

                    // validation message
                    IFixValidation fixValidation;
                    // A failed validation returns UpdateRequired carrying the validation message,
                    // and the remaining data is not checked.
                    if (!Validation.ResultCache.GetValidation(materialPropertyData, material, out strMessage, out fixValidation))
                    {
                        return new EDState(EnumState.UpdateRequired, strMessage);
                    }

                    applicablePropCount++;
                } // loop mp data
            }  // loop mps
            // Reached when every property was skipped, so the material gets the same warning as
            // one with no properties.
            if (applicablePropCount == 0)
            {
                strMessage = Message.Format("{0} has no properties defined or active.  Define or unsuppress a material property.", material.DisplayName);
                return new EDState(EnumState.Warning, strMessage);
            }

           return new EDState(EnumState.OK, string.Empty);
        }
    }
}
