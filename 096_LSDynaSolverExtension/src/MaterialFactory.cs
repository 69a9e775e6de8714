/*
 * Turns an engineering-data material into a solver material keyword object, mechanical or thermal.
 * It classifies the material, matches that against static prototype tables, then calls the
 * creation delegate registered under the matched name. The mechanical and thermal sides each keep
 * a prototype dictionary and a delegate dictionary with shared keys, and all four must be set
 * through the internal setters before any lookup. GetKeyWordMaterials gives the classification
 * that every classifying mechanical method queries, while the thermal path uses only the
 * elasticity type. Mechanical lookups that find nothing throw MaterialException; thermal lookups
 * fall back to an isotropic thermal keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    internal static class MaterialFactory
    {
        private static Dictionary<string, IMaterialKeyWord> _materials;
        private static Dictionary<string, MaterialDelegate> _factories;
        public static Dictionary<string, IMaterialKeyWord> MaterialDictionary { get => _materials; internal set => _materials = value; }
        public static Dictionary<string, MaterialDelegate> Factory { get => _factories; internal set => _factories = value; }

        private static Dictionary<string, IThermalMaterialKeyWord> _thermalmaterials;
        private static Dictionary<string, ThermalMaterialDelegate> _thermalfactories;
        public static Dictionary<string, IThermalMaterialKeyWord> ThermalMaterialDictionary { get => _thermalmaterials; internal set => _thermalmaterials = value; }
        public static Dictionary<string, ThermalMaterialDelegate> ThermalFactory { get => _thermalfactories; internal set => _thermalfactories = value; }

        public static IMaterialKeyWord CreateMaterial(IMaterial material)
        {
            // Only the first candidate is tried. If its name has no delegate, the method throws
            // the unsupported-definition exception rather than trying later candidates.
            List<string> materialOptions = GetKeyWordMaterials(material).ToList();
            if (materialOptions.Any())
            {
                string desiredMaterial = materialOptions.First();
                if (_factories.ContainsKey(desiredMaterial))
                {
                    try
                    {
                        return _factories[desiredMaterial](material);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        var solverCommand = Resources.Controller.LSDynaSolverExtension.ID_UnsupportedMaterialDefinitionError;
                        throw new MaterialException(material, solverCommand);
                    }

                }
            }
            var command = Resources.Controller.LSDynaSolverExtension.ID_UnsupportedMaterialDefinitionError;
            throw new MaterialException(material, command);
        }

        public static IMaterialKeyWord CreateCompositeMaterial(IMaterial material, string damageModel = "Enhanced Composite Damage")
        {
            List<string> materialOptions = GetKeyWordMaterials(material).ToList();
            if (materialOptions.Any())
            {
                // Any damageModel other than the fabric string selects the enhanced damage
                // keyword. For example, "Laminated Composite Fabric" with candidates
                // *MAT_ENHANCED_COMPOSITE_DAMAGE and *MAT_LAMINATED_COMPOSITE_FABRIC returns the
                // fabric keyword.
                string compositeDamage = "*MAT_ENHANCED_COMPOSITE_DAMAGE";
                if (damageModel == "Laminated Composite Fabric")
                {
                    compositeDamage = "*MAT_LAMINATED_COMPOSITE_FABRIC";
                }

                // FirstOrDefault yields null when the preferred name is not a candidate, and the
                // IsNullOrEmpty test catches that before the dictionary lookup. The code then
                // falls back to the first candidate, as in CreateMaterial.
                var desiredMaterial = materialOptions.FirstOrDefault(o => o == compositeDamage);
                if(!String.IsNullOrEmpty(desiredMaterial) && _factories.ContainsKey(desiredMaterial))
                {
                    return _factories[desiredMaterial](material);
                }
                desiredMaterial = materialOptions.First();
                if (_factories.ContainsKey(desiredMaterial))
                {
                    return _factories[desiredMaterial](material);
                }
            }
            var command = Resources.Controller.LSDynaSolverExtension.ID_UnsupportedMaterialDefinitionError;
            throw new MaterialException(material, command);
        }

        /// <summary>
        /// Returns the prototype stored in the table instead of building one through a delegate, so
        /// repeated calls for the same classification return the same object. An unmatched material
        /// throws MaterialException with no command.
        /// </summary>
        public static IMaterialKeyWord GetMaterialInstance(IMaterial material)
        {
            List<string> materialOptions = GetKeyWordMaterials(material).ToList();
            if (materialOptions.Any())
            {
                string desiredMaterial = materialOptions.First();
                if (_materials.ContainsKey(desiredMaterial))
                {
                    return _materials[desiredMaterial];
                }
            }
            throw new MaterialException(material);
        }

        /// <summary>
        /// Derives four criteria (deviatoric behavior, strength model, plasticity method and EOS
        /// presence) and returns the names of the prototypes that match all of them exactly.
        /// </summary>
        private static IEnumerable<string> GetKeyWordMaterials(IMaterial material)
        {
            string deviatoriq = "";
            string strength = "";
            string plasticitymethod = "";
            bool hasEos = false;            
            if (material.IsElastic())
            {
                deviatoriq = material.GetElasticityType();
                if (material.IsPlastic())
                {
                    strength = material.GetPlasticityType();
                    plasticitymethod = material.GetPlasticityMethod();
                }
            }
            // A non-elastic material starts as Isotropic and keeps that only if it is partially
            // deviatoric elastic; otherwise the behavior is cleared to empty.
            if (!material.IsElastic())
            {
                deviatoriq = "Isotropic";
                if (material.IsPlastic())
                {
                    strength = material.GetPlasticityType();
                    plasticitymethod = material.GetPlasticityMethod();
                }
                if (!material.IsPartiallyDeviatoricElastic())
                {
                    deviatoriq = "";
                }
            }
            // The following checks run in order and each overwrites deviatoriq, so the last one
            // that applies wins. For example, a material that is both foam and concrete gets its
            // concrete type. Strength and plasticity method are not reset, so a plastic foam still
            // carries its plasticity type.
            if (material.IsHyperElastic())
            {
                deviatoriq = material.GetHyperElasticityType();
            }
            if (material.IsFoam())
            {
                deviatoriq = material.GetFoamType();
            }
            if (material.IsVacuum())
            {
                deviatoriq = material.GetVacuumType();
            }
            if (material.IsExplosive())
            {
                deviatoriq = "Explosive";
            }
            if (material.HasEos())
            {
                hasEos = true;
            }
            if (material.IsConcrete())
            {
                deviatoriq = material.GetConcreteType();
            }
            // The query is deferred and runs against _materials each time it is enumerated.
            // Callers therefore turn it into a list once before using Any and First.
            var search = from materials in _materials
                where materials.Value.DeviatoriqueBehavior == deviatoriq
                where materials.Value.StrengthModel == strength
                where materials.Value.PlasticityMethod == plasticitymethod
                where materials.Value.NeedEos == hasEos
                select materials.Key;
            return search;
        }

        /// <summary>
        /// Skips classification: the caller names the keyword directly, and an unknown name throws
        /// the unsupported-definition MaterialException.
        /// </summary>
        public static IMaterialKeyWord CreateMaterial(string materialName, IMaterial material)
        {
            if (_factories.ContainsKey(materialName))
            {
                return _factories[materialName](material);
            }
            var command = Resources.Controller.LSDynaSolverExtension.ID_UnsupportedMaterialDefinitionError;
            throw new MaterialException(material, command);
        }

        public static IThermalMaterialKeyWord CreateThermalMaterial(IMaterial material)
        {
            // Only the elasticity type drives the thermal match, so a non-elastic material
            // searches with an empty behavior.
            string deviatoriq = "";     
            if (material.IsElastic())
            {
                deviatoriq = material.GetElasticityType();
            }
            
            var search = from materials in _thermalmaterials
                where materials.Value.DeviatoriqueBehavior == deviatoriq
                where materials.Value.HasTemperatureDependency == false
                select materials.Key;
            if (search.Any())
            {
                string desiredMaterial = search.First();
                if (_thermalfactories.ContainsKey(desiredMaterial))
                {
                    return _thermalfactories[desiredMaterial](material);
                }
            }
            return new global::LSDynaSolverExtension.KeyWords.Mat.MatThermalIsotropic();
        }

        /// <summary>
        /// Unlike the mechanical named lookup, an unknown name falls back to an isotropic thermal
        /// keyword instead of throwing.
        /// </summary>
        public static IThermalMaterialKeyWord CreateThermalMaterial(string materialName, IMaterial material)
        {
            if (_thermalfactories.ContainsKey(materialName))
            {
                return _thermalfactories[materialName](material);
            }
            return new global::LSDynaSolverExtension.KeyWords.Mat.MatThermalIsotropic();
        }
    }
}
