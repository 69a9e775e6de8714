using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    [ImportMigrater("14.0.0.334")]
    public class Migrater14_0_0_334 :IMigrate
    {
        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            #region Anand Viscoplasticity
            IMaterialProperty anProp = material.GetPropertyByType("Anand Viscoplasticity");
            if (anProp != null)
            {
                //isConsistent refers to whether the unit cohesive set can be used for all values
                bool isConsistent = true;
                //the one material property data for Anand, guaranteed because it does not allow data cloning
                IMaterialPropertyData anData = anProp.GetMaterialPropertyDataByType("Anand Viscoplasticity", string.Empty, string.Empty);
                if (anData != null)
                {
                    List<string> anandTypes = new List<string>();
                    anandTypes.Add("Initial Deformation Resistance So");
                    anandTypes.Add("Activation Energy Q/Universal Gas Constant R"); // "\u2044" is the correct character on ALPHA, but \u2044 shows as negative 11 because ALPHA does not technically have the symbol
                    anandTypes.Add("Pre-exponential Factor A");
                    anandTypes.Add("Hardening/Softening Constant ho");
                    anandTypes.Add("Coefficient for Deformation Resistance Saturation ŝ");

                    // One slot per quantity, keyed by the first quantity name the units manager
                    // returns for Pa, K and s^-1; an empty value means no coefficient has used
                    // that quantity yet. Lookups below go through the same first-name call so they
                    // land in these slots.
                    Dictionary<string, string> cohesiveUnits = new Dictionary<string, string>();
                    cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("Pa")[0]] = string.Empty;
                    cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("K")[0]] = string.Empty;
                    cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("s^-1")[0]] = string.Empty;
                    // Collects one indented "name : unit" line per coefficient that had a unit; it
                    // is shown in the warning and, when still empty, means no units were present.
                    string unitsText = string.Empty;
                    foreach (string typeName in anandTypes)
                    {
                        IMaterialVariable anVar = anData.GetVariableByType(typeName) as IMaterialVariable;
                        if (anVar != null)
                        {
                            if (!string.IsNullOrEmpty(anVar.Unit))
                            {
                                unitsText += "    " + typeName + " : " + anVar.Unit + "\n";
                                // The first unit for a quantity is stored; a later, different unit
                                // of the same quantity, such as MPa after Pa, makes the set
                                // inconsistent.
                                if (string.IsNullOrEmpty(cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit(anVar.Unit)[0]]))
                                {
                                    cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit(anVar.Unit)[0]] = anVar.Unit;
                                }
                                else if (cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit(anVar.Unit)[0]] != anVar.Unit)
                                {
                                    isConsistent = false;
                                }
                                ((MaterialVariableClass)(IDataVariable) anVar).Unit = string.Empty;
                                //now clear the units in the data
                                foreach (var datum in anVar.DatumColl)
                                {
                                    // Data values are kept as they are; only their unit is
                                    // cleared, matching the cleared variable unit.
                                    IDatum idatum = (IDatum)datum;
                                    idatum.SetValue(idatum.Value, string.Empty);
                                }
                            }
                        }
                    }

                    string reviseUnits = string.Empty;

                    if (isConsistent)
                    {
                        // Joins the three slots as stress, temperature, per time; e.g. MPa, K and
                        // s^-1 give "MPa, K, s^-1", while an unused slot leaves a gap such as
                        // "MPa, , ".
                        reviseUnits += cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("Pa")[0]];
                        reviseUnits += ", " + cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("K")[0]];
                        reviseUnits += ", " + cohesiveUnits[Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit("s^-1")[0]];
                        switch (reviseUnits)
                        {
                            case "Pa, K, s^-1":
                            case "dyne cm-2, K, s^-1":
                            case "ton s^-2 mm^-1, K, s^-1":
                            case "MPa, K, s^-1":
                            case "Slug s^-2 ft^-1, R, s^-1":
                            case "Slinch s^-2 in^-1, R, s^-1":
                                break;

                            // Unrecognized sets fall back to SI, which counts as consistent only
                            // when no coefficient had a unit: no units gives ", , " and ends in
                            // the Info message, while "MPa, , " ends in the warning.
                            default:
                                //unknown set to SI
                                reviseUnits = "Pa, K, s^-1";
                                isConsistent = string.IsNullOrEmpty(unitsText);
                                break;
                        }
                    }
                    if (isConsistent)
                    {
                        // Both branches add the same qualifier name; this branch uses the
                        // recognized set, or SI when nothing had a unit.
                        IQualifier newQual = anData.QualifierColl.AddNew();
                        ((Core.QualifierClass)newQual).Name = "Reference Units (Stress, Temperature, Per Time)";
                        ((Core.QualifierClass)newQual).Qualification = reviseUnits;
                        string resultMessage = Melmedex.Core.Locale.Message.Format("In version 13, Anand Viscoplasticity incorrectly allowed the specification of units for the coefficient terms, because it is not possible to convert the data.  The Reference Units must now be set, which will force a consistent solver unit system to be used for the solution.");
                        MigrationMessageEvent messageEvent1 = new MigrationMessageEvent(Melmedex.Core.Messaging.MessageType.Info, resultMessage);
                        MigrationPublishEvent.Message(messageEvent1);
                    }
                    else
                    {
                        // Here the qualifier is always SI, and the warning carries unitsText so
                        // the user sees the units that were removed.
                        IQualifier newQual = anData.QualifierColl.AddNew();
                        ((Core.QualifierClass)newQual).Name = "Reference Units (Stress, Temperature, Per Time)";
                        ((Core.QualifierClass)newQual).Qualification = "Pa, K, s^-1";
                        string resultMessage = string.Format( "In version 13, Anand Viscoplasticity incorrectly allowed the specification of units for the coefficient terms, because it is not possible to convert the data.  The Reference Units must now be set, which will force a consistent solver unit system to be used for the solution.Engineering Data attempted to set the Reference Units, but it was not possible for the units selected for the coefficients.  \n{0}We apologize for this inconvenience.",unitsText);
                        MigrationMessageEvent messageEvent2 = new MigrationMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, resultMessage);
                        MigrationPublishEvent.Message(messageEvent2);
                    }

                }

            }
            #endregion
        }
        
        #endregion
    }
}
