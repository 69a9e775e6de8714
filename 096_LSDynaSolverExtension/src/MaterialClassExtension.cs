using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.KeyWords.Mat;


namespace LSDynaSolverExtension
{
    /// <summary>
    /// A static class whose only data is the Epsilon constant and the read-only name lists at the
    /// end of the class, so each method's result depends only on its arguments and the material it
    /// queries.
    /// </summary>
    public static class MaterialClassExtension
    {
        /// <summary>
        /// Zero threshold used in two places: GetPlasticityCurve uses it to decide that two
        /// temperatures differ, and BulkModulus uses it to decide that D1 is non-zero before
        /// dividing. At 1e-300 it is so small that, in practice, only bit-for-bit equal
        /// temperatures are grouped together and only a D1 of essentially exactly zero is rejected.
        /// </summary>
        private const double Epsilon = 1e-300;

        private static string GetStringValue(ElasticityProperties prop)
        {
            // Maps each elasticity enum member to the dependent-column label that
            // GetPropertyForElasticity passes to GetMaterialPropertyValues. The lookup is by exact
            // text, so each returned string has to match the column label stored in the material
            // data character for character.
            switch (prop)
            {
                case ElasticityProperties.YoungModulus:
                    return "Young's Modulus";

                case ElasticityProperties.PoissonCoefficient:
                    return "Poisson's Ratio";

                case ElasticityProperties.BulkModulus:
                    return "Bulk Modulus";

                case ElasticityProperties.ShearModulus:
                    return "Shear Modulus";

                case ElasticityProperties.YoungModulusX:
                    return "Young's Modulus X direction";

                case ElasticityProperties.YoungModulusY:
                    return "Young's Modulus Y direction";

                case ElasticityProperties.YoungModulusZ:
                    return "Young's Modulus Z direction";

                case ElasticityProperties.PoissonRatioXy:
                    return "Poisson's Ratio XY";

                case ElasticityProperties.PoissonRatioYz:
                    return "Poisson's Ratio YZ";

                case ElasticityProperties.PoissonRatioXz:
                    return "Poisson's Ratio XZ";

                case ElasticityProperties.ShearModulusXy:
                    return "Shear Modulus XY";

                case ElasticityProperties.ShearModulusYz:
                    return "Shear Modulus YZ";

                case ElasticityProperties.ShearModulusXz:
                    return "Shear Modulus XZ";

                // For the D members the label carries only the column index: D11, D21, D31, D41,
                // D51 and D61 all return "D[*,1]", so GetPropertyForElasticity returns the same
                // column for each of them, and the same holds for the other columns.
                case ElasticityProperties.D11:
                    return "D[*,1]";
                case ElasticityProperties.D21:
                    return "D[*,1]";
                case ElasticityProperties.D22:
                    return "D[*,2]";
                case ElasticityProperties.D31:
                    return "D[*,1]";
                case ElasticityProperties.D32:
                    return "D[*,2]";
                case ElasticityProperties.D33:
                    return "D[*,3]";
                case ElasticityProperties.D41:
                    return "D[*,1]";
                case ElasticityProperties.D42:
                    return "D[*,2]";
                case ElasticityProperties.D43:
                    return "D[*,3]";
                case ElasticityProperties.D44:
                    return "D[*,4]";
                case ElasticityProperties.D51:
                    return "D[*,1]";
                case ElasticityProperties.D52:
                    return "D[*,2]";
                case ElasticityProperties.D53:
                    return "D[*,3]";
                case ElasticityProperties.D54:
                    return "D[*,4]";
                case ElasticityProperties.D55:
                    return "D[*,5]";
                case ElasticityProperties.D61:
                    return "D[*,1]";
                case ElasticityProperties.D62:
                    return "D[*,2]";
                case ElasticityProperties.D63:
                    return "D[*,3]";
                case ElasticityProperties.D64:
                    return "D[*,4]";
                case ElasticityProperties.D65:
                    return "D[*,5]";
                case ElasticityProperties.D66:
                    return "D[*,6]";
            }
            // Members without a case fall through to an empty string, which then becomes the
            // column key for the lookup.
            return "";
        }

        private static string GetStringValue(PlasticityProperties prop)
        {
            // Labels for the plasticity columns, read from whichever property GetPlasticityType
            // selects. Members with a trailing letter, such as InitialYieldStressA,
            // HardeningConstantK and StrainRateConstantC, map to labels ending in that letter,
            // while InitialYieldStress, HardeningConstant and HardeningExponent map to the bare
            // label, so choosing the wrong member reads a different column.
            switch (prop)
            {
                case PlasticityProperties.YieldStrength:
                    return "Yield Strength";

                case PlasticityProperties.TangentModulus:
                    return "Tangent Modulus";
                
                
                case PlasticityProperties.InitialYieldStress:
                    return "Initial Yield Stress";
                    
                
                case PlasticityProperties.HardeningConstant:
                    return "Hardening Constant";
                    
                
                case PlasticityProperties.HardeningExponent:
                    return "Hardening Exponent";
                    
                
                case PlasticityProperties.StrainRateConstant:
                    return "Strain Rate Constant";
                    
                case PlasticityProperties.ThermalSofteningExponent:
                    return "Thermal Softening Exponent";
                    
                
                case PlasticityProperties.MeltingTemperature:
                    return "Melting Temperature";
                    
                
                case PlasticityProperties.ReferenceStrainRate:
                    // The unit text "(/sec)" is part of the label and must be kept verbatim for
                    // the lookup to match.
                    return "Reference Strain Rate (/sec)";
                    
                
                case PlasticityProperties.SteinbergGuinanDerivativedGbydP:
                    return "Derivative dG/dP G'P";
                    
                
                case PlasticityProperties.SteinbergGuinanDerivativedGbydT:
                    return "Derivative dG/dT G'T";
                    
                
                case PlasticityProperties.SteinbergGuinanDerivativedYbydP:
                    return "Derivative dY/dP Y'P";
                    
                
                case PlasticityProperties.SteinbergGuinanHardeningConst:
                    return "Hardening Constant B";
                    
                
                // SteinbergGuinanHardeningExponent and HardeningExponentn both return "Hardening
                // Exponent n", so within the active plasticity property they read the same column.
                case PlasticityProperties.SteinbergGuinanHardeningExponent:
                    return "Hardening Exponent n";
                    
                
                case PlasticityProperties.SteinbergGuinanMaxYieldStress:
                    return "Maximum Yield Stress Ymax";
                    
                
                case PlasticityProperties.SteinbergGuinanMeltingTemperature:
                    return "Melting Temperature Tmelt";
                    
                
                case PlasticityProperties.SteinbergGuinanYieldStress:
                    return "Initial Yield Stress Y";
                    
                
                case PlasticityProperties.InitialYieldStressA:
                    return "Initial Yield Stress A";
                    
                
                case PlasticityProperties.HardeningConstantK:
                    return "Hardening Constant K";
                    
                
                case PlasticityProperties.HardeningExponentn:
                    return "Hardening Exponent n";
                    
                
                case PlasticityProperties.StrainRateConstantC:
                    return "Strain Rate Constant C";
                    
                
                case PlasticityProperties.StrainRateConstantP:
                    return "Strain Rate Constant P";
                    
                
                case PlasticityProperties.StrainRateConstantN:
                    return "Strain Rate Constant n";
                    
                
                case PlasticityProperties.HardeningExponentM:
                    return "Hardening Exponent m";
                    
                
                case PlasticityProperties.AnisotropicHardeningParameter:
                    return "Anisotropic Hardening Parameter";
                    
                
                case PlasticityProperties.EffectiveYieldStrength:
                    return "Effective Yield Strength";
                    
                
                case PlasticityProperties.BarlatExponent:
                    return "Barlat Exponent";
                    
                
                case PlasticityProperties.LankfordParameter0:
                    return "Lankford parameter in 0 degree direction";

                case PlasticityProperties.LankfordParameter45:
                    return "Lankford parameter in 45 degree direction";

                case PlasticityProperties.LankfordParameter90:
                    return "Lankford parameter in 90 degree direction";

                case PlasticityProperties.BarlatAnisotropyCoefficientA:
                    return "Barlat Anisotropic Coefficient A";

                case PlasticityProperties.BarlatAnisotropyCoefficientB:
                    return "Barlat Anisotropic Coefficient B";

                case PlasticityProperties.BarlatAnisotropyCoefficientC:
                    return "Barlat Anisotropic Coefficient C";

                case PlasticityProperties.BarlatAnisotropyCoefficientF:
                    return "Barlat Anisotropic Coefficient F";

                case PlasticityProperties.BarlatAnisotropyCoefficientG:
                    return "Barlat Anisotropic Coefficient G";

                case PlasticityProperties.BarlatAnisotropyCoefficientH:
                    return "Barlat Anisotropic Coefficient H";

                case PlasticityProperties.InitialYieldStrain:
                    return "Initial Yield Strain";

                case PlasticityProperties.ThinningStrainFailure:
                    return "Thinning Strain At Failure";

                case PlasticityProperties.MajorInPlaneStrainFailure:
                    return "Major in Plane Strain At Failure";

            }
            return "";
        }

        private static string GetStringValue(ThermalProperties prop)
        {
            // GetThermalProperty uses these labels twice: as the property type name passed to
            // GetPropertyByType and as the column label inside that property.
            switch (prop)
            {
                case ThermalProperties.HeatCapacity:
                    return "Specific Heat";
                case ThermalProperties.ThermalConductivity:
                    return "Thermal Conductivity";
            }
            return "";
        }

        private static string GetStringValue(HyperElasticityProperties prop)
        {
            // Labels for hyper-elastic constants, read from the property that
            // GetHyperElasticityType selects. ShearModulus and BulkModulus depend on the C10, C01,
            // D1, Mu, Alpha and initial-shear entries here. The Alpha members map to labels
            // spelled with "A", not "Alpha".
            switch (prop)
            {
                case HyperElasticityProperties.MaterialConstantC10:
                    return "Material Constant C10";
                case HyperElasticityProperties.MaterialConstantC01:
                    return "Material Constant C01";
                case HyperElasticityProperties.IncompressibilityParameterD1:
                    return "Incompressibility Parameter D1";
                case HyperElasticityProperties.MaterialConstantC20:
                    return "Material Constant C20";
                case HyperElasticityProperties.MaterialConstantC11:
                    return "Material Constant C11";
                case HyperElasticityProperties.MaterialConstantC02:
                    return "Material Constant C02";
                case HyperElasticityProperties.MaterialConstantC30:
                    return "Material Constant C30";
                case HyperElasticityProperties.InitialShearModulus:
                    return "Initial Shear Modulus Mu";
                case HyperElasticityProperties.MaterialConstantMu1:
                    return "Material Constant MU1";
                case HyperElasticityProperties.MaterialConstantMu2:
                    return "Material Constant MU2";
                case HyperElasticityProperties.MaterialConstantMu3:
                    return "Material Constant MU3";
                case HyperElasticityProperties.MaterialConstantAlpha1:
                    return "Material Constant A1";
                case HyperElasticityProperties.MaterialConstantAlpha2:
                    return "Material Constant A2";
                case HyperElasticityProperties.MaterialConstantAlpha3:
                    return "Material Constant A3";
            }
            return "";
        }

        private static string GetStringValue(EosPropertiesEnum prop)
        {
            // Labels for equation-of-state columns, read from the property that GetEosType
            // selects. The C-J and burn entries share their text with three JWLPropertiesEnum
            // labels, so both enums can address the same columns.
            switch (prop)
            {
                case EosPropertiesEnum.ParameterA1:
                    return "Parameter A1";
            case EosPropertiesEnum.ParameterA2:
                return "Parameter A2";

            case EosPropertiesEnum.ParameterA3:
                return "Parameter A3";

            case EosPropertiesEnum.ParameterB0:
                return "Parameter B0";

            case EosPropertiesEnum.ParameterB1:
                return "Parameter B1";

            case EosPropertiesEnum.ParameterT1:
                return "Parameter T1";

            case EosPropertiesEnum.ParameterT2:
                return "Parameter T2";

            case EosPropertiesEnum.GruneisenCoefficient:
                return "Gruneisen Coefficient";

            case EosPropertiesEnum.ParameterC1:
                return "Parameter C1";

            case EosPropertiesEnum.ParameterS1:
                return "Parameter S1";

            case EosPropertiesEnum.ParameterQuadraticS2:
                return "Parameter Quadratic S2";

            case EosPropertiesEnum.ParameterA:
                return "Parameter A";

            case EosPropertiesEnum.ParameterB:
                return "Parameter B";

            case EosPropertiesEnum.ParameterR1:
                return "Parameter R1";

            case EosPropertiesEnum.ParameterR2:
                return "Parameter R2";

            case EosPropertiesEnum.ParameterW:
                return "Parameter W";

            case EosPropertiesEnum.CjDetonationVelocity:
                return "C-J Detonation Velocity";

            case EosPropertiesEnum.CjEnergy:
                return "C-J Energy / unit mass";

            case EosPropertiesEnum.CjPressure:
                return "C-J Pressure";

            case EosPropertiesEnum.BurnOnCompressionFraction:
                return "Burn on compression fraction";

            case EosPropertiesEnum.PreBurnBulkModulus:
                return "Pre-burn bulk modulus";

            case EosPropertiesEnum.AdiabaticConstant:
                return "Adiabatic Constant";

            case EosPropertiesEnum.AdditionalSpecificEnergy:
                return "Additional specific energy / unit mass";

            case EosPropertiesEnum.BeginTime:
                return "Begin Time";

            case EosPropertiesEnum.EndTime:
                return "End Time";

            case EosPropertiesEnum.SpecificInternalEnergy:
                return "Specific Internal Energy";

            case EosPropertiesEnum.AdiabaticExponent:
                // The label contains the Greek letter γ, so the stored label has to use the same
                // character.
                return "Adiabatic Exponent γ";

            case EosPropertiesEnum.PressureShift:
                // This label has no space between the two words, unlike most labels here, and must
                // stay that way to match.
                return "PressureShift";

            case EosPropertiesEnum.ReferenceTemperature:
                return "Reference Temperature";

            }
            return "";
        }

        private static string GetStringValue(ShearBulkProperties prop)
        {
            // GetDeviatoriqueProperty uses these two strings both as the property type name and as
            // the column label within that property, the same two names that the
            // DeviatoricProperties list holds.
            switch (prop)
            {
                case ShearBulkProperties.BulkModulus:
                    return "Bulk Modulus";
                case ShearBulkProperties.ShearModulus:
                    return "Shear Modulus";
            }
            return "";
        }

        private static string GetStringValue(FailurePropertiesEnum prop)
        {
            // Labels for failure columns. GetFailureProperty reads them from the property chosen
            // by GetFailureType, and CreateErosion passes several of the same strings as literals.
            switch (prop)
            {
                case FailurePropertiesEnum.MaximumTensileStress:
                    return "Maximum Tensile Stress";
                case FailurePropertiesEnum.MaximumShearStress:
                    return "Maximum Shear Stress";
                case FailurePropertiesEnum.MaximumPrincipalStrain:
                    return "Maximum Principal Strain";
                case FailurePropertiesEnum.MaximumShearStrain:
                    return "Maximum Shear Strain";
                case FailurePropertiesEnum.MaximumEquivalentPlasticStrain:
                    return "Maximum Equivalent Plastic Strain EPS";
                case FailurePropertiesEnum.MaximumTensilePressure:
                    return "Maximum Tensile Pressure";
                case FailurePropertiesEnum.JohnsonCookD1:
                    return "Damage Constant D1";
                case FailurePropertiesEnum.JohnsonCookD2:
                    return "Damage Constant D2";
                case FailurePropertiesEnum.JohnsonCookD3:
                    return "Damage Constant D3";
                case FailurePropertiesEnum.JohnsonCookD4:
                    return "Damage Constant D4";
                case FailurePropertiesEnum.JohnsonCookD5:
                    return "Damage Constant D5";
            }
            return "";
        }

        private static string GetStringValue(CompositeStressLimitPropertiesEnum prop)
        {
            // Labels for the columns of the "Stress Limits" property, read by
            // GetCompositeLimitProperty.
            switch (prop)
            {
                case CompositeStressLimitPropertiesEnum.MaximumTensileStressX:
                    return "Tensile X direction";
                case CompositeStressLimitPropertiesEnum.MaximumTensileStressY:
                    return "Tensile Y direction";
                case CompositeStressLimitPropertiesEnum.MaximumTensileStressZ:
                    return "Tensile Z direction";
                case CompositeStressLimitPropertiesEnum.MaximumCompressiveStressX:
                    return "Compressive X direction";
                case CompositeStressLimitPropertiesEnum.MaximumCompressiveStressY:
                    return "Compressive Y direction";
                case CompositeStressLimitPropertiesEnum.MaximumCompressiveStressZ:
                    return "Compressive Z direction";
                case CompositeStressLimitPropertiesEnum.MaximumShearStressXY:
                    return "Shear XY";

                case CompositeStressLimitPropertiesEnum.MaximumShearStressYZ:
                    return "Shear YZ";

                case CompositeStressLimitPropertiesEnum.MaximumShearStressXZ:
                    return "Shear XZ";

            }
            return "";
        }

        private static string GetStringValue(LaminatedFabricConstantsEnum prop)
        {
            // Labels for the columns of the "Laminate Composite Fabric Constants" property. Each
            // long descriptive text ends in a keyword field name, and the whole string is the
            // lookup key.
            switch (prop)
            {
                case LaminatedFabricConstantsEnum.SLIMT1:
                    return "Factor to determine minimum stress limit after maximum stress occurred for fiber tension SLIMT1";
                case LaminatedFabricConstantsEnum.SLIMC1:
                    return "Factor to determine minimum stress limit after maximum stress occurred for fiber compression SLIMC1";
                case LaminatedFabricConstantsEnum.SLIMT2:
                    return "Factor to determine minimum stress limit after maximum stress occurred for matrix tension SLIMT2";
                case LaminatedFabricConstantsEnum.SLIMC2:
                    return "Factor to determine minimum stress limit after maximum stress occurred for matrix compression SLIMC2";
                case LaminatedFabricConstantsEnum.SLIMS:
                    return "Factor to determine minimum stress limit after maximum stress occurred for shear SLIMS";
                case LaminatedFabricConstantsEnum.SOFT:
                    return "Softening reduction factor for material strength in crashfront elements SOFT";
                case LaminatedFabricConstantsEnum.TSIZE:
                    return "Time step size criteria for element deletion TFAIL";
            }
            return "";
        }

        private static string GetStringValue(FoamPropertiesEnum prop)
        {
            // Labels for the foam columns, read from the property that GetFoamType selects,
            // currently only "Low Density Foam".
            switch (prop)
            {
                case FoamPropertiesEnum.HystereticUnloadingFactor:
                    return "Hysteretic Unloading Factor HU";
                case FoamPropertiesEnum.MaximumTensileStress:
                    return "Maximum Tensile Stress TC";
                case FoamPropertiesEnum.ShapeFactor:
                    return "Shape Factor in Unloading SHAPE";
                case FoamPropertiesEnum.CreepDecayConstant:
                    return "Creep Decay Constant in Unloading BETA";
                case FoamPropertiesEnum.StiffnessCoefficient:
                    return "Stiffness coefficient for contact KCON";
            }
            return "";
        }

        private static string GetStringValue(JWLPropertiesEnum prop)
        {

            // Labels for JWL columns, read from the property chosen by GetExplosiveType. The first
            // three share text with EosPropertiesEnum labels.
            switch (prop)
            {
                case JWLPropertiesEnum.DetonationVelocity:
                    return "C-J Detonation Velocity";
                case JWLPropertiesEnum.ChapmanJougetPressure:
                    return "C-J Pressure";
                case JWLPropertiesEnum.DetonationBulkModulus:
                    return "Pre-burn bulk modulus";

                case JWLPropertiesEnum.DetonationShearModulus:
                    return "";
                case JWLPropertiesEnum.DetonationYieldStress:
                    return "";
            }
            return "";
        }

        private static string GetStringValue(ConcretePropertiesEnum prop)
        {
            // Labels for concrete columns, read from the property chosen by GetConcreteType. Each
            // string is matched exactly as written, so it must change only together with the
            // stored label.
            switch (prop)
            {
                case ConcretePropertiesEnum.CompressiveStrength:
                    return "Compressive Strength";
                case ConcretePropertiesEnum.ConcreteAggregateType:
                    return "Concrete Aggregate Type";
                case ConcretePropertiesEnum.FractionOfReinforcmentInXAxis:
                    return "Fraction of Reinforcment in X-Axis";
                case ConcretePropertiesEnum.FractionOfReinforcmentInYAxis:
                    return "Fraction of Reinforcment in Y-Axis";
                case ConcretePropertiesEnum.PoissonRatioOfConcrete:
                    return "Poisson's Ratio of Concrete";
                case ConcretePropertiesEnum.PoissonRatioOfReinforcement:
                    return "Poisson's Ratio of Reinforcement";
                case ConcretePropertiesEnum.TensileStressToCauseCracking:
                    return "Tensile Stress to cause Cracking";
                case ConcretePropertiesEnum.TypeOfReinforcement:
                    return "Type of Reinforcement";
                case ConcretePropertiesEnum.UltimateStressOfReinforcement:
                    return "Ultimate Stress of Reinforcement";
                case ConcretePropertiesEnum.YoungModulusOfConcrete:
                    return "Young's Modulus of Concrete";
                case ConcretePropertiesEnum.YoungsModulusOfReinforcement:
                    return "Young's Modulus of Reinforcement";
                case ConcretePropertiesEnum.StrainToFullyOpenAcrack:
                    return "Strain to fully open a crack";
                case ConcretePropertiesEnum.MaximumFrictionShearStressOnCrackPlanes:
                    return "Maximum friction shear stress on crack planes";
                case ConcretePropertiesEnum.MaximumThroughThicknessShearStressAfterCracking:
                    return "Maximum through-thickness shear stress after cracking";
                case ConcretePropertiesEnum.StrainParameterForAggregateInterlock:
                    return "Strain parameter for aggregate interlock";
            }
            return "";
        }

        /// <summary>
        /// Return true cif this material has an elasticity model
        /// </summary>
        public static bool IsElastic(this IMaterial material)
        {
            // A material counts as elastic only when it has a property whose type is exactly
            // "Elasticity". Shear/bulk-modulus-only materials are covered separately by
            // IsDeviatoricElastic.
            return !(material.GetPropertyByType("Elasticity") == null);
        }

        /// <summary>
        /// Return true cif this material has an deviatoric model
        /// </summary>
        public static bool IsDeviatoric(this IMaterial material)
        {
            var result = false;
            // List.Find returns null when no name matches, and IsNullOrEmpty treats that as false.
            // The result is true when either "Shear Modulus" or "Bulk Modulus" is present, which
            // is the same test as IsPartiallyDeviatoricElastic.
            var isDeviatoric = DeviatoricProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isDeviatoric))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Return true cif this material has a defined deviatoric elasticity model
        /// </summary>
        public static bool IsDeviatoricElastic(this IMaterial material)
        {
            // Both moduli must be present. E and pr rely on this before they read element [0] of
            // each, and HasDensityAndElasticity uses it as an alternative to IsElastic.
            var values1 = !(material.GetPropertyByType("Shear Modulus") == null);
            var values2 = !(material.GetPropertyByType("Bulk Modulus") == null);

            return values1 && values2;
        }

        /// <summary>
        /// Return true cif this material has at least a partially defined deviatoric elasticity model
        /// </summary>
        public static bool IsPartiallyDeviatoricElastic(this IMaterial material)
        {
            // True when at least one of the two moduli exists, so a material with only a shear
            // modulus passes here but fails IsDeviatoricElastic.
            var values1 = !(material.GetPropertyByType("Shear Modulus") == null);
            var values2 = !(material.GetPropertyByType("Bulk Modulus") == null);

            return values1 || values2;
        }

        /// <summary>
        /// Returns the Elasticity Property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetElasticity(this IMaterial material)
        {
            // Returns null when there is no "Elasticity" property. The public readers check
            // IsElastic first, so they never dereference that null.
            return IsElastic(material) ? material.GetPropertyByType("Elasticity") : null;
        }

        /// <summary>
        /// Returns the target plasticity property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetPlasticity(this IMaterial material)
        {
            // The type name comes from a second search of PlasticProperties inside
            // GetPlasticityType, so this helper and the type name always agree on which plasticity
            // model is used.
            return IsPlastic(material) ? material.GetPropertyByType(GetPlasticityType(material)) : null;
        }

        /// <summary>
        /// Returns the target eos property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetEos(this IMaterial material)
        {
            // Resolves the first name from EosProperties that the material holds. Because
            // "Explosive JWL" is in that list, a JWL material resolves here as well as in
            // GetExplosive.
            return HasEos(material) ? material.GetPropertyByType(GetEosType(material)) : null;
        }
        
        /// <summary>
        /// Returns the target hyper-elasticity property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static IMaterialProperty GetHyperElasticity(this IMaterial material)
        {
            // Public, unlike the other resolvers, because ShearModulus reads DefinitionMethod from
            // the returned property to decide how many Ogden terms to read.
            return IsHyperElastic(material) ? material.GetPropertyByType(GetHyperElasticityType(material)) : null;
        }

        /// <summary>
        /// Returns the target failure property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetFailure(this IMaterial material)
        {
            // Resolves only the first failure model in FailureProperties order. CreateErosion
            // queries each failure type by name instead, to pick up several at once.
            return HasFailureModel(material) ? material.GetPropertyByType(GetFailureType(material)) : null;
        }

        /// <summary>
        /// Return true cif this material has an hyper-elasticity model
        /// </summary>
        public static bool IsHyperElastic(this IMaterial material)
        {
            var result = false;
            // Picks the first hyper-elastic name the material holds, in HyperElasticProperties
            // order.
            var isHyperElastic = HyperElasticProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isHyperElastic))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Return true if this material has an explosive model
        /// </summary>
        public static bool IsExplosive(this IMaterial material)
        {
            var result = false;
            // True for "Explosive JWL" or "Explosive JWL Miller". "Explosive JWL" also makes
            // HasEos true, since it appears in both lists.
            var isExplosive = ExplosiveProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isExplosive))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Return true if this material has a concrete model
        /// </summary>
        public static bool IsConcrete(this IMaterial material)
        {
            var result = false;
            // True when the material holds "Concrete EC2", the only concrete name listed.
            var isExplosive = ConcreteProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isExplosive))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns a Boolean if an elasticity orthotropic model exists
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool IsElasticOrthotropic(this IMaterial material)
        {
            // Returns false early so that GetElasticityType's empty string for a non-elastic
            // material is never compared.
            if (!material.IsElastic()) return false;

            // Compares the Behavior text of the "Elasticity" property, so any other behavior, such
            // as an isotropic one, gives false.
            if (material.GetElasticityType() == "Orthotropic") return true;
            else return false;
        }

        /// <summary>
        /// Return true cif this material has a plasticity model
        /// </summary>
        public static bool IsPlastic(this IMaterial material)
        {
            var result = false;
            // Checks the names in PlasticProperties in list order and stops at the first one
            // present.
            var isPlastic = PlasticProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isPlastic))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Return true cif this material has an equation of state model
        /// </summary>
        public static bool HasEos(this IMaterial material)
        {
            var result = false;
            // Same first-match search as the other model checks, over the EosProperties names.
            var isEos = EosProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isEos))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Return true if this material has a failure model
        /// </summary>
        public static bool HasFailureModel(this IMaterial material)
        {
            var result = false;
            // True if any of the listed failure names is present, including types such as "Johnson
            // Cook Failure" that CreateErosion does not read.
            var isFailure = FailureProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isFailure))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Return true if this material has composite stress limits
        /// </summary>
        public static bool HasCompositeCompressiveLimits(this IMaterial material)
        {
            // Detects composite stress limits by the single property type "Stress Limits".
            return !(material.GetPropertyByType("Stress Limits") == null);
        }

        /// <summary>
        /// Return true if this material has laminated fabric constants
        /// </summary>
        public static bool HasLaminatedFabricConstants(this IMaterial material)
        {
            // Detects fabric constants by the single property type "Laminate Composite Fabric
            // Constants".
            return !(material.GetPropertyByType("Laminate Composite Fabric Constants") == null);
        }

        /// <summary>
        /// Returns the target composite stress limits property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetCompositeCompressiveLimits(this IMaterial material)
        {
            return HasCompositeCompressiveLimits(material) ? material.GetPropertyByType("Stress Limits") : null;
        }

        /// <summary>
        /// Returns the target laminated fabric constants property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetLaminatedFabricConstants(this IMaterial material)
        {
            return HasLaminatedFabricConstants(material) ? material.GetPropertyByType("Laminate Composite Fabric Constants") : null;
        }

        /// <summary>
        /// Returns the name of the material elasticity property, if any (Orthotropic or Isotropic)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetElasticityType(this IMaterial material)
        {
            var elastType = "";
            if (material.IsElastic())
            {
                // Behavior is whatever text the "Elasticity" property carries.
                // IsElasticOrthotropic compares it with "Orthotropic".
                elastType = material.GetPropertyByType("Elasticity").Behavior;
            }
            return elastType;
        }

        /// <summary>
        /// Returns the name of the material hyper-elasticity property, if any (Mooney)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetHyperElasticityType(this IMaterial material)
        {
            var hyperType = "";
            if (material.IsHyperElastic())
            {
                // Find follows list order, so a material holding both "Polynomial" and
                // "Mooney-Rivlin" reports "Mooney-Rivlin", which comes earlier in
                // HyperElasticProperties.
                hyperType = HyperElasticProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return hyperType;
        }

        /// <summary>
        /// Returns the name of the material plasticity property, if any (Isotropic)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetPlasticityType(this IMaterial material)
        {
            var plastType = "";
            if (material.IsPlastic())
            {
                // Priority follows PlasticProperties order: a material holding both "Johnson Cook
                // Strength" and "Isotropic Hardening" reports "Isotropic Hardening", which every
                // plasticity reader then uses.
                plastType = PlasticProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return plastType;
        }

        /// <summary>
        /// Returns the Plastic Hardening property method "BISO or KINH..."
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetPlasticityMethod(this IMaterial material)
        {
            var plastMethod = "";
            if (material.IsPlastic())
            {
                var plastType = PlasticProperties.Find(o => material.GetPropertyByType(o) != null);
                // "Anand Viscoplasticity" is skipped, so its method comes back as an empty string,
                // the same as for a non-plastic material.
                if (plastType != "Anand Viscoplasticity" && plastType != null)
                    plastMethod =
                        material.GetPropertyByType(plastType)
                            .DefinitionMethod;
            }
            return plastMethod;
        }

        /// <summary>
        /// Returns the name of the material eos property, if any (Ideal Gaz)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetEosType(this IMaterial material)
        {
            var eosType = "";
            if (material.HasEos())
            {
                // For a material that holds both "Shock EOS" and "Explosive JWL", this reports
                // "Shock EOS" because it comes earlier in EosProperties.
                eosType = EosProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return eosType;
        }

        /// <summary>
        /// Returns the name of the material failure property, if any (Maximum tensile Stress)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetFailureType(this IMaterial material)
        {
            var failType = "";
            if (material.HasFailureModel())
            {
                // Only the first failure model in FailureProperties order; use GetFailureModels to
                // see all of them.
                failType = FailureProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return failType;
        }

        /// <summary>
        /// Returns the names of all material failure properties, if any
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static List<string> GetFailureModels(this IMaterial material)
        {
            var failCrit = new List<string>();
            if (material.HasFailureModel())
            {
                // FindAll keeps list order: a material holding "Johnson Cook Failure" and "Plastic
                // Strain Failure" yields ["Plastic Strain Failure", "Johnson Cook Failure"].
                return FailureProperties.FindAll(o => material.GetPropertyByType(o) != null);
            }
            return failCrit;
        }

        /// <summary>
        /// Return true if the elasticity is temperature dependent
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool HasTemperatureDependentElasticy(this IMaterial material)
        {
            var hasTempDependedn = false;

            if (material.IsElastic())
            {
                // More than one row in the first data table of the elasticity property counts as
                // temperature dependence; a single row gives false.
                hasTempDependedn = material.GetElasticity().MaterialPropertyDatas.Get(0).RowsCount > 1;
            }

            return hasTempDependedn;
        }

        /// <summary>
        /// Returns the number of temperature sample provided
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static int GetNumberOfTemperaturesForElasticity(this IMaterial material)
        {
            var numTemps = 0;

            if (material.IsElastic())
            {
                // The row count of the first data table, or 0 when there is no "Elasticity"
                // property.
                numTemps = material.GetElasticity().MaterialPropertyDatas.Get(0).RowsCount;
            }

            return numTemps;
        }

        /// <summary>
        /// Returns the temperature values for elasticity
        /// </summary>
        public static double[] GetTemperaturesForElasticity(this IMaterial material)
        {
            var result = new List<double>();
            // get the temperature dependance (independent parameter)
            if (material.IsElastic())
            {
                // Values are read from the primary independent column of the first data table and
                // added as stored, without the unit conversion that the other readers apply.
                foreach (IDatum item in material.GetElasticity().MaterialPropertyDatas.Get(0).PrimaryIndependent.DatumColl)
                {
                    result.Add(item.Value);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Recover elasticity values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetPropertyForElasticity(this IMaterial material, ElasticityProperties prop)
        {
            var results = new List<double>();

            // The label is derived before the elastic check, so an enum member without a label
            // still returns an empty array for a non-elastic material.
            var dependentVariable = GetStringValue(prop);

            if (material.IsElastic())
            {
                var elasticity = material.GetElasticity();
                // GetMaterialPropertyValues throws MaterialException when the "Elasticity"
                // property has no column with this label.
                return GetMaterialPropertyValues(material, elasticity, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// retrieve the material density
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static double GetDensity(this IMaterial material)
        {
            try
            {
                // Reads only the first datum of the first dependent in the first data table, so a
                // density with several rows still yields a single value.
                var item = material.GetPropertyByType("Density").MaterialPropertyDatas.Get(0).Dependents.Get(0).DatumColl
                    .Get(0);
                // When the chain succeeds but the first datum is null, control falls through to
                // return 0 instead of throwing.
                if (item != null)
                {
                    var qty = new Quantity(item.Value, item.Unit);
                    var density = UnitConverter.ConvertToUserUnitSystem(qty);
                    return density;
                }
            }
            catch (NullReferenceException)
            {
                // A missing "Density" property makes GetPropertyByType return null, and the
                // dereference lands here. It is reported as a MaterialException carrying this
                // material.
                var msg = LSDynaSolverExtension.ID_DensityIsMissing;
                throw new MaterialException(material, msg);
            }
            catch (IndexOutOfRangeException)
            {
                // An empty data or datum collection that throws on Get(0) is reported the same way
                // as a missing property.
                var msg = LSDynaSolverExtension.ID_DensityIsMissing;
                throw new MaterialException(material, msg);
            }

            // Reached only when the first datum is null. SoundSpeed3D divides by this value.
            return 0;
        }

        /// <summary>
        /// return true if the material has a density
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool HasDensity(this IMaterial material)
        {
            // Only checks that the property exists, so GetDensity can still throw or return 0 when
            // the property has no data.
            return !(material.GetPropertyByType("Density") == null);
        }

        /// <summary>
        /// return true if the material has an alpha damping factor
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool HasAlphaDamping(this IMaterial material)
        {
            // The type name contains the Greek letter α and must match it exactly; GetAlphaDamping
            // uses the same literal.
            return !(material.GetPropertyByType("Damping Factor (α)") == null);
        }

        public static bool HasBetaDamping(this IMaterial material)
        {
            // Same check for the β damping property, whose name must also match GetBetaDamping's
            // literal, Greek letter included.
            return !(material.GetPropertyByType("Damping Factor (β)") == null);
        }

        /// <summary>
        /// Returns the name of the material hyper-Foam property, if any (low density foam)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetFoamType(this IMaterial material)
        {
            var foamType = "";
            if (material.IsFoam())
            {
                // Returns "Low Density Foam" or an empty string, since FoamProperties holds a
                // single name.
                foamType = FoamProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return foamType;
        }

        /// <summary>
        /// Returns the name of the material thermal expansion property, if any
        /// </summary>
        /// <returns></returns>
        public static string GetThermalCoefficientType(this IMaterial material)
        {
            var foamType = "";
            if (material.HasThermalCoefficient())
            {
                // Returns "Coefficient of Thermal Expansion" when present, otherwise an empty
                // string.
                foamType = ThermalCoefficientProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return foamType;
        }

        /// <summary>
        /// Returns the name of the material explosive property, if any (Explosive JWL/Explosive JWL Miller)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetExplosiveType(this IMaterial material)
        {
            var explosiveType = "";
            if (material.IsExplosive())
            {
                // "Explosive JWL" wins over "Explosive JWL Miller" when both are present, because
                // it comes first in ExplosiveProperties.
                explosiveType = ExplosiveProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return explosiveType;
        }

        /// <summary>
        /// Returns the name of the material vacuum property, if any (Vacuum)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetVacuumType(this IMaterial material)
        {
            var vacuumType = "";
            if (material.IsVacuum())
            {
                // Returns "Vacuum" or an empty string.
                vacuumType = VacuumProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return vacuumType;
        }

        /// <summary>
        /// Returns the name of the material concrete (Concrete EC2)
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetConcreteType(this IMaterial material)
        {
            var matType = "";
            if (material.IsConcrete())
            {
                // Returns "Concrete EC2" or an empty string.
                matType = ConcreteProperties.Find(o => material.GetPropertyByType(o) != null);
            }
            return matType;
        }

        /// <summary>
        /// Return true if this material has a foam model
        /// </summary>
        public static bool IsFoam(this IMaterial material)
        {
            var result = false;
            // Same first-match pattern over FoamProperties, so this is true only when "Low Density
            // Foam" is present.
            var isFoam = FoamProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isFoam))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Return true if this material has a vacuum model
        /// </summary>
        public static bool IsVacuum(this IMaterial material)
        {
            var result = false;
            // True only when the "Vacuum" property exists.
            var isVacuum = VacuumProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(isVacuum))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Return true if this material has a thermal expansion model
        /// </summary>
        public static bool HasThermalCoefficient(this IMaterial material)
        {
            var result = false;
            // True only when the "Coefficient of Thermal Expansion" property exists.
            var thermalCoefficient = ThermalCoefficientProperties.Find(o => material.GetPropertyByType(o) != null);
            if (!string.IsNullOrEmpty(thermalCoefficient))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Recover Foam values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetpropertyForFoam(this IMaterial material, FoamPropertiesEnum prop)
        {
            var results = new List<double>();
            var dependentVariable = GetStringValue(prop);

            if (material.IsFoam())
            {
                // GetFoam re-runs the foam detection, so the property found here is the one
                // GetFoamType names.
                var foam = material.GetFoam();
                return GetMaterialPropertyValues(material, foam, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Recover JWL values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetPropertyForJWL(this IMaterial material, JWLPropertiesEnum prop)
        {
            var results = new List<double>();
            var dependentVariable = GetStringValue(prop);

            if (material.IsExplosive())
            {
                // Resolves through GetExplosive, so JWL values come from "Explosive JWL" before
                // "Explosive JWL Miller".
                var foam = material.GetExplosive();
                return GetMaterialPropertyValues(material, foam, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Recover Concrete material values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetPropertyForConcrete(this IMaterial material, ConcretePropertiesEnum prop)
        {
            var results = new List<double>();
            var dependentVariable = GetStringValue(prop);

            if (material.IsConcrete())
            {
                // Resolves the "Concrete EC2" property, and GetMaterialPropertyValues throws
                // MaterialException if the requested label is missing from it.
                var concrete = material.GetConcrete();
                return GetMaterialPropertyValues(material, concrete, dependentVariable);
            }
            return results.ToArray();
        }


        /// <summary>
        /// Returns the target thermal expansion property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>

        private static IMaterialProperty GetThermalCoefficient(this IMaterial material)
        {
            // Returns null when no thermal expansion property exists.
            // GetIsotropicThermalCoefficientCurve checks HasThermalCoefficient before using it.
            return material.HasThermalCoefficient() ? material.GetPropertyByType(material.GetThermalCoefficientType()) : null;
        }

        /// <summary>
        /// Returns the behavior of the thermal expansion property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetThermalCoefficientBehavior(this IMaterial material)
        {
            // Returns an empty string rather than null when there is no thermal expansion
            // property, so callers can compare the text directly.
            return material.HasThermalCoefficient() ? material.GetPropertyByType(material.GetThermalCoefficientType()).Behavior : "";
        }

        /// <summary>
        /// Returns the definition method of the thermal expansion property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static string GetThermalCoefficientMethod(this IMaterial material)
        {
            // Like the behavior lookup, this gives an empty string when the property is absent.
            return material.HasThermalCoefficient() ? material.GetPropertyByType(material.GetThermalCoefficientType()).DefinitionMethod : "";
        }

        /// <summary>
        /// Returns the target explosive property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetExplosive(this IMaterial material)
        {
            return material.IsExplosive() ? material.GetPropertyByType(material.GetExplosiveType()) : null;
        }

        /// <summary>
        /// Returns the target concrete property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetConcrete(this IMaterial material)
        {
            // Returns null for a non-concrete material. GetqualifierForConcrete passes that null
            // on, and GetQualifier reports it as MaterialException.
            return material.IsConcrete() ? material.GetPropertyByType(material.GetConcreteType()) : null;
        }

        /// <summary>
        /// Returns the value of the given damping property, or 0 if it does not exist
        /// </summary>
        /// <param name="material"></param>
        /// <param name="dampingString"></param>
        /// <returns></returns>
        public static double GetDamping(this IMaterial material, string dampingString)
        {
            // Unlike GetDensity, a missing property or an empty collection here is swallowed and
            // yields 0, so callers cannot tell absent damping from zero damping.
            try
            {
                var item =
                    material.GetPropertyByType(dampingString).MaterialPropertyDatas.Get(0).Dependents.Get(0).DatumColl.Get
                        (0);
                if (item != null)
                {
                    // The first datum of the first dependent is converted to the user unit system,
                    // as GetDensity does.
                    var qty = new Quantity(item.Value, item.Unit);
                    var damping =
                        UnitConverter.ConvertToUserUnitSystem(qty);
                    return damping;
                }
            }
            catch (NullReferenceException) { }
            catch (IndexOutOfRangeException) { }

            return 0;
        }

        /// <summary>
        /// Returns the alpha damping factor
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static double GetAlphaDamping(this IMaterial material)
        {
            // The literal must match the one in HasAlphaDamping, Greek letter included.
            return material.GetDamping("Damping Factor (α)");
        }

        /// <summary>
        /// Returns the beta damping factor
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static double GetBetaDamping(this IMaterial material)
        {
            // The literal must match the one in HasBetaDamping.
            return material.GetDamping("Damping Factor (β)");
        }

        /// <summary>
        /// Returns the target foam property if it exits
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private static IMaterialProperty GetFoam(this IMaterial material)
        {
            // Returns null for a non-foam material. GetFoamCurve and GetpropertyForFoam both check
            // IsFoam before dereferencing.
            return material.IsFoam() ? material.GetPropertyByType(material.GetFoamType()) : null;
        }

        /// <summary>
        /// Recover plasticity values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetpropertyForPlasticity(this IMaterial material, PlasticityProperties prop)
        {
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.IsPlastic())
            {
                // The values come from the plasticity model chosen by list order in
                // GetPlasticityType, not from every plasticity property the material holds.
                var plastic = GetPlasticity(material);
                return GetMaterialPropertyValues(material, plastic, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Recover plasticity values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static double[] GetpropertyForPlasticity(this IMaterial material, PlasticityProperties prop, string unit)
        {
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.IsPlastic())
            {
                var plastic = GetPlasticity(material);
                // This overload converts each value to the given unit through
                // Quantity.GetConvertedValue instead of to the user unit system.
                return GetMaterialPropertyValues(material, plastic, dependentVariable, unit);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Returns the qualifier
        /// </summary>
        /// <param name="material"></param>
        /// <param name="qualifierName"></param>
        /// <returns></returns>
        public static string GetqualifierForPlasticity(this IMaterial material, string qualifierName)
        {
            // There is no IsPlastic guard, so for a non-plastic material plastic is null and
            // GetQualifier reports that as a MaterialException naming the qualifier.
            var plastic = material.GetPlasticity();
            return material.GetQualifier(plastic, qualifierName);
        }

        /// <summary>
        /// Returns the qualifier
        /// </summary>
        /// <param name="material"></param>
        /// <param name="qualifierName"></param>
        /// <returns></returns>
        public static string GetqualifierForConcrete(this IMaterial material, string qualifierName)
        {
            var plastic = material.GetConcrete();
            // A null concrete property, or a qualifier that cannot be found, ends in
            // MaterialException via GetQualifier.
            return material.GetQualifier(plastic, qualifierName);
        }

        /// <summary>
        /// Returns the qualifier
        /// </summary>
        /// <param name="material"></param>
        /// <param name="qualifierName"></param>
        /// <returns></returns>
        public static string GetLaminateFabricQualifier(this IMaterial material, string qualifierName)
        {
            // Unlike the plasticity and concrete variants, a material without fabric constants
            // returns an empty string instead of throwing.
            if (material.HasLaminatedFabricConstants())
            {
                var fabric = material.GetLaminatedFabricConstants();
                return material.GetQualifier(fabric, qualifierName);
            }
            return "";
        }

        /// <summary>
        /// Recover Hyperelasticity values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetpropertyForHyperElasticity(this IMaterial material, HyperElasticityProperties prop)
        {
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.IsHyperElastic())
            {
                // Reads from the first hyper-elastic model in HyperElasticProperties order;
                // BulkModulus and ShearModulus depend on this.
                var Hyperelasticity = GetHyperElasticity(material);
                return GetMaterialPropertyValues(material, Hyperelasticity, dependentVariable);
            }
            return results.ToArray();
        }
        
        /// <summary>
        /// Returns a dictionary with temperature as key, list of stress-strain values
        /// </summary>
        public static Dictionary<double, List<Tuple<double, double>>> GetPlasticityCurve(this IMaterial material)
        {
            // Callers need IsPlastic to be true: the next line dereferences GetPlasticity's
            // result, which is null otherwise. A plasticity table without a "Temperature"
            // independent fails on that dereference as well.
            var resultPlasticity = new Dictionary<double, List<Tuple<double, double>>>();

            // get the temperature dependance (independetn parameter)
            var countTemp = GetPlasticity(material).MaterialPropertyDatas.Get(0).Independents.GetByType("Temperature").DatumColl.Count;
            // With no temperature rows the dictionary stays empty.
            if (countTemp > 0)
            {
                var listStressStrain = new List<Tuple<double, double>>();
                // Rows are grouped by runs of equal temperature, starting from the first row's
                // temperature.
                var previousTemp = GetPlasticity(material).MaterialPropertyDatas.Get(0).Independents.GetByType("Temperature").DatumColl.Get(0).Value;
                for (var j = 0; j < countTemp; j++)
                {
                    var thisTemp = GetPlasticity(material).MaterialPropertyDatas.Get(0).Independents.GetByType("Temperature").DatumColl.Get(j).Value;
                    // When the temperature changes, the finished run is stored under its
                    // temperature and a new run starts. For temperatures [20, 20, 100], strains
                    // [0, 0.1, 0] and stresses [250, 300, 200], the result is {20: [(0, 250),
                    // (0.1, 300)], 100: [(0, 200)]}. If a temperature reappears after another one,
                    // the indexer assignment replaces its earlier run.
                    if (Math.Abs(thisTemp - previousTemp) > Epsilon)
                    {
                        resultPlasticity[previousTemp] = listStressStrain;

                        listStressStrain = new List<Tuple<double, double>>();
                        previousTemp = thisTemp;
                    }

                    // Stress comes from the dependent column typed "Stress" and strain from the
                    // primary independent column, both at the same row index as the temperature.
                    var stress = GetPlasticity(material).MaterialPropertyDatas.Get(0).Dependents.GetByType("Stress").DatumColl.Get(j);
                    var strain = GetPlasticity(material).MaterialPropertyDatas.Get(0).PrimaryIndependent.DatumColl.Get(j);

                    // A row whose stress or strain datum is null is skipped, while the temperature
                    // bookkeeping above has already run for it.
                    if (stress != null)
                    {
                        var qtyStress = new Quantity(stress.Value, stress.Unit);
                        var stressValue = UnitConverter.ConvertToUserUnitSystem(qtyStress);

                        if (strain != null)
                        {
                            var qtyStrain = new Quantity(strain.Value, strain.Unit);
                            var strainValue = UnitConverter.ConvertToUserUnitSystem(qtyStrain);

                            // The tuple holds (strain, stress): primary independent first,
                            // dependent second, both converted to user units.
                            var dependentVariableValue = Tuple.Create(strainValue, stressValue);
                            listStressStrain.Add(dependentVariableValue);
 
                        }
                    }
                }
                // Stores the last run, which the change check inside the loop never writes.
                resultPlasticity[previousTemp] = listStressStrain;
            }
            return resultPlasticity;
        }

        #region CurveBuilder
        /// <summary>
        /// Returns a list of stress-strain values
        /// </summary>
        public static List<Tuple<double, double>> GetCurve(this IMaterial material, string type)
        {
            // An empty list is returned for a non-plastic material; no other missing-data case is
            // caught here.
            var listStressStrain = new List<Tuple<double, double>>();

            if (material.IsPlastic())
            {
                var plastic = material.GetPlasticity();
                // Looks up the data table by type first and falls back to a qualifier match. If
                // both return null, the dereference below throws a NullReferenceException that
                // this method does not catch.
                var materialPropertyDatas = plastic.MaterialPropertyDatas.GetByType(type, "", "") ??
                                            plastic.MaterialPropertyDatas.GetByQualifier(type, null, true, true);

                var countTemp = materialPropertyDatas.PrimaryIndependent.DatumColl.Count;
                for (var j = 0; j < countTemp; j++)
                {
                    // "stress" here is the primary independent value and "strain" the first
                    // dependent, so the tuple is (primary independent, dependent), the same order
                    // GetPlasticityCurve uses.
                    var stress = materialPropertyDatas.PrimaryIndependent.DatumColl.Get(j);
                    var strain = materialPropertyDatas.Dependents.Get(0).DatumColl.Get(j);

                    // Both values are converted to the user unit system individually before
                    // pairing.
                    var qtyStress = new Quantity(stress.Value, stress.Unit);
                    var qtyStrain = new Quantity(strain.Value, strain.Unit);

                    var stressValue = UnitConverter.ConvertToUserUnitSystem(qtyStress);
                    var strainValue = UnitConverter.ConvertToUserUnitSystem(qtyStrain);

                    var dependentVariableValue = Tuple.Create(stressValue, strainValue);
                    listStressStrain.Add(dependentVariableValue);

                }
            }
            return listStressStrain;
        }

        /// <summary>
        /// Returns a list of temperature-thermal coefficient values
        /// </summary>
        public static List<Tuple<double, double>> GetIsotropicThermalCoefficientCurve(this IMaterial material, string type)
        {
            var listStressStrain = new List<Tuple<double, double>>();

            if (material.HasThermalCoefficient())
            {
                // Follows the same lookup and pairing as GetCurve, applied to the thermal
                // expansion property: each tuple is (primary independent, first dependent),
                // converted to user units.
                var plastic = material.GetThermalCoefficient();
                // Same type-then-qualifier fallback as GetCurve, with the same uncaught failure
                // when neither lookup finds a table.
                var materialPropertyDatas = plastic.MaterialPropertyDatas.GetByType(type, "", "") ??
                                            plastic.MaterialPropertyDatas.GetByQualifier(type, null, true, true);

                var countTemp = materialPropertyDatas.PrimaryIndependent.DatumColl.Count;
                for (var j = 0; j < countTemp; j++)
                {
                    var stress = materialPropertyDatas.PrimaryIndependent.DatumColl.Get(j);
                    var strain = materialPropertyDatas.Dependents.Get(0).DatumColl.Get(j);

                    var qtyStress = new Quantity(stress.Value, stress.Unit);
                    var qtyStrain = new Quantity(strain.Value, strain.Unit);

                    var stressValue = UnitConverter.ConvertToUserUnitSystem(qtyStress);
                    var strainValue = UnitConverter.ConvertToUserUnitSystem(qtyStrain);

                    var dependentVariableValue = Tuple.Create(stressValue, strainValue);
                    listStressStrain.Add(dependentVariableValue);

                }
            }
            return listStressStrain;
        }

        /// <summary>
        /// Returns a list of stress-strain values
        /// </summary>
        public static List<Tuple<double, double>> GetFoamCurve(this IMaterial material, string type)
        {
            var listStressStrain = new List<Tuple<double, double>>();

            if (material.IsFoam())
            {
                // Same pattern as GetCurve, applied to the "Low Density Foam" property and
                // returning an empty list for a non-foam material.
                var plastic = material.GetFoam();
                var materialPropertyDatas = plastic.MaterialPropertyDatas.GetByType(type, "", "") ??
                                            plastic.MaterialPropertyDatas.GetByQualifier(type, null, true, true);

                // The row count comes from the primary independent column; the first dependent
                // column is read at the same indices.
                var countTemp = materialPropertyDatas.PrimaryIndependent.DatumColl.Count;
                for (var j = 0; j < countTemp; j++)
                {
                    var stress = materialPropertyDatas.PrimaryIndependent.DatumColl.Get(j);
                    var strain = materialPropertyDatas.Dependents.Get(0).DatumColl.Get(j);

                    var qtyStress = new Quantity(stress.Value, stress.Unit);
                    var qtyStrain = new Quantity(strain.Value, strain.Unit);

                    var stressValue = UnitConverter.ConvertToUserUnitSystem(qtyStress);
                    var strainValue = UnitConverter.ConvertToUserUnitSystem(qtyStrain);

                    var dependentVariableValue = Tuple.Create(stressValue, strainValue);
                    listStressStrain.Add(dependentVariableValue);

                }
            }
            return listStressStrain;
        }
        #endregion

        public static double[] GetThermalProperty(this IMaterial material, ThermalProperties prop)
        {
            // There is no existence check: the label is used directly as the property type, for
            // example "Specific Heat".
            var dependentVariable = GetStringValue(prop);

            var prop1 = material.GetPropertyByType(dependentVariable);
            // If the property is missing, prop1 is null and GetMaterialPropertyValues reports the
            // resulting null reference as MaterialException.
            return material.GetMaterialPropertyValues(prop1, dependentVariable);
        }
        /// <summary>
        /// Retrieve the deviatoric properties of the material
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetDeviatoriqueProperty(this IMaterial material, ShearBulkProperties prop)
        {
            var results = new List<double>();
            var dependentVariable = GetStringValue(prop);

            // IsDeviatoric is true when either modulus exists, so asking for the other one finds a
            // null property and GetMaterialPropertyValues throws MaterialException for it.
            if (material.IsDeviatoric())
            {
                var shearBulk = material.GetPropertyByType(dependentVariable);
                return GetMaterialPropertyValues(material, shearBulk, dependentVariable);
            }

            return results.ToArray();
        }

        /// <summary>
        /// Recover the eos values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetEosProperty(this IMaterial material, EosPropertiesEnum prop)
        {
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.HasEos())
            {
                // Reads from the first EOS model in EosProperties order.
                var eosProp = GetEos(material);
                return GetMaterialPropertyValues(material, eosProp, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Recover the failure values
        /// </summary>
        /// <param name="material"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static double[] GetFailureProperty(this IMaterial material, FailurePropertiesEnum prop)
        {
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.HasFailureModel())
            {
                // Reads only from the first failure model in FailureProperties order; a label that
                // belongs to a later failure model in the same material throws MaterialException.
                var failProp = GetFailure(material);
                return GetMaterialPropertyValues(material, failProp, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Returns the data from a property with a given unit
        /// </summary>
        /// <param name="material"></param>
        /// <param name="materialProp"></param>
        /// <param name="propstring"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private static double[] GetMaterialPropertyValues(this IMaterial material, IMaterialProperty materialProp,
            string propstring, string unit)
        {
            var result = new List<double>();
            try
            {
                // Reads only the first data table. GetByType returns the dependent column with
                // this label, and a null at any step lands in the catch below.
                foreach (IDatum item in materialProp.MaterialPropertyDatas.Get(0).Dependents.GetByType(propstring).DatumColl
                    )
                {
                    var qty = new Quantity(item.Value, item.Unit);
                    // Converts to the caller's unit instead of the user unit system; this is the
                    // only difference from the two-argument overload.
                    var value = qty.GetConvertedValue(unit);
                    result.Add(value);
                }
                return result.ToArray();
            }
            catch (NullReferenceException)
            {
                // The label is appended to the message so the missing column can be identified.
                var msg = LSDynaSolverExtension.ID_MaterialPropertyIsMissingError + propstring;
                throw new MaterialException(material, msg);
            }
            catch (IndexOutOfRangeException)
            {
                var msg = LSDynaSolverExtension.ID_MaterialPropertyIsMissingError + propstring;
                throw new MaterialException(material, msg);
            }
        }

        /// <summary>
        /// Returns the data from a property
        /// </summary>
        /// <param name="material"></param>
        /// <param name="materialProp"></param>
        /// <param name="propstring"></param>
        /// <returns></returns>
        private static double[] GetMaterialPropertyValues(this IMaterial material, IMaterialProperty materialProp,
            string propstring)
        {
            var result = new List<double>();
            try
            {
                // Same traversal as the unit overload: first data table, dependent column by
                // label, every datum in order.
                foreach (IDatum item in materialProp.MaterialPropertyDatas.Get(0).Dependents.GetByType(propstring).DatumColl
                    )
                {
                    var qty = new Quantity(item.Value, item.Unit);
                    // Each datum keeps its own stored unit until it is converted here, so a column
                    // can mix units and still come out consistent.
                    var value = UnitConverter.ConvertToUserUnitSystem(qty);
                    result.Add(value);
                }
                return result.ToArray();
            }
            catch (NullReferenceException)
            {
                // A null property, a missing column or a missing collection all end here with the
                // label appended.
                var msg = LSDynaSolverExtension.ID_MaterialPropertyIsMissingError + propstring;
                throw new MaterialException(material, msg);
            }
            catch (IndexOutOfRangeException)
            {
                var msg = LSDynaSolverExtension.ID_MaterialPropertyIsMissingError + propstring;
                throw new MaterialException(material, msg);
            }
        }

        /// <summary>
        /// Gets a qualifier
        /// </summary>
        /// <param name="material"></param>
        /// <param name="materialProp"></param>
        /// <param name="qualifierName"></param>
        /// <returns></returns>
        private static string GetQualifier(this IMaterial material, IMaterialProperty materialProp, string qualifierName)
        {
            try
            {
                // Reads the named qualifier from the first data table only. A null property or an
                // unknown qualifier name throws NullReferenceException, which is converted below.
                var qual = materialProp.MaterialPropertyDatas.Get(0).QualifierColl.GetByName(qualifierName);
                return qual.Qualification;
            }
            catch (NullReferenceException)
            {
                var msg = LSDynaSolverExtension.ID_MaterialPropertyIsMissingError + qualifierName;
                // Only null references are converted; other exceptions from the qualifier lookup
                // pass through unchanged.
                throw new MaterialException(material, msg);
            }
        }

        public static double[] GetCompositeLimitProperty(this IMaterial material, CompositeStressLimitPropertiesEnum prop)
        {
            // Reads a composite stress limit by enum from the "Stress Limits" property. An empty
            // array means the property is absent, and a missing column throws MaterialException.
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.HasCompositeCompressiveLimits())
            {
                var compositestress = GetCompositeCompressiveLimits(material);
                return GetMaterialPropertyValues(material, compositestress, dependentVariable);
            }
            return results.ToArray();
        }

        public static double[] GetLaminatedFabricConstant(this IMaterial material, LaminatedFabricConstantsEnum prop)
        {
            // Reads a fabric constant by enum from the "Laminate Composite Fabric Constants"
            // property. An empty array means the property is absent, and a missing column throws
            // MaterialException.
            var results = new List<double>();

            var dependentVariable = GetStringValue(prop);

            if (material.HasLaminatedFabricConstants())
            {
                var fabric = GetLaminatedFabricConstants(material);
                return GetMaterialPropertyValues(material, fabric, dependentVariable);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Creation of *MAT_ADD_EROSION object, valued from material parameters
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static MatAddErosion CreateErosion(this IMaterial material)
        {
            var matAddEros = new MatAddErosion();

            // Each failure type below is checked by its own name, so several can fill the same
            // object. Failure types not handled here leave the object as constructed.
            if (material.HasFailureModel())
            {
                // Principal stress failure
                if (material.GetPropertyByType("Principal Stress Failure") != null)
                {
                    var failProp = material.GetPropertyByType("Principal Stress Failure");
                    var maximumTensileStress = GetMaterialPropertyValues(material, failProp, "Maximum Tensile Stress");
                    var maximumShearStress = GetMaterialPropertyValues(material, failProp, "Maximum Shear Stress");

                    // Only the first value is used. An empty column would make [0] throw
                    // IndexOutOfRangeException, which is not caught in this method.
                    matAddEros.sigp1 = maximumTensileStress[0];
                }

                // Principal strain failure
                if (material.GetPropertyByType("Principal Strain Failure") != null)
                {
                    var failProp = material.GetPropertyByType("Principal Strain Failure");
                    var maximumPrincipalStrain = GetMaterialPropertyValues(material, failProp, "Maximum Principal Strain");
                    var maximumShearStrain = GetMaterialPropertyValues(material, failProp, "Maximum Shear Strain");

                    // The principal strain failure fills two fields, each from the first value of
                    // its column.
                    matAddEros.mxeps = maximumPrincipalStrain[0];
                    matAddEros.epssh = maximumShearStrain[0];
                }

                // Plastic strain failure
                if (material.GetPropertyByType("Plastic Strain Failure") != null)
                {
                    var failProp = material.GetPropertyByType("Plastic Strain Failure");
                    var maximumEPS = GetMaterialPropertyValues(material, failProp, "Maximum Equivalent Plastic Strain EPS");

                    // Only the first value of the equivalent plastic strain column is used.
                    matAddEros.effeps = maximumEPS[0];
                }

                // Maximum tensile pressure failure
                if (material.GetPropertyByType("Tensile Pressure Failure") != null)
                {
                    var failProp = material.GetPropertyByType("Tensile Pressure Failure");
                    var maximumTensilePressure = GetMaterialPropertyValues(material, failProp,
                            "Maximum Tensile Pressure");

                    // Only the first tensile pressure value is used.
                    matAddEros.mnpres = maximumTensilePressure[0];
                }
            }

            return matAddEros;
        }

        /// <summary>
        /// Return Young's modulus
        /// </summary>
        public static double E(this IMaterial material)
        {
            // An "Elasticity" property takes precedence: its Young's modulus column is read even
            // when shear and bulk moduli also exist.
            if (material.IsElastic())
            {
                return material.GetPropertyForElasticity(ElasticityProperties.YoungModulus)[0];
            }
            if (material.IsDeviatoricElastic())
            {
                // K, G
                var bulkModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.BulkModulus)[0];
                var shearModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.ShearModulus)[0];

                // E = 9KG / (3K + G). With K = 160e9 and G = 80e9 this gives 115200e18 / 560e9,
                // about 205.7e9.
                var result = 9.0 * bulkModulus * shearModulus / (3 * bulkModulus + shearModulus);
                return result;
            }

            var msg = LSDynaSolverExtension.ID_YoungPoissonError;
            // Thrown when there is neither an "Elasticity" property nor both moduli, so callers
            // can check HasDensityAndElasticity first.
            throw new MaterialException(material, msg);
        }

        /// <summary>
        /// Return Poisson's ratio
        /// </summary>
        public static double pr(this IMaterial material)
        {
            if (material.IsElastic())
            {
                // Uses the "Poisson's Ratio" column of the "Elasticity" property when it exists.
                return material.GetPropertyForElasticity(ElasticityProperties.PoissonCoefficient)[0];
            }
            if (material.IsDeviatoricElastic())
            {
                // K, G
                var bulkModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.BulkModulus)[0];
                var shearModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.ShearModulus)[0];

                // nu = (3K - 2G) / (2(3K + G)). With K = 160e9 and G = 80e9 this gives 320 / 1120,
                // about 0.2857.
                var result = (3 * bulkModulus - 2 * shearModulus) / (2 * (3 * bulkModulus + shearModulus));
                return result;
            }

            var msg = LSDynaSolverExtension.ID_YoungPoissonError;
            throw new MaterialException(material, msg);
        }

        /// <summary>
        /// return true if the material has a valid elasticity and density
        /// </summary>
        public static bool HasDensityAndElasticity(this IMaterial material)
        {
            // Matches the cases E and pr accept, plus a density property, although GetDensity can
            // still fail when that property holds no data.
            return material.HasDensity() && (material.IsElastic() || material.IsDeviatoricElastic());
        }

        /// <summary>
        /// return true if each of the plasticity properties has a value, the first of which the
        /// material cards read
        /// </summary>
        public static bool HasPlasticityValues(this IMaterial material, params PlasticityProperties[] props)
        {
            // All on an empty params array is true. A material without plasticity gives an empty
            // array and so false, while a plasticity model that lacks one of the columns throws
            // MaterialException from the reader instead of returning false.
            return props.All(prop => material.GetpropertyForPlasticity(prop).Any());
        }

        /// <summary>
        /// Return bulk modulus value
        /// </summary>
        public static double BulkModulus(this IMaterial material)
        {
            // Checks run in a fixed order: elasticity first, then shear and bulk moduli, then
            // hyper-elastic models. The first source found supplies the value.
            if (material.IsElastic())
            {
                return material.GetPropertyForElasticity(ElasticityProperties.BulkModulus)[0];
            }
            if (material.IsDeviatoricElastic())
            {
                var bulkModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.BulkModulus)[0];
                return bulkModulus;
            }
            if (material.IsHyperElastic())
            {
                // Only these five hyper-elastic types give a bulk modulus. Neo-Hookean, Gent,
                // Blatz-Ko and Response Function fall through to 0.
                if (material.GetPropertyByType("Mooney-Rivlin") != null ||
                    material.GetPropertyByType("Polynomial") != null ||
                    material.GetPropertyByType("Ogden") != null ||
                    material.GetPropertyByType("Yeoh") != null ||
                    material.GetPropertyByType("Arruda-Boyce") != null)
                {
                    // [K = 2.0 / D1]
                    var materialConstantD1 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1)[0];
                    // K = 2 / D1; for D1 = 0.001 this gives 2000. A D1 within Epsilon of zero
                    // returns 0 instead of dividing.
                    if (Math.Abs(materialConstantD1) > Epsilon)
                    {
                        return 2.0 / materialConstantD1;
                    }
                    return 0;
                }
            }
            // Zero is the result when no source matches, not an exception.
            return 0;
        }

        /// <summary>
        /// Return shear modulus value
        /// </summary>
        public static double ShearModulus(this IMaterial material)
        {
            // Same precedence as BulkModulus: elasticity, then the modulus properties, then
            // hyper-elastic constants.
            if (material.IsElastic())
            {
                return material.GetPropertyForElasticity(ElasticityProperties.ShearModulus)[0];
            }
            if (material.IsDeviatoricElastic())
            {
                var shearModulus = material.GetDeviatoriqueProperty(ShearBulkProperties.ShearModulus)[0];
                return shearModulus;
            }
            if (material.IsHyperElastic())
            {
                // Both constants start at zero, so hyper-elastic types not handled below, such as
                // Neo-Hookean or Gent, end with 2 * (0 + 0) = 0.
                double materialConstantC10 = 0;
                double materialConstantC01 = 0;

                if (material.GetPropertyByType("Mooney-Rivlin") != null ||
                    material.GetPropertyByType("Polynomial") != null)
                {
                    // Mooney-Rivlin and Polynomial use G = 2(C10 + C01); C10 = 0.3 and C01 = 0.1
                    // give 0.8.
                    materialConstantC01 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01)[0];
                    materialConstantC10 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
                }

                // Checked after the Mooney-Rivlin block, so for Yeoh only C10 is set and G = 2 *
                // C10.
                if (material.GetPropertyByType("Yeoh") != null)
                {
                    materialConstantC10 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
                }

                if (material.GetPropertyByType("Ogden") != null)
                {
                    var materialConstantMu1 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu1)[0];
                    var materialConstantAlpha1 =
                        material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha1)[0];

                    double materialConstantMu2 = 0;
                    double materialConstantAlpha2 = 0;
                    double materialConstantMu3 = 0;
                    double materialConstantAlpha3 = 0;

                    // The order in DefinitionMethod decides how many Ogden pairs exist: "2nd
                    // Order" adds the second pair and "3rd Order" adds the second and third.
                    // Unread pairs stay at zero and add nothing to the sum.
                    if ((material.GetHyperElasticity().DefinitionMethod == "2nd Order") ||
                        (material.GetHyperElasticity().DefinitionMethod == "3rd Order"))
                    {
                        materialConstantMu2 =
                            material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu2)[0];
                        materialConstantAlpha2 =
                            material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha2)[0];
                    }

                    if (material.GetHyperElasticity().DefinitionMethod == "3rd Order")
                    {
                        materialConstantMu3 =
                            material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu3)[0];
                        materialConstantAlpha3 =
                            material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha3)[0];
                    }

                    // G = 0.5 * sum(alpha_i * mu_i). A first-order model with mu1 = 2 and alpha1 =
                    // 1.5 gives 1.5.
                    return 0.5 * (materialConstantAlpha1 * materialConstantMu1 + materialConstantAlpha2 * materialConstantMu2 + materialConstantAlpha3 * materialConstantMu3);
                }

                if (material.GetPropertyByType("Arruda-Boyce") != null)
                {
                    // Arruda-Boyce supplies its initial shear modulus directly.
                    return material.GetpropertyForHyperElasticity(HyperElasticityProperties.InitialShearModulus)[0];
                }

                var shearModulus = 2.0 * (materialConstantC01 + materialConstantC10);
                return shearModulus;

            }
            return 0;
        }

        /// <summary>
        /// Return K
        /// </summary>
        public static double SoundSpeed3D(this IMaterial material)
        {
            // The moduli come from BulkModulus and ShearModulus, so a hyper-elastic material with
            // no usable constants contributes zeros here.
            var bulkMod = material.BulkModulus();
            var shearmod = material.ShearModulus();
            // GetDensity throws MaterialException when the density property is missing and returns
            // 0 when its first datum is null. With a density of 0 the division yields infinity or
            // NaN instead of throwing.
            var rho = material.GetDensity();

            // Returns sqrt(K/rho + 4G/(3 rho)), like the three-argument
            // overload. With K = 160e9, G = 80e9 and rho = 8000, this gives about 5774.
            var k = Math.Sqrt(bulkMod / rho + 4 * (shearmod / 3) / rho);
            return k;
        }

        /// <summary>
        /// Return K
        /// </summary>
        public static double SoundSpeed3D(double bulkMod, double shearMod, double rho)
        {
            // Uses the constrained modulus K + 4G/3. K = 2e9, G = 0 and rho = 1000 give sqrt(2e6),
            // about 1414.
            var moduleGv = bulkMod + (4 * shearMod / 3);

            var k = Math.Sqrt(moduleGv / rho);
            return k;
        }

        /// <summary>
        /// Return C
        /// </summary>
        public static double SoundSpeed2D(double bulkModulus, double shearModulus, double rho)
        {

            // Derives E and nu from K and G with the same formulas as E and pr, then returns
            // sqrt(E / (rho(1 - nu^2))).
            var ee = 9 * bulkModulus * shearModulus / (3 * bulkModulus + shearModulus);
            var ni = (3 * bulkModulus - 2 * shearModulus) / (2 * (3 * bulkModulus + shearModulus));

            // With K = 160e9, G = 80e9 and rho = 8000, nu is about 0.2857, so this is about 7347
            // and the returned speed about sqrt(2.8e7), roughly 5291.
            var v = (1 - ni * ni) * rho;

            var c = Math.Sqrt(ee / v);
            return c;

        }



        /// <summary>
        /// Return K
        /// </summary>
        public static double SoundSpeed1D(double bulkModulus, double shearModulus, double rho)
        {

            // Returns sqrt(E / rho) with E from K and G; the same K = 160e9, G = 80e9 and rho =
            // 8000 give E about 205.7e9 and a speed of about 5071.
            var ee = 9 * bulkModulus * shearModulus / (3 * bulkModulus + shearModulus);

            var k = Math.Sqrt(ee / rho);
            return k;

        }
        
        /// <summary>
        /// with bulk and shear modulus
        /// </summary>
        private static readonly List<string> DeviatoricProperties =
            new[]
                {
                    "Shear Modulus",
                    "Bulk Modulus"
                }.ToList();

        /// <summary>
        /// List of Plasticity models
        /// </summary>
        private static readonly List<string> PlasticProperties =
            new[]
                {
                    "Isotropic Hardening",
                    "Kinematic Hardening",
                    "Anand Viscoplasticity",
                    "Johnson Cook Strength",
                    "Cowper Symonds Strength",
                    "Steinberg Guinan Strength",
                    "Zerilli Armstrong Strength",
                    "Power Law Hardening",
                    "Piecewize Linear Hardening",
                    "Transversely Anisotropic Hardening",
                    "FLD Transversely Anisotropic Hardening",
                    "3 Parameter Barlat Hardening",
                    "Barlat Anisotropic Hardening"

                }.ToList();

        /// <summary>
        /// List of Hyper-elastic models
        /// </summary>
        private static readonly List<string> HyperElasticProperties =
            new[]
                {
                    "Mooney-Rivlin",
                    "Neo-Hookean",
                    "Arruda-Boyce",
                    "Gent",
                    "Blatz-Ko",
                    "Polynomial",
                    "Yeoh",
                    "Ogden",
                    "Response Function"
                }.ToList();


        /// <summary>
        /// List of equation of state models
        /// </summary>
        private static readonly List<string> EosProperties =
            new[]
                {
                    "Ideal Gas EOS",
                    "Polynomial EOS",
                    "Shock EOS",
                     "Explosive JWL"
                }.ToList();

        /// <summary>
        /// List of Failure models
        /// </summary>
        private static readonly List<string> FailureProperties =
            new[]
                {
                    "Plastic Strain Failure",
                    "Principal Stress Failure",
                    "Principal Strain Failure",
                    "Stochastic Failure",
                    "Tensile Pressure Failure",
                    "Crack Softening Failure",
                    "Johnson Cook Failure",
                    "Grady Spall Failure",

                }.ToList();

        /// <summary>
        /// List of foam models
        /// </summary>
        private static readonly List<string> FoamProperties =
            new[]
                {
                    "Low Density Foam"
                }.ToList();

        /// <summary>
        /// List of vacuum model
        /// </summary>
        private static readonly List<string> VacuumProperties =
            new[]
                {
                    "Vacuum"
                }.ToList();

        /// <summary>
        /// List of explosive models
        /// </summary>
        private static readonly List<string> ExplosiveProperties =
            new[]
                {
                    "Explosive JWL",
                    "Explosive JWL Miller"
                }.ToList();

        /// <summary>
        /// List of concrete models
        /// </summary>
        private static readonly List<string> ConcreteProperties =
            new[]
                {
                    "Concrete EC2"
                }.ToList();
        
        /// <summary>
        /// List of thermal expansion models
        /// </summary>

        private static readonly List<string> ThermalCoefficientProperties =
            new[]
                {
                    "Coefficient of Thermal Expansion"
                }.ToList();


    }
}
