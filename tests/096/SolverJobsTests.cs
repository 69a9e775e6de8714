using System.IO;
using System.Linq;
using Melmedex.ACT.Mechanical;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class SolverJobsTests
    {
        [Fact]
        public void TheDeckWrittenIsCopiedToTheFileTheUserAsksFor()
        {
            using (var model = new LSDynaModel())
            {
                string target = Path.Combine(model.WorkingDir, "copy", "model.k");
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                model.Solver.OnBeforeSolve();

                Assert.True(model.Solver.OnWriteInputFile(target));

                Assert.Equal(File.ReadAllText(Path.Combine(model.WorkingDir, "input.k")), File.ReadAllText(target));
            }
        }

        [Fact]
        public void AModelIsValidUntilAMaterialTheSolverCannotWriteIsInIt()
        {
            using (var model = new LSDynaModel())
            {
                Assert.Equal(1, model.Solver.IsAnalysisValid(true));

                // A material with no behaviour the solver has a card for.
                model.Model.Materials.Add(new MaterialClass { NameInSource = "Clay" });

                Assert.Equal(0, model.Solver.IsAnalysisValid(true));
                var application = (MechanicalApplication)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                var error = application.Messages.Single(m => m.Key == "Error").Value;
                Assert.EndsWith("Clay", error);
            }
        }
    }
}
