/*
 * Drives a quantity entry widget on a tool form inside UiThread.Run. A 20 mm value set on the
 * CCDBladeDesign object is shown in inches, and then three typed entries are pushed back into the
 * project. The form's error callbacks land in its Error field, so each entry's outcome is read
 * there and from the stored property. A value under the widget's limit raises an ArgumentException
 * and leaves the property as it was; a valid value is stored in the displayed unit; text that is
 * not a number raises a FormatException.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Tests.P069;
using Xunit;

namespace Melmedex.Tests.P072
{
    /// <summary>
    /// Being in the TurboSystem xUnit collection keeps this class from running in parallel with
    /// other tests of that collection.
    /// </summary>
    [Collection("TurboSystem")]
    public class QtyInputWidgetTests
    {
        /// <summary>A form of the tool kind, which reports entry errors back to the test.</summary>
        private class ToolForm : baseForm
        {
            /// <summary>
            /// Holds the last exception that either callback reported. Nothing here clears it, so
            /// the test sets it to null before an entry that should pass.
            /// </summary>
            public Exception Error;

            public override void FormatError(FormatException fEx, Control ctrl) { Error = fEx; }

            public override void ArgumentError(ArgumentException argEx, Control ctrl) { Error = argEx; }

            /// <summary>
            /// Does nothing, so no control is cleared.
            /// </summary>
            public override void ClearGUI(bool switchingUnits) { }
        }

        [Fact]
        public void AnEntryIsCheckedAgainstItsLimitsInTheUnitsOnDisplayAndStoredWithThem()
        {
            UiThread.Run(() =>
            {
                Session session = new Session();
                Project project = session.Project;
                IFullContext context = session.CommandManager.RootContext;
                CCDBladeDesign operations = new CCDBladeDesign(project, "Tool");
                // The stored value starts at 20 mm, and the widget reads it when it fills the text
                // box.
                project.SetProperty(operations.GetDataReference(), "ClearUser", new Quantity(20, "mm"));
                using (ToolForm form = new ToolForm())
                {
                    TextBox box = new TextBox();
                    QtyInputWidget widget = new QtyInputWidget("ClearUser", box, context, operations, "ClearUser", "mm", "in", "{0:0.##}", "{0:0.###}", form, true, "10 [mm]", null, null);
                    form.AddWidgetToForm(widget);

                    // 20 mm is 0.7874 in, which the three-place inch format shows as 0.787.
                    widget.PopulateGUI(false);
                    Assert.Equal("0.787", box.Text);

                    // 0.3 in is 7.62 mm, under the 10 mm the widget was given, so the entry is
                    // refused and the property keeps its 20 mm.
                    box.Text = "0.3";
                    widget.PopulateDataModel(false);
                    Assert.IsType<ArgumentException>(form.Error);
                    Assert.Equal(20, ((Quantity)project.GetProperty(operations.GetDataReference(), "ClearUser")).GetConvertedValue("mm"), 6);

                    form.Error = null;
                    // 0.5 in is 12.7 mm, above the limit, and the stored Quantity keeps the inch
                    // unit it was typed in.
                    box.Text = "0.5";
                    widget.PopulateDataModel(false);
                    Assert.Null(form.Error);
                    Quantity stored = (Quantity)project.GetProperty(operations.GetDataReference(), "ClearUser");
                    Assert.Equal("in", stored.Unit);
                    Assert.Equal(12.7, stored.GetConvertedValue("mm"), 6);

                    box.Text = "wide";
                    widget.PopulateDataModel(false);
                    Assert.IsType<FormatException>(form.Error);
                }
            });
        }
    }
}
