using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P026
{
    /// <summary>The material commands of the command assembly, run from a journal of the start.</summary>
    [Collection("EngineeringData session")]
    public class MaterialCommandTests
    {
        [Fact]
        public void ARefreshedCellsProjectMaterialIsTheUpstreamOne()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> up",
                "Schematic.GetContainer System=$up ComponentName=EngDataCellTemplate -> uped",
                "Schematic.GetComponent System=$up Name=EngDataCellTemplate -> upcell",
                "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> down",
                "Schematic.GetContainer System=$down ComponentName=EngDataCellTemplate -> downed",
                "Schematic.GetComponent System=$down Name=EngDataCellTemplate -> downcell",
                "Schematic.CreateTransferConnection Source=$upcell TransferName=EngineeringData Target=$downcell",
                "CreateMaterial Container=$uped Name=\"Inconel 718\" -> upmat",
                "CreateMaterialProperty Material=$upmat TypeName=\"Density\"",
                "CreateMaterial Container=$downed Name=\"Inconel 718\"",
                "Schematic.RefreshComponent Component=$downcell",
            }));
            DataContainerReference downstream = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Last();
            DataReference material = GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, downstream, "").Single();
            Assert.Equal("Density", runner.Session.Project.TryBind<IMaterial>(material).MaterialProperties.Get(0).TypeName);
        }

        [Fact]
        public void APropertyMadeWithAUserMatQualifierIsACustomModel()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            string name = "Spruce UM" + System.Guid.NewGuid().ToString("N");
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                "CreateMaterial Container=$ed Name=\"Spruce\" -> spruce",
                "CreateMaterialProperty Material=$spruce TypeName=\"" + name + "\" Qualifiers={UserMat: USER}",
            }));
            CustomModelRegistry.CustomModel model = CustomModelRegistry.Instance().GetModel(name);
            Assert.NotNull(model);
            CustomModelRegistry.Instance().RemoveModel(model);
        }
    }
}
