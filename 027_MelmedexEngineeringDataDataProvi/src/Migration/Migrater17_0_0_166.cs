/*
 * Walks the Strain Limits, Stress Limits, Puck Constants and Elasticity properties of a material
 * and passes each data entry that is not anisotropic to SetFieldVariableQualifiers. SetQualifier
 * finds a qualifier on an entry by name or creates one. It places names listed by
 * QualifierCollClass.GetHiddenQualifierNames in the entry's hidden qualifier collection and all
 * other names in the visible one.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;

    using Melviren.TabularData;

    [ImportMigrater("17.0.0.169")]
    public partial class Migrater17_0_0_166 : IMigrate
    {
        public const string FIELD_VARIABLE_COMPATIBLE = "Field Variable Compatible";
        public const string FIELD_VARIABLE_DEFAULT_VALUES = "Field Variable Default Values";
        public const string SHEAR_ANGLE = "Shear Angle";
        public const string DEGRADATION_FACTOR = "Degradation Factor";
        public const string TEMPERATURE = "Temperature";
        public const string FIELD_VARIABLE_Temperature = "Field Variable Temperature";
        public const string FIELD_VARIABLE_Shear_Angle = "Field Variable _FVShearAngle";
        public const string FIELD_VARIABLE_Degradation_Factor = "Field Variable _FVDegradationFactor";
        public const string STRESS_LIMITS = "Stress Limits";
        public const string STRAIN_LIMITS = "Strain Limits";
        public const string PUCK_CONSTANTS = "Puck Constants";
        public const string ELASTICITY = "Elasticity";

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            // The properties are processed in list order, and a property type the material lacks
            // is skipped.
            List<string> materialsPropNames = new List<string>() { STRAIN_LIMITS, STRESS_LIMITS, PUCK_CONSTANTS, ELASTICITY };

            foreach (string str in materialsPropNames)
            {
                MaterialPropertyClass mp = material.GetPropertyByType(str) as MaterialPropertyClass;
                if (mp == null)
                    continue;

                // The foreach casts each entry to MaterialPropertyDataClass, so an entry of an
                // unrelated type would raise an InvalidCastException here.
                foreach (MaterialPropertyDataClass matPropData in mp.MaterialPropertyDatas)
                {
                    if (matPropData == null)
                        continue;

                    // Skip if matPropData is Anisotropic
                    if (matPropData.Behavior == Constants.BehaviorType.Anisotropic)
                        continue;

                    SetFieldVariableQualifiers(matPropData);
                }
            }
        }

        private static void SetQualifier(IMaterialPropertyData matPropData, string name, string value)
        {
            // The as cast makes a qualifier of another class count as missing, so a new one is
            // added for it.
            QualifierClass qualifier = matPropData.GetQualifierByName(name) as QualifierClass;
            if (qualifier == null)
            {
                // The hidden-name list decides the collection: a name in it goes to
                // HiddenQualifierColl, which is reached through a cast to
                // MaterialPropertyDataClass, and any other name goes to the visible QualifierColl.
                if (QualifierCollClass.GetHiddenQualifierNames().Contains(name))
                    qualifier = ((matPropData as MaterialPropertyDataClass).HiddenQualifierColl.AddNew()) as QualifierClass;
                else
                    qualifier = matPropData.QualifierColl.AddNew() as QualifierClass;
            }

            // The name and value are written together only when the names differ, as for a freshly
            // added qualifier. A qualifier that already carries this name keeps its current
            // Qualification.
            if(qualifier.Name!= name)
            {
                qualifier.Name = name;
                qualifier.Qualification = value;
            }
        }
    }
}
