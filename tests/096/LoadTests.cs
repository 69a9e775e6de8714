using System.IO;
using System.Linq;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserObject;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class LoadTests
    {
        [Fact]
        public void ARigidBodyForceInsertedInTheAnalysisListsItsComponentsThroughItsController()
        {
            using (var model = new LSDynaModel())
            {
                SimLoad load = model.Application.AddLoad(model.Extension, "Rigid Body Force", model.Analysis);

                // The analysis holds the editor's user load, which the deck writer reads by its name.
                IUserLoad userLoad = model.Analysis.LoadObjects.Single();
                Assert.Equal("Rigid Body Force", userLoad.Name);
                var component = (SimProperty)load.Properties.GetByName("Component");
                component.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "X Component", "Y Component", "Z Component" }, component.Options.Take(3));
            }
        }
    
        [Fact]
        public void ARigidBodyForcesMagnitudeTableIsWrittenAsTheCurveOfItsLoadInTheDecksForceUnit()
        {
            using (var model = new LSDynaModel())
            {
                SimLoad load = model.Application.AddLoad(model.Extension, "Rigid Body Force", model.Analysis);
                load.Properties.GetByName("Geometry").Value = new SelectionInfo { Ids = new int[] { model.Body.Id } };
                load.Properties.GetByName("Component").Value = "Y Component";

                // The table's forces are numbers in the current unit of their quantity (Force: N).
                var magnitude = (SimPropertyTable)load.Properties.GetByName("Magnitude");
                double[][] rows = { new[] { 0.0, 0 }, new[] { 0.001, 250 } };
                foreach (double[] row in rows)
                {
                    magnitude.AddRow();
                    magnitude.Properties.GetByName("Time").Value = row[0];
                    magnitude.Properties.GetByName("Magnitude").Value = row[1];
                    magnitude.SaveActiveRow();
                }
                Assert.Equal("N", magnitude.Properties.GetByName("Magnitude").UnitString);

                model.Solver.OnBeforeSolve();
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*LOAD_RIGID_BODY");
                Assert.True(card > 0, string.Join("\n", deck));
                int curve = System.Array.LastIndexOf(deck, "*DEFINE_CURVE", card);
                Assert.True(curve > 0, string.Join("\n", deck));
                // The curve's points (time, force) and one past its end, then the body's part, the Y direction and the curve.
                var points = deck.Skip(curve + 3).Take(card - curve - 3).Where(l => !l.StartsWith("$")).Select(l => l.Trim()).ToArray();
                Assert.Equal(new[] { "0                   0", "0.001                 250", "0.01                 250" }, points);
                Assert.Equal(new[] { "1", "2", "1", "1" }, deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Take(4));
            }
        }

        [Fact]
        public void ADynamicRelaxationIsNotOfferedWithoutASolverLicence()
        {
            using (var model = new LSDynaModel())
            {
                // The editor asks the object's canadd (the extension's script, over 096's hook) with the analysis: the
                // analysis (of the extension's solver) has none yet, but the licence server's stand-in refuses the solver licence.
                Assert.Equal("LSDYNA@LSDYNA", model.Analysis.SolverName);
                SimDataDefinition definition = model.Extension.SimulationDataManager.ObjectDefinitions.Single(d => d.Name == "DynamicRelaxation");
                var canAdd = new CanAdd(model.Application);
                canAdd.Initialize(model.Extension.ScriptScope, definition.CallbackNameCanAdd, model.Extension.ScriptEngine.Operations);
                Assert.True(canAdd.IsValid);
                Assert.False(canAdd.Invoke(model.Analysis, definition.Name));
                Assert.False(canAdd.IsInvokeException);
            }
        }
    }
}
