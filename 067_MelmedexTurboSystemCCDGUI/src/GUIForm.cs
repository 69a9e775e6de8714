/*
 * Rewrites all the unit-dependent text on the form when the unit system is switched between SI and
 * imperial. The radio button handler stores the choice in the project under a write lock on the
 * data container, then calls one of two matching methods. Each method reads stored quantities from
 * the project by property name, converts them to a fixed unit string, and formats them into the
 * input text boxes. It then sets the unit labels, refreshes result labels only if they already
 * show text, and always rewrites the column titles. The two methods must be kept in step, field
 * for field.
 */
using System;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using System.Xml.XPath;
using Melmedex.TurboSystem.CCDGUI;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CCDGUI
{
    public partial class GUIForm : Form
    {
        #region Set Units

        /// <summary>
        /// Fills the form with SI values. Each block reads the value from the project, not from the
        /// text box, so any text already in a box is replaced by the stored value in the new units.
        /// </summary>
        private void useSI()
        {
            // One local is reused for every property, and each assignment replaces the previous
            // quantity just before it is formatted.
            Quantity quantity;
            // The direct cast requires the property to hold a Quantity, and any other type throws
            // InvalidCastException. A null result passes the cast but fails at GetConvertedValue
            // on the next line.
            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
            // The custom format "0.###" keeps up to three decimals and drops trailing zeros, so
            // 2.5 shows as "2.5" and 2.34567 as "2.346". The decimal separator follows the current
            // culture.
            txtMassFlow.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("kg s^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
            txtStagTemp.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("K"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
            txtStagPressure.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("Pa"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
            // The input box shows RUser. The result section further down reads RGas, which is a
            // separate property.
            txtRUser.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("J kg^-1 K^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NuUser");
            // Viscosities use "e3", scientific notation with three decimals. For example, 1.5E-05
            // prints as "1.500e-005", whereas "0.###" would print it as "0".
            txtNuUser.Text = string.Format("{0:e3}", quantity.GetConvertedValue("m^2 s^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MuUser");
            txtMuUser.Text = string.Format("{0:e3}", quantity.GetConvertedValue("Pa s"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalPressure");
            txtCriticalPressure.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("Pa"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalTemp");
            txtCriticalTemp.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("K"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalVol");
            // Specific volume allows six optional decimals, so 0.0043 stays "0.0043" where "0.###"
            // would give "0.004".
            txtCriticalVol.Text = string.Format("{0:0.######}", quantity.GetConvertedValue("kg^-1 m^3"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3Hub");
            // The unit string passed to GetConvertedValue and the label text set further down are
            // separate literals, so they must be changed together.
            txtD3Hub.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("mm"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkHub");
            txtThkHub.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("mm"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3ShrUser");
            txtD3ShrUser.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("mm"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkShr");
            txtThkShr.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("mm"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUser");
            txtClearUser.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("mm"));

            // Unit labels are plain text and are not derived from the conversion strings above.
            // Changing a conversion unit therefore needs the matching label changed here.
            lblMassFlowUnits.Text = "kg/s";
            lblStagTempUnits.Text = "K";
            lblStagPressureUnits.Text = "Pa";
            lblRUserUnits.Text = "J/Kg K";
            // Adding a char to a string concatenates, giving "m²/s". If both operands were chars,
            // + would add their numeric codes instead.
            lblNuUserUnits.Text = "m"+'²'+"/s";
            lblMuUserUnits.Text = "Pa s";
            lblCriticalPressureUnits.Text = "Pa";
            lblCriticalTempUnits.Text = "K";
            lblCriticalVolUnits.Text = "m" + '³' + "/kg";
            lblD3HubUnits.Text = "mm";
            lblThkHubUnits.Text = "mm";
            lblD3ShrUnits.Text = "mm";
            lblThkShrUnits.Text = "mm";
            lblClearUserUnits.Text = "mm";

            //PostProcessing

            if (!lblMass.Text.Equals(""))
            {
                // A result label is refreshed only when it already holds text. An empty label
                // stays empty, so a unit switch never fills in results that were not being
                // displayed.
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
                // Results use fixed decimals, so "0.000" always prints three places: 1.5 shows as
                // "1.500", unlike the "0.###" used for the input box.
                lblMass.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("kg s^-1"));
            }

            if (!lblT0in.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
                lblT0in.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("K"));
            }

            if (!lblP0in.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
                // The result pressure is converted to kPa while the input box uses Pa. The P0in
                // title set at the end says kPa to match.
                lblP0in.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kPa"));
            }

            if (!lblGasConst.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RGas");
                // The gas-constant result comes from RGas, not from the RUser value shown in the
                // input box.
                lblGasConst.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("J kg^-1 K^-1"));
            }

            if (!lblNu.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Nu");
                // "e2" prints two decimals in scientific notation, so 1.5E-05 becomes "1.50e-005".
                lblNu.Text = string.Format("{0:e2}", quantity.GetConvertedValue("m^2 s^-1"));
            }

            if (!lblThub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkHub");
                // Thicknesses are shown to one decimal in mm here. The imperial method shows three
                // decimals in inches.
                lblThub.Text = string.Format("{0:0.0}", quantity.GetConvertedValue("mm"));
            }

            if (!lblTshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkShr");
                lblTshr.Text = string.Format("{0:0.0}", quantity.GetConvertedValue("mm"));
            }

            //PostProcessing-LE
            if (!lblVrmsLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VrmsLE");
                // Leading-edge results follow the same rule. Each label is checked on its own, so
                // a partly filled section stays partly filled after the switch.
                lblVrmsLE.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblThroatAreaLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThroatAreaLE");
                // Throat area is converted to mm^2 with one decimal. The title built at the end
                // carries the matching mm² suffix.
                lblThroatAreaLE.Text = string.Format("{0:0.0}", quantity.GetConvertedValue("mm^2"));
            }
            if (!lblH0LE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "H0LE");
                // Enthalpy is shown in kJ/kg here and in BTU/lb in the imperial method, so the
                // conversion string and the H0 title change together.
                lblH0LE.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kJ kg^-1"));
            }
            if (!lblSLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "SLE");
                lblSLE.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("J kg^-1 K^-1"));
            }

            // Hub, rms and shroud rows each have their own diameter and velocity labels. All three
            // share the single titles lblDLETitle, lblVwLETitle and lblVmLETitle set at the end.
            if (!lblDLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLEhub");
                lblDLEhub.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("mm"));
            }
            if (!lblVwLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLEhub");
                lblVwLEhub.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblVmLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLEhub");
                lblVmLEhub.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblDLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLErms");
                lblDLErms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("mm"));
            }
            if (!lblVwLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLErms");
                lblVwLErms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblVmLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLErms");
                lblVmLErms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblDLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLEshr");
                lblDLEshr.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("mm"));
            }
            if (!lblVwLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLEshr");
                lblVwLEshr.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblVmLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLEshr");
                lblVmLEshr.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }

            //PostProcessing-TE
            if (!lblD5.Text.Equals(""))
            {
                // Trailing-edge results use the same filled-label check as the sections above.
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D5");
                lblD5.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("mm"));
            }
            if (!lblB5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "B5");
                // Tip width gets three fixed decimals in mm, one more than the diameter above it.
                lblB5.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("mm"));
            }
            if (!lblP05rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P05rms");
                // Both pressures in this section are converted to kPa, matching the P0 and P
                // titles set below.
                lblP05rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kPa"));
            }
            if (!lblP5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P5rms");
                lblP5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kPa"));
            }
            if (!lblT05rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T05rms");
                lblT05rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("K"));
            }
            if (!lblH05.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "H05");
                lblH05.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kJ kg^-1"));
            }
            if (!lblS5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "S5");
                lblS5.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("J kg^-1 K^-1"));
            }
            if (!lblU5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U5");
                lblU5.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblW5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W5rms");
                lblW5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }
            if (!lblV5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V5rms");
                lblV5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("m s^-1"));
            }

            // Power is shown in kW. The imperial method converts the same property to HP.
            if (!lblPower.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Power");
                lblPower.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("kW"));
            }

            // Titles are rewritten unconditionally, even when the result labels under them are
            // blank, so each column header always names the current unit.
            lblMassTitle.Text = "Mass (kg/s)";
            lblT0inTitle.Text = "T0in (K)";
            lblP0inTitle.Text = "P0in (kPa)";
            lblGasConstTitle.Text = "Rgas (J/kg K)";
            lblNuTitle.Text = "Nu (m" + '²' + "/s)";
            lblThubTitle.Text = "Thub (mm)";
            lblTshrTitle.Text = "Tshr (mm)";
            lblVrmsLETitle.Text = "V_rms (m/s)";
            lblThroatAreaLETitle.Text = "A_throat (mm" + '²' + ")";
            lblH0LETitle.Text = "H0 (kJ/kg)";
            lblSLETitle.Text = "s (J/kg K)";
            // This one title serves the hub, rms and shroud diameter labels alike.
            lblDLETitle.Text = "Dia (mm)";
            lblVwLETitle.Text = "Vw (m/s)";
            lblVmLETitle.Text = "Vm (m/s)";
            lblD5Title.Text = "Dia (mm)";
            lblB5Title.Text = "Tip width (mm)";
            lblP05rmsTitle.Text = "P0 (kPa)";
            lblP5rmsTitle.Text = "P (kPa)";
            lblT05rmsTitle.Text = "T0 (K)";
            lblH05Title.Text = "H0 (kJ/kg)";
            lblS5Title.Text = "s (J/kg K)";
            lblU5Title.Text = "U (m/s)";
            lblW5rmsTitle.Text = "W_rms (m/s)";
            lblV5rmsTitle.Text = "V_rms (m/s)";
            lblPowerTitle.Text = "power (kW)";
        }

        /// <summary>
        /// Mirror of useSI for imperial units: same properties, same order and same filled-label
        /// rule, with different unit strings, decimal counts and label text. A field handled in
        /// only one of the two methods is left unchanged when switching to the other system.
        /// </summary>
        private void useImperial()
        {
            Quantity quantity;
            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
            // Inputs keep the "0.###" format used by the SI method, so at most three decimals show
            // in the new units too.
            txtMassFlow.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("lb s^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
            // Temperatures are requested as "F" for both inputs and results. Any offset between
            // scales is handled inside GetConvertedValue, not here.
            txtStagTemp.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("F"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
            txtStagPressure.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("psi"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
            // The gas constant allows five optional decimals here instead of three, so a value
            // such as 0.06854 prints in full rather than as "0.069".
            txtRUser.Text = string.Format("{0:0.#####}", quantity.GetConvertedValue("BTU lb^-1 F^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NuUser");
            // Kinematic viscosity keeps the "e3" scientific format, now in ft^2/s.
            txtNuUser.Text = string.Format("{0:e3}", quantity.GetConvertedValue("ft^2 s^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MuUser");
            txtMuUser.Text = string.Format("{0:e3}", quantity.GetConvertedValue("lb ft^-1 s^-1"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalPressure");
            txtCriticalPressure.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("psi"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalTemp");
            txtCriticalTemp.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("F"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CriticalVol");
            // The conversion string is "lb^-1 ft^3", while the label below is written as ft³/lbm.
            // These are two separate literals to keep aligned.
            txtCriticalVol.Text = string.Format("{0:0.######}", quantity.GetConvertedValue("lb^-1 ft^3"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3Hub");
            // Lengths switch from mm to inches but keep three optional decimals, so 0.0625 in
            // shows as "0.063".
            txtD3Hub.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("in"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkHub");
            txtThkHub.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("in"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3ShrUser");
            txtD3ShrUser.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("in"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkShr");
            txtThkShr.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("in"));

            quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUser");
            txtClearUser.Text = string.Format("{0:0.###}", quantity.GetConvertedValue("in"));

            lblMassFlowUnits.Text = "lb/s";
            // The degree sign is a char placed first. Because the right operand is a string, +
            // still concatenates and gives "°F".
            lblStagTempUnits.Text = '°' + "F";
            lblStagPressureUnits.Text = "psi";
            lblRUserUnits.Text = "btu/lb " +  '°' + "F";
            lblNuUserUnits.Text = "ft" + '²' + "/s";
            lblMuUserUnits.Text = "lb/ft s";
            lblCriticalPressureUnits.Text = "psi";
            lblCriticalTempUnits.Text = '°' + "F";
            lblCriticalVolUnits.Text = "ft" + '³' + "/lbm";
            lblD3HubUnits.Text = "in";
            lblThkHubUnits.Text = "in";
            lblD3ShrUnits.Text = "in";
            lblThkShrUnits.Text = "in";
            lblClearUserUnits.Text = "in";

            //PostProcessing

            if (!lblMass.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
                // Same filled-label check as in useSI; only the unit string changes.
                lblMass.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("lb s^-1"));
            }

            if (!lblT0in.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
                // The result temperature uses two fixed decimals, the same as the SI version in K.
                lblT0in.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("F"));
            }

            if (!lblP0in.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
                lblP0in.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("psi"));
            }

            if (!lblGasConst.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RGas");
                // The gas constant in BTU/(lb °F) is printed with four fixed decimals, against two
                // for J/(kg K) in useSI.
                lblGasConst.Text = string.Format("{0:0.0000}", quantity.GetConvertedValue("BTU lb^-1 F^-1"));
            }

            if (!lblNu.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Nu");
                lblNu.Text = string.Format("{0:e2}", quantity.GetConvertedValue("ft^2 s^-1"));
            }

            if (!lblThub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkHub");
                // Thicknesses in inches get three fixed decimals, where the millimetre version
                // uses one.
                lblThub.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }

            if (!lblTshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThkShr");
                lblTshr.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }

            //PostProcessing-LE
            if (!lblVrmsLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VrmsLE");
                lblVrmsLE.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblThroatAreaLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ThroatAreaLE");
                // Throat area in in^2 gets four fixed decimals, against one in mm^2.
                lblThroatAreaLE.Text = string.Format("{0:0.0000}", quantity.GetConvertedValue("in^2"));
            }
            if (!lblH0LE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "H0LE");
                // Enthalpy is converted to BTU/lb with two decimals, matching the "H0 (btu/lb)"
                // title below.
                lblH0LE.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("BTU lb^-1"));
            }
            if (!lblSLE.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "SLE");
                lblSLE.Text = string.Format("{0:0.0000}", quantity.GetConvertedValue("BTU lb^-1 F^-1"));
            }

            // Leading-edge diameters in inches get three decimals. Velocities in ft/s keep the two
            // decimals used in the SI method.
            if (!lblDLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLEhub");
                lblDLEhub.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }
            if (!lblVwLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLEhub");
                lblVwLEhub.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblVmLEhub.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLEhub");
                lblVmLEhub.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblDLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLErms");
                lblDLErms.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }
            if (!lblVwLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLErms");
                lblVwLErms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblVmLErms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLErms");
                lblVmLErms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblDLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "DLEshr");
                lblDLEshr.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }
            if (!lblVwLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VwLEshr");
                lblVwLEshr.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblVmLEshr.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "VmLEshr");
                lblVmLEshr.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }

            //PostProcessing-TE
            if (!lblD5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D5");
                lblD5.Text = string.Format("{0:0.000}", quantity.GetConvertedValue("in"));
            }
            if (!lblB5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "B5");
                // Tip width gets four decimals in inches, one more than the diameter above it.
                lblB5.Text = string.Format("{0:0.0000}", quantity.GetConvertedValue("in"));
            }
            if (!lblP05rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P05rms");
                lblP05rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("psi"));
            }
            if (!lblP5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P5rms");
                lblP5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("psi"));
            }
            if (!lblT05rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T05rms");
                lblT05rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("F"));
            }
            if (!lblH05.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "H05");
                lblH05.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("BTU lb^-1"));
            }
            if (!lblS5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "S5");
                // Entropy in BTU/(lb °F) gets four decimals, the same as the leading-edge entropy.
                lblS5.Text = string.Format("{0:0.0000}", quantity.GetConvertedValue("BTU lb^-1 F^-1"));
            }
            if (!lblU5.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U5");
                lblU5.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblW5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W5rms");
                lblW5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }
            if (!lblV5rms.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V5rms");
                lblV5rms.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("ft s^-1"));
            }

            if (!lblPower.Text.Equals(""))
            {
                quantity = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Power");
                // Power is converted with the unit string "HP", while the title below writes it as
                // "hp".
                lblPower.Text = string.Format("{0:0.00}", quantity.GetConvertedValue("HP"));
            }

            lblMassTitle.Text = "Mass (lb/s)";
            // Titles build the degree sign the same way as the unit labels above, by joining a
            // char with a string.
            lblT0inTitle.Text = "T0in (" + '°' + "F)";
            lblP0inTitle.Text = "P0in (psi)";
            lblGasConstTitle.Text = "Rgas (btu/lb " + '°' + "F)";
            lblNuTitle.Text = "Nu (ft" + '²' + "/s)";
            lblThubTitle.Text = "Thub (in)";
            lblTshrTitle.Text = "Tshr (in)";
            lblVrmsLETitle.Text = "V_rms (ft/s)";
            lblThroatAreaLETitle.Text = "A_throat (in"+'²'+")";
            lblH0LETitle.Text = "H0 (btu/lb)";
            lblSLETitle.Text = "s (btu/lb "+ '°' +"F)";
            lblDLETitle.Text = "Dia (in)";
            lblVwLETitle.Text = "Vw (ft/s)";
            lblVmLETitle.Text = "Vm (ft/s)";
            lblD5Title.Text = "Dia (in)";
            lblB5Title.Text = "Tip width (in)";
            lblP05rmsTitle.Text = "P0 (psi)";
            lblP5rmsTitle.Text = "P (psi)";
            // The brackets only make the char join "F)" first. The result is still the string "T0
            // (°F)", the same as the other temperature titles.
            lblT05rmsTitle.Text = "T0 (" + ('°' + "F)");
            lblH05Title.Text = "H0 (btu/lb)";
            lblS5Title.Text = "s (btu/lb " + '°' + "F)";
            lblU5Title.Text = "U (ft/s)";
            lblW5rmsTitle.Text = "W_rms (ft/s)";
            lblV5rmsTitle.Text = "V_rms (ft/s)";
            lblPowerTitle.Text = "power (hp)";
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// CheckedChanged fires both when radioSI becomes checked and when it is cleared by
        /// choosing another radio button in its group. This one handler therefore covers switching
        /// in either direction.
        /// </summary>
        private void radioSI_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // The project write and the whole refresh run under a write lock on the data
            // reference's container. The using block releases the lock on exit, including when a
            // cast or conversion inside the refresh throws.
            using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(wbOperations.GetDataReference().Container))
            {
                // The choice is stored before branching. The branch below reads
                // guiDataModel.SIunits, not radioSI.Checked, so the method chosen follows that
                // model's value after this write.
                context.Project.SetProperty(wbOperations.GetDataReference(), "SIunits", radioSI.Checked);
                // Both methods reread every property from the project, so the displayed values
                // depend only on the stored quantities and the chosen system, never on what the
                // boxes showed before.
                if (guiDataModel.SIunits)
                    useSI();
                else
                    useImperial();
            }
        }
        #endregion
    }
}
