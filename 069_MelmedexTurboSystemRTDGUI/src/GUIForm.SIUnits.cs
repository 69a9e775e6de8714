/*
 * Refreshes the turbine form so every displayed quantity appears in SI units. useSI reads each
 * named property from context.Project using the data reference that wbOperations supplies, casts
 * it to Quantity, converts it with GetConvertedValue and writes the number as culture-formatted
 * text. Input text boxes, input unit labels, titles and triangle unit labels are always
 * overwritten. The performance read-outs and velocity-triangle values are rewritten only when they
 * already show text. The shared context and wbOperations fields must be ready before the call, and
 * nothing here catches a failed read or conversion, so any exception reaches the caller.
 */
using System;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.RTDGUI
{
    public partial class GUIForm : Form
    {

        // UNITS DISPLAY SECTION

        #region Functions
        private void useSI()
        {
            // SET TEXTBOXES
            Quantity val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
            // Input boxes are always overwritten, whether or not they already hold text. "0.###"
            // keeps up to three decimals and drops trailing zeros, so 300.15 K shows as "300.15"
            // and 1200 K as "1200". string.Format uses the current culture, so the decimal
            // separator can be a comma on some machines.
            txtStagTemp.Text = string.Format("{0:0.###}", val.GetConvertedValue("K"));
            // Every value is fetched anew from the project with a fresh GetDataReference call, and
            // val only holds the latest Quantity. A null or non-Quantity property ends in an
            // exception here, either at the cast or at the conversion call, and the remaining
            // controls are then left as they were.
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
            // Pressure goes to kPa with up to three decimals, so 101325 Pa shows as "101.325" and
            // 250000 Pa as "250".
            txtStagPressure.Text = string.Format("{0:0.###}", val.GetConvertedValue("kPa"));
            // Trailing zeros are dropped, so a mass flow of 0.50 kg/s shows as "0.5".
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
            // The strings passed to GetConvertedValue use the unit library's own syntax ("kg
            // s^-1", "J kg^-1 K^-1"). They are separate from the display text set on the unit
            // labels below, so changing one does not change the other.
            txtMassFlow.Text = string.Format("{0:0.###}", val.GetConvertedValue("kg s^-1"));
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
            // Cp and R share the same unit, so both boxes are converted with "J kg^-1 K^-1".
            txtCpUser.Text = string.Format("{0:0.###}", val.GetConvertedValue("J kg^-1 K^-1"));
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
            txtRUser.Text = string.Format("{0:0.###}", val.GetConvertedValue("J kg^-1 K^-1"));
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
            // Thickness and clearance are both shown in millimetres. Whatever unit the project
            // holds them in, the conversion yields millimetres, so 0.0015 m appears as "1.5".
            txtImpellerThickness.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUser");
            txtClearUser.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));

            // SET INPUT UNITS
            lblStagTempUnits.Text = "K";
            // Unit labels are set after all boxes are filled and without any check, so once the
            // method completes each label names the unit its box was converted to.
            lblStagPressureUnits.Text = "KPa";
            lblMassFlowUnits.Text = "kg/s";
            lblCpUserUnits.Text = "J/Kg K";
            lblRUserUnits.Text = "J/Kg K";
            lblImpellerThicknessUnits.Text = "mm";
            lblClearUserUnits.Text = "mm";

            // PERFORMANCE UNITS
            if (!lblT01.Text.Equals(""))
            {
                // The test compares against the empty string only. A read-out that has never been
                // filled stays blank, while one holding any text, even a space, is refreshed.
                // StagTemp is read a second time here rather than reusing the value taken for the
                // input box.
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
                // Read-outs use their own precision, which can differ from the matching input box.
                // T01 uses "0.##", so 300.156 K shows as "300.16" here but "300.156" in the box.
                lblT01.Text = string.Format("{0:0.##}", val.GetConvertedValue("K"));
            }
            if (!lblP01.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
                lblP01.Text = string.Format("{0:0.###}", val.GetConvertedValue("kPa"));
            }
            if (!lblMass.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
                // Mass flow uses two decimals here and three in its input box, so 2.4567 kg/s
                // reads "2.46" in the table and "2.457" in the box.
                lblMass.Text = string.Format("{0:0.##}", val.GetConvertedValue("kg s^-1"));
            }
            if (!lblSpecHtUser.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
                // "0.#" gives one decimal, so 1148.47 shows as "1148.5".
                lblSpecHtUser.Text = string.Format("{0:0.#}", val.GetConvertedValue("J kg^-1 K^-1"));
            }
            if (!lblGasConstUser.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
                // R gets the same one-decimal format as Cp, so 287.058 shows as "287.1".
                lblGasConstUser.Text = string.Format("{0:0.#}", val.GetConvertedValue("J kg^-1 K^-1"));
            }
            if (!lblImpThk.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
                lblImpThk.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblPower.Text.Equals(""))
            {
                // Power is the only value converted to kilowatts, and its title below is set to
                // match.
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Power");
                // Three decimals of kilowatts, so 125432 W gives "125.432".
                lblPower.Text = string.Format("{0:0.###}", val.GetConvertedValue("kW"));
            }
            if (!lblT3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T3");
                // Static and total exit temperatures share the two-decimal kelvin format of the
                // T01 read-out.
                lblT3.Text = string.Format("{0:0.##}", val.GetConvertedValue("K"));
            }
            if (!lblT03.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T03");
                lblT03.Text = string.Format("{0:0.##}", val.GetConvertedValue("K"));
            }
            if (!lblP3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P3");
                // Exit static and total pressures use the same kPa format as the P01 read-out.
                lblP3.Text = string.Format("{0:0.###}", val.GetConvertedValue("kPa"));
            }
            if (!lblP03.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P03");
                lblP03.Text = string.Format("{0:0.###}", val.GetConvertedValue("kPa"));
            }
            if (!lblU2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
                // Inlet velocity components all use m/s with three decimals, so 452.3678 shows as
                // "452.368".
                lblU2.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblV2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
                lblV2.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblW2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
                lblW2.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblVw2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
                lblVw2.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblVr2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
                lblVr2.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            // The stage-3 read-outs take the shroud values for U3 and W3 and the rms values for
            // V3, Vw3 and Vax3. Their titles below carry no such suffix, so the property names
            // here are the only record of which station value is shown.
            if (!lblU3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
                lblU3.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblV3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
                lblV3.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblW3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
                lblW3.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblVw3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
                lblVw3.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblVax3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
                lblVax3.Text = string.Format("{0:0.###}", val.GetConvertedValue("m s^-1"));
            }
            if (!lblD2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D2");
                // Diameters and the tip width are converted to millimetres, so 0.12 m shows as
                // "120".
                lblD2.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblTipWidth.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "TipWidth");
                lblTipWidth.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblD3hub.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3hub");
                // Hub and shroud exit diameters are separate read-outs, each checked on its own,
                // so one can be refreshed while the other stays blank.
                lblD3hub.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblD3shroud.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3shroud");
                lblD3shroud.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            // The nozzle exit diameter uses the same millimetre format, and its title below calls
            // it "Inner Dia".
            if (!lblNozExitDiam.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozExitDiameter");
                lblNozExitDiam.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblNozVlessRatio.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozVlessRatio");
                lblNozVlessRatio.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm"));
            }
            if (!lblNozThtArea.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozThtArea");
                // Throat area is converted as an area in mm^2, unlike the other lengths on this
                // screen.
                lblNozThtArea.Text = string.Format("{0:0.###}", val.GetConvertedValue("mm^2"));
            }

            // TITLE UNITS
            lblT01Title.Text = "T01 (K)";
            // Titles are written whether or not their read-out holds a value. Each names the unit
            // its read-out was converted to above.
            lblP01Title.Text = "P01 (KPa)";
            lblMassTitle.Text = "Mass (kg/s)";
            lblSpecHtUserTitle.Text = "Cp (J/Kg K)";
            lblGasConstUserTitle.Text = "R (J/Kg K)";
            lblImpThkTitle.Text = "Imp Thk (mm)";
            lblPowerTitle.Text = "Pwr (KW)";
            lblT3Title.Text = "T3 (K)";
            lblT03Title.Text = "T03 (K)";
            lblP3Title.Text = "P3 (KPa)";
            lblP03Title.Text = "P03 (KPa)";
            lblU2Title.Text = "U2 (m/s)";
            lblV2Title.Text = "V2 (m/s)";
            lblW2Title.Text = "W2 (m/s)";
            lblVw2Title.Text = "Vw2 (m/s)";
            lblVr2Title.Text = "Vr2 (m/s)";
            lblU3Title.Text = "U3 (m/s)";
            lblV3Title.Text = "V3 (m/s)";
            lblW3Title.Text = "W3 (m/s)";
            lblVw3Title.Text = "Vw3 (m/s)";
            lblVax3Title.Text = "Vax3 (m/s)";
            lblD2Title.Text = "d2 (mm)";
            lblTipWidthTitle.Text = "Tip Width (mm)";
            lblD3hubTitle.Text = "d3hub (mm)";
            lblD3shroudTitle.Text = "d3shr (mm)";
            lblNozExitDiamTitle.Text = "Inner Dia (mm)";
            lblNozVlessRatioTitle.Text = "Vless A/R (mm)";
            lblNozThtAreaTitle.Text = "Tht Area (mm" + '\u00B2' + ")";

            // TRIANGLE UNITS
            if (!vtlblU2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
                // Triangle text carries an "=   " prefix and one decimal, so 452.36 m/s shows as
                // "=   452.4". Because the prefix is part of Text, a label counts as filled once
                // it has been written, so the test skips only labels never written.
                vtlblU2.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblV2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
                // The triangle shows one decimal while the table's lblV2 shows three, so the two
                // can differ in the last digits, for example "=   310.2" against "310.246".
                vtlblV2.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblW2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
                vtlblW2.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblVr2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
                vtlblVr2.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblVw2.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
                vtlblVw2.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblU3.Text.Equals(""))
            {
                // The triangle uses the same shroud and rms properties as the stage-3 read-outs
                // above, so the diagram and the table show the same station values.
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
                vtlblU3.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblV3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
                vtlblV3.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblW3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
                vtlblW3.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblVax3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
                vtlblVax3.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            if (!vtlblVw3.Text.Equals(""))
            {
                val = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
                // Vw3 is handled after Vax3 here, the reverse of the table order. Each label is
                // read and written independently, so the order has no effect on the result.
                vtlblVw3.Text = "=   " + string.Format("{0:0.#}", val.GetConvertedValue("m s^-1"));
            }
            // The triangle unit labels are set unconditionally, like the titles, so they show m/s
            // even where the value beside them is still blank.
            vtlblU2units.Text = "m/s";
            // Together these ten labels cover the five inlet and five exit triangle values.
            vtlblV2units.Text = "m/s";
            vtlblW2units.Text = "m/s";
            vtlblVr2units.Text = "m/s";
            vtlblVw2units.Text = "m/s";
            vtlblU3units.Text = "m/s";
            vtlblV3units.Text = "m/s";
            vtlblW3units.Text = "m/s";
            vtlblVax3units.Text = "m/s";
            vtlblVw3units.Text = "m/s";
        }
        #endregion
    }
}
