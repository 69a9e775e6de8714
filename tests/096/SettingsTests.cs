using System.IO;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Xunit;

namespace Melmedex.Tests.P096
{
    /// <summary>The controllers of the solver's settings, as the editor's details view runs their callbacks.</summary>
    public class SettingsTests
    {
        [Fact]
        public void TheHourglassTypeListsTheSolversTypesAndTheOneChosenIsWrittenInTheDeck()
        {
            using (var model = new LSDynaModel())
            {
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Hourglass Controls");
                var type = (SimProperty)group.Properties.GetByName("Hourglass Type");

                type.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal("Program Controlled", type.Options[0]);
                Assert.Contains("Flanagan-Belytschko Viscous Form", type.Options);
                Assert.Equal(0L, System.Convert.ToInt64(group.Properties.GetByName("Id").Value));

                type.Value = "Flanagan-Belytschko Viscous Form";
                type.OnActivateProperty(true, 0, 0, 0, 0);
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*CONTROL_HOURGLASS");
                Assert.Equal("2", deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[0]);
            }
        }
    }
}
