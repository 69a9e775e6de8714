using System.IO;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Tests.P096;
using Xunit;

namespace Melmedex.Tests.P097
{
    /// <summary>097's composite import: the layered sections of a model imported from a composite pre-processor,
    /// read from its ACPCompositeDefinitions.h5 as the LSDYNA solver (096) asks for them when it writes the deck.</summary>
    public class CompositeImportTests
    {
        [Fact]
        public void AnImportedCompositeModelsSectionsLayersAndCoordinateSystemsAreReadFromItsHdf5File()
        {
            // data/ACPCompositeDefinitions.h5 (made with h5py): /composite_cae with the attributes Length_Unit "mm" and
            // Angles "degree"; Meshes/Shell/Element_Labels 101, 102, 103; Layers (Angles 0, 45, 90; Materials "Carbon
            // UD", "Carbon UD", "Resin"; Thicknesses 0.2, 0.3, 0.1); two coordinate systems; Sections/Plies: "Layup"
            // (layered, offset 0.25, elements at 2 and 0 with coordinate systems 1 and 0, layers 0, 1, 2) and "Resin"
            // (homogeneous, material "Resin", the element at 1).
            string file = Path.Combine(Path.GetDirectoryName(typeof(CompositeImportTests).Assembly.Location), "097", "data", "ACPCompositeDefinitions.h5");
            using (var model = new LSDynaModel())
            {
                var imported = new DSExternalEnhancedModel();
                imported.OutputFiles.Add(Path.Combine(model.WorkingDir, "ACPSolidModel.h5"));
                imported.OutputFiles.Add(file);
                model.Model.ImportedCompositeModels.Add(imported);

                var acp = new SimulationDataAccess((IMechanicalExtAPI)model.Application.GetExtensionApi(model.Extension), model.Analysis).GetAcpModels().Single();

                Assert.Equal("mm", acp.LengthUnit);
                Assert.Equal(new[] { "Carbon UD", "Carbon UD", "Resin" }, acp.Materials);
                Assert.Equal(new[] { 0, 1 }, acp.CoordinateSystems.Select(c => c.Id));

                var layup = acp.Sections[0];
                Assert.Equal(new[] { 101, 103 }, layup.Elements);
                Assert.Equal(1, layup.CoordinateSystemIdByElementId(103));
                Assert.Equal(0, layup.CoordinateSystemIdByElementId(101));
                Assert.Equal(0.25, layup.Offset.Value);
                var layers = layup.Layers.ToList();
                Assert.Equal(new[] { 0.2, 0.3, 0.1 }, layers.Select(l => l.Thickness.Value));
                Assert.Equal("mm", layers[1].Thickness.Unit);
                Assert.Equal(45.0, layers[1].Orientation.Value);
                Assert.Equal("degree", layers[1].Orientation.Unit);
                Assert.Equal("Resin", layers[2].Material);

                var resin = acp.Sections[1];
                Assert.Equal("Resin", resin.MaterialDataTransferID);
                Assert.Equal(new[] { 102 }, resin.Elements);
            }
        }
    }
}
