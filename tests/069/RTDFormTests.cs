/*
 * Drives the turbine designer window. Each test opens a GUIForm on a new RTD design, activates it,
 * enters values into named controls and clicks Calculate. It then checks the entity, the power
 * label or the error display. All form work runs through UiThread.Run on the single window thread.
 */
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.RTDGUI;
using Xunit;

namespace Melmedex.Tests.P069
{
    [Collection("TurboSystem")]
    public class RTDFormTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static GUIForm Open(out RTDBladeDesign design)
        {
            Session session = new Session();
            Project project = session.Project;
            design = new RTDBladeDesign(project, "RTD");
            GUIForm form = new GUIForm(design, session.CommandManager.RootContext);
            form.Show();
            // Form.OnActivated is protected, so it is called through reflection to raise Activated
            // as if the window had taken focus.
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { System.EventArgs.Empty });
            return form;
        }

        [Fact]
        public void CalculateDesignsTheTurbineFromTheEnteredDutyAndShowsItsPower()
        {
            UiThread.Run(() =>
            {
                RTDBladeDesign design;
                using (GUIForm form = Open(out design))
                {
                    Find<TextBox>(form, "txtMassFlow").Text = "0.3";
                    // Choosing the correlation radio button and the second list entry must clear
                    // EtaUserOpt and set EtaCorrel to index 1.
                    Find<RadioButton>(form, "radioCorrelationEff").Checked = true;
                    Find<ComboBox>(form, "etaCorrelList").SelectedIndex = 1;
                    Find<Button>(form, "btnCalculate").PerformClick();

                    Assert.Equal(0.3, design.MassFlow.GetConvertedValue("kg s^-1"), 6);
                    Assert.False(design.EtaUserOpt);
                    Assert.Equal(1, design.EtaCorrel);
                    double power = double.Parse(Find<Label>(form, "lblPower").Text, CultureInfo.CurrentCulture);
                    // The power label must match the entity's power in kW to two decimal places.
                    Assert.Equal(design.Power.GetConvertedValue("kW"), power, 2);
                    Assert.InRange(design.EtaStageTT, 0.5f, 1f);
                }
            });
        }

        [Fact]
        public void AnInvalidEntryStopsTheCalculationAndShowsTheError()
        {
            UiThread.Run(() =>
            {
                RTDBladeDesign design;
                using (GUIForm form = Open(out design))
                {
                    // A non-numeric expansion ratio must stop the run and name the field in the
                    // error label.
                    Find<TextBox>(form, "txtExpRatio").Text = "two";
                    Find<Button>(form, "btnCalculate").PerformClick();

                    Assert.Contains("expansion ratio", Find<Label>(form, "lblErrorMsg").Text);
                    Assert.False(Find<GroupBox>(form, "calculationBox").Enabled);
                    // OK dismisses the error and enables the calculation box again.
                    Find<Button>(form, "btnOK").PerformClick();
                    Assert.True(Find<GroupBox>(form, "calculationBox").Enabled);
                }
            });
        }
    }
}
