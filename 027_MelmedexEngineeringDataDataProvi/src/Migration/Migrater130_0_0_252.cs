using System;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    [ImportMigrater("13.0.0.252")]
    public class Migrater130_0_0_252 : IMigrate
    {

        #region IMigrate Members

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            #region Adiabatic Exponent ɣ
            IMaterialProperty gamProp = material.GetPropertyByType("Ideal Gas EOS");
            if (gamProp != null)
            {
                IMaterialPropertyData gamData = gamProp.GetMaterialPropertyDataByType("Ideal Gas EOS", string.Empty, string.Empty);
                if (gamData != null)
                {
                    string gamTypeName = "Adiabatic Exponent ɣ"; //"\u0263"
                    IMaterialVariable gamVarigam = gamData.GetMaterialVariableByType(gamTypeName);
                    if (gamVarigam != null)
                    {
                        // Only an exact type name match is renamed here, unlike the Chaboche pass
                        // below.
                        gamVarigam.TypeName = "Adiabatic Exponent γ";
                    }
                }
            }
            #endregion

            #region Material Constant ɣ
            IMaterialProperty ccProp = material.GetPropertyByType("Kinematic Hardening");
            if (ccProp != null)
            {
                IMaterialPropertyData ccData = ccProp.GetMaterialPropertyDataByType("Kinematic Hardening", "Chaboche", string.Empty);
                if (ccData != null)
                {
                    string ccTypeName = "Material Constant ɣ"; //"\u0263"
                    foreach (var item in ccData.Variables)
                    {
                        IDataVariable variable = (IDataVariable)item;
                        // Contains and Replace also handle names with more text around the old
                        // prefix, e.g. a name "Material Constant ɣ1" would become "Material
                        // Constant γ1".
                        if (variable.TypeName.Contains(ccTypeName))
                        {
                            variable.TypeName = variable.TypeName.Replace(ccTypeName, "Material Constant γ");
                        }
                    }
                }
            }
            #endregion
            #region GasketPropertyCorrection
            // Set when any table is corrected, so one warning covers all corrections no matter how
            // many Linear Unloading tables were fixed.
            bool isWarningNeeded = false;
            IMaterialProperty gprProp = material.GetPropertyByType("Gasket Model");
            if (gprProp != null)
            {

                // All data tables are scanned rather than one looked up by type, so every Linear
                // Unloading table of the gasket model is corrected.
                foreach (var item in gprProp.MaterialPropertyDatas)
                {
                    IMaterialPropertyData gprData = (IMaterialPropertyData)item;
                    if (gprData.TypeName == "Linear Unloading")
                    {
                        IMaterialVariable gprVariable = gprData.GetMaterialVariableByType("Unloading Slope");

                        if (gprVariable != null)
                        {
                            // Only a missing unit triggers the correction; a slope that already
                            // has any unit is left unchanged.
                            if (string.IsNullOrEmpty(gprVariable.Unit))
                            {
                                ((MaterialVariableClass)(IDataVariable)gprVariable).Unit = "Pa m^-1";
                                // Each datum keeps its numeric value but is re-set with the new
                                // unit so it matches the variable's unit.
                                foreach (var datum in gprVariable.DatumColl)
                                {
                                    IDatum idatum = (IDatum)datum;
                                    idatum.SetValue(idatum.Value, "Pa m^-1");
                                }
                                // Adds one row to each corrected table; the warning text asks the
                                // user to check the data and delete that undefined row.
                                gprData.AddRows(1);
                                isWarningNeeded = true;
                            }

                        }
                    }
                }

            }
            if (isWarningNeeded)
            {
                string message = String.Format("Unit was missing for 'Unloading Slope'" +
                                               " in Gasket Material Property." +
                                               " Default unit 'Pa m^-1' is now defined for 'Unloading Slope'.\n" +
                                               "New undefined row is added to force the cell state correction.\n" +
                                               "Please verify the material property data and delete undefined row.");
                StandardMessageEvent smevent = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "Gasket Property Correction", "EngineeringData", message.ToString(), null);
                EventManager.FrameworkInstance.PublishAndWait(smevent);
            }
            #endregion GasketPropertyCorrection
        }
        #endregion
    }
}
