using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P026
{
    /// <summary>The curve-fit commands the GUI (031) runs, on an Engineering Data cell of the start.</summary>
    [Collection("EngineeringData session")]
    public class CurveFittingTests
    {
        /// <summary>
        /// Five uniaxial points fitted by Mooney-Rivlin 2 Parameter, incompressible: stress = f (C10 + C01 / L) with
        /// f = 2 (L - L^-2), L = 1 + strain. The engine's default norm is the relative error, so by hand C10 and C01
        /// solve the normal equations of the rows (f / stress, f / (L stress)) against 1: C10 = 67794.163, C01 = 55063.480.
        /// </summary>
        [Fact]
        public void AMooneyRivlinFitOfUniaxialTestDataIsCopiedAsTheirLeastSquaresFit()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                "CreateMaterial Container=$ed Name=\"Rubber\" -> rubber",
                "CreateMaterialProperty Material=$rubber TypeName=\"Uniaxial Test Data\"",
                "CreateMaterialProperty Material=$rubber TypeName=\"Mooney-Rivlin\" Definition=\"2 Parameter\"",
            }));
            IFullContext context = runner.Session.CommandManager.RootContext;
            DataContainerReference cell = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single();
            IMaterial rubber = runner.Session.Project.TryBind<IMaterial>(GetMaterials.InvokeAndWait(context, cell, "Rubber").Single());
            IMaterialProperty uniaxial = rubber.GetPropertyByType("Uniaxial Test Data");
            IVariableTable test = uniaxial.MaterialPropertyDatas.Get(0), mooney = rubber.GetPropertyByType("Mooney-Rivlin").MaterialPropertyDatas.Get(0);
            // The engine reads each test curve's temperature: the column the GUI's "Include Field Variable" adds.
            CreatePropertyDataVariable.InvokeAndWait(context, Addin.GetPropertyDataDataReference(test), "Temperature",
                new Dictionary<string, string> { { "Field Units", "C" } }, new Dictionary<string, string> { { "Independent", "True" } });
            double[] strains = { 0.1, 0.2, 0.3, 0.4, 0.5 }, stresses = { 64700, 115000, 155000, 190000, 222000 };
            test.AddRows(5);
            for (uint i = 0; i < 5; i++)
            {
                test.GetVariableByType("Strain").SetDatum(i, strains[i]);
                test.GetVariableByType("Stress").SetDatum(i, stresses[i]);
            }

            DataReference mooneyData = Addin.GetPropertyDataDataReference(mooney);
            DataReference fit = CreateCurveFitting.InvokeAndWait(context, mooneyData, "Mooney-Rivlin", "2 Parameter");
            AddCurveFittingTestData.InvokeAndWait(context, fit, Addin.GetPropertyDataReference(uniaxial));
            SolveCurveFitting.InvokeAndWait(context, fit);
            CopyCurveFittingCoefficients.InvokeAndWait(context, fit, mooneyData);

            Assert.Equal(67794.163, mooney.GetVariableByType("Material Constant C10").GetDatum(0).Value, 3);
            Assert.Equal(55063.480, mooney.GetVariableByType("Material Constant C01").GetDatum(0).Value, 3);
        }
    }
}
