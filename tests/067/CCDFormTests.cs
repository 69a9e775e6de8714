/*
 * Drives the compressor designer window as a user would. Each test opens a GUIForm on a new CCD
 * design, types into named text boxes, clicks Calculate and reads both the entity and the labels
 * back. All form work goes through UiThread.Run so the windows are made and disposed on one
 * thread, and the using block disposes each form before the test ends.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.CCDGUI;
using Melmedex.TurboSystem.Host;
using Melmedex.Tests.P069;
using Xunit;

namespace Melmedex.Tests.P067
{
    [Collection("TurboSystem")]
    public class CCDFormTests
    {
        /// <summary>
        /// Controls.Find with true searches all nested controls. A missing name throws on the [0]
        /// index and a wrong type throws on the cast, either of which fails the test.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static GUIForm Open(out CCDBladeDesign design)
        {
            Session session = new Session();
            Project project = session.Project;
            design = new CCDBladeDesign(project, "CCD");
            GUIForm form = new GUIForm(design, session.CommandManager.RootContext);
            form.Show();
            return form;
        }

        [Fact]
        public void CalculateDesignsTheStageFromTheEnteredDutyAndShowsItsResults()
        {
            UiThread.Run(() =>
            {
                CCDBladeDesign design;
                using (GUIForm form = Open(out design))
                {
                    Find<TextBox>(form, "txtPressureRatio").Text = "3";
                    Find<TextBox>(form, "txtMassFlow").Text = "1.5";
                    Find<Button>(form, "btnCalculate").PerformClick();

                    // Checks that the Calculate click carried the typed texts into the entity.
                    Assert.Equal(3.0, design.PressureRatio);
                    Assert.Equal(1.5, design.MassFlow.GetConvertedValue("kg s^-1"), 6);
                    // The label is parsed with the current culture, so the form must format it the
                    // same way; the check allows ±0.01 kW.
                    double power = double.Parse(Find<Label>(form, "lblPower").Text, CultureInfo.CurrentCulture);
                    Assert.InRange(power, design.Power.GetConvertedValue("kW") - 0.01, design.Power.GetConvertedValue("kW") + 0.01);
                    Assert.InRange(design.EtaIsen, 0.6f, 0.95f);
                    // Work from the stagnation temperature rise matches the power.
                    Assert.InRange(design.Power.Value / (1.5 * 1005 * (design.T05rms.Value - 288.15)), 0.99, 1.01);
                }
            });
        }

        [Fact]
        public void SwitchingToImperialShowsTheSameValuesInImperialUnits()
        {
            UiThread.Run(() =>
            {
                CCDBladeDesign design;
                using (GUIForm form = Open(out design))
                {
                    // Calculates first so that there are results to convert before the unit system
                    // changes.
                    Find<Button>(form, "btnCalculate").PerformClick();
                    // Both radio buttons are set explicitly rather than relying on the group to
                    // clear SI.
                    Find<RadioButton>(form, "radioSI").Checked = false;
                    Find<RadioButton>(form, "radioImp").Checked = true;

                    Assert.False(design.SIunits);
                    // The mass flow box must now show the same flow in lb/s, equal to two decimal
                    // places.
                    Assert.Equal(design.MassFlow.GetConvertedValue("lb s^-1"), double.Parse(Find<TextBox>(form, "txtMassFlow").Text, CultureInfo.CurrentCulture), 2);
                    Assert.InRange(double.Parse(Find<Label>(form, "lblPower").Text, CultureInfo.CurrentCulture), design.Power.GetConvertedValue("HP") - 0.01, design.Power.GetConvertedValue("HP") + 0.01);
                }
            });
        }

        [Fact]
        public void AnEntryOutOfRangeStopsTheCalculationAndKeepsTheEarlierEntries()
        {
            UiThread.Run(() =>
            {
                CCDBladeDesign design;
                using (GUIForm form = Open(out design))
                {
                    Find<TextBox>(form, "txtMassFlow").Text = "2";
                    Find<TextBox>(form, "txtStagTemp").Text = "-5";
                    Find<Button>(form, "btnCalculate").PerformClick();

                    // The negative temperature stops the run with this message, disables the
                    // calculation box and shows OK. The mass flow of 2 entered before it is still
                    // on the entity.
                    Assert.Contains("stagnation temperature must be > 0", Find<Label>(form, "lblErrorMsg").Text);
                    Assert.False(Find<GroupBox>(form, "calculationBox").Enabled);
                    Assert.True(Find<Button>(form, "btnOK").Visible);
                    Assert.Equal(2.0, design.MassFlow.GetConvertedValue("kg s^-1"), 6);
                }
            });
        }
    }
}
