/*
 * Drives the material commands through journals of command lines run on a freshly started host,
 * then reads the resulting project directly to check the outcome. Each test starts a JournalRunner
 * and requires Run to return 0 for the whole script. It then finds the Engineering Data container,
 * by type or by name prefix, and lists its materials with GetMaterials, binding references to
 * IMaterial where it needs properties, values or colours. A journal line binds its result with "->
 * name" and later lines use it as "$name", so the lines of a script depend on the ones before
 * them. Tests that write files use a temp path and remove it, plus any registered models or
 * libraries, in finally blocks.
 */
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
        /// <summary>
        /// Two Engineering Data systems are linked by a transfer connection from "up" to "down".
        /// Each gets a material named "Inconel 718", but only the upstream one gets a Density
        /// property. After the downstream cell is refreshed, its single material must carry
        /// Density. That can only happen if the upstream definition replaced the downstream one of
        /// the same name, rather than being added beside it.
        /// </summary>
        [Fact]
        public void ARefreshedCellsProjectMaterialIsTheUpstreamOne()
        {
            // TextWriter.Null discards the host's output. The returned runner's Session is used
            // after Run to inspect the project the journal built.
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
            // Both systems have a container of this type. Last() relies on them being returned in
            // creation order, so that the "down" system, created second, is the one picked.
            DataContainerReference downstream = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Last();
            // Single() also asserts that the refresh left exactly one material in the downstream
            // container, not an upstream copy beside the local one.
            DataReference material = GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, downstream, "").Single();
            // The downstream "Inconel 718" was created without properties, so a Density property
            // at index 0 must have come from upstream.
            Assert.Equal("Density", runner.Session.Project.TryBind<IMaterial>(material).MaterialProperties.Get(0).TypeName);
        }

        /// <summary>
        /// A project with one material is saved and reopened. A second material is then created
        /// through $ed, which was bound before the open. The list must hold both names in that
        /// order: the reopened cell kept the saved material and still takes new ones through the
        /// old reference.
        /// </summary>
        [Fact]
        public void AnEngineeringDataCellOfASavedProjectTakesMaterialsWhenOpened()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            // A GUID file name keeps repeated or parallel runs from colliding in the shared temp
            // folder.
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".wbpj");
            try
            {
                Assert.Equal(0, runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Bronze C93\"",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                    "CreateMaterial Container=$ed Name=\"Zinc Z5\"",
                }));
                // Single() requires that reopening the file leaves exactly one Engineering Data
                // container, not the pre-save one alongside the loaded one.
                DataContainerReference cell = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single();
                Assert.Equal(new[] { "Bronze C93", "Zinc Z5" }, GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, cell, "").Select(m => m.Name));
            }
            finally
            {
                // File.Delete does not throw when the file is absent, for example when the journal
                // failed before saving.
                File.Delete(file);
                // Saving also leaves a folder named after the file without its extension plus
                // "_files" (".../abc.wbpj" gives ".../abc_files"). The Exists check keeps
                // Directory.Delete from throwing when there is none, and true removes its contents
                // too.
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>
        /// A Uniaxial Test Data property gets an extra independent Temperature variable with a
        /// Field Units qualifier, and the project is saved and reopened. Every variable of the
        /// reloaded active data must then have a data object whose name, before any ':' suffix, is
        /// the variable's own name.
        /// </summary>
        [Fact]
        public void TheVariablesOfAnOpenedProjectsTableAreTheOnesTheirDataObjectsName()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".wbpj");
            try
            {
                // $unidata[0] indexes into the collection that GetEntityProperty returned.
                // Qualifiers and CustomData are written as dictionary literals in the journal.
                Assert.Equal(0, runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Rubber\" -> rubber",
                    "CreateMaterialProperty Material=$rubber TypeName=\"Uniaxial Test Data\" -> uni",
                    "GetEntityProperty Entity=$uni PropertyName=PropertyDataColl -> unidata",
                    "CreatePropertyDataVariable PropertyData=$unidata[0] VariableType=Temperature Qualifiers={\"Field Units\": C} CustomData={Independent: True}",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                }));
                DataContainerReference cell = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single();
                IMaterial rubber = runner.Session.Project.TryBind<IMaterial>(GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, cell, "").Single());
                var variables = new System.Collections.Generic.List<Melmedex.EngineeringData.Core.IDataVariable>();
                // The explicit element type casts each item of AllVariables. Copying into a list
                // lets the assertion run Select over the variables twice, and Assert.Equal
                // compares both sequences element by element in this order.
                foreach (Melmedex.EngineeringData.Core.IDataVariable variable in rubber.MaterialProperties.Get(0).ActiveMaterialPropertyData.AllVariables) variables.Add(variable);
                // Each variable's data object is named after it (less the ":n" that keeps a name unique in the container).
                Assert.Equal(variables.Select(v => v.Name), variables.Select(v => Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(v).Name.Split(':')[0]));
            }
            finally
            {
                File.Delete(file);
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>
        /// "Alternating Stress" is created first and never given data. "Isotropic Elasticity" is
        /// created after it, and its first dependent is set to 1.9e11 Pa. After save and open the
        /// elasticity value must still read 1.9e11, so the data-less property ahead of it neither
        /// drops nor shifts the other's values.
        /// </summary>
        [Fact]
        public void AMaterialSavedWithAPropertyWithoutDataBesideAnotherOpensWithTheOthersValues()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".wbpj");
            try
            {
                // $variables[0] is the first dependent of the elasticity's first data. The value
                // string carries its unit in brackets, "[Pa]".
                Assert.Equal(0, runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Fatigue Bar FB12\" -> fatigue",
                    "CreateMaterialProperty Material=$fatigue TypeName=\"Alternating Stress\"",
                    "CreateMaterialProperty Material=$fatigue TypeName=\"Isotropic Elasticity\" -> elasticity",
                    "GetEntityProperty Entity=$elasticity PropertyName=PropertyDataColl -> data",
                    "GetEntityProperty Entity=$data[0] PropertyName=DependentColl -> variables",
                    "SetEntityProperty Entity=$variables[0] PropertyName=ParameterValue Value=\"1.9e11 [Pa]\"",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                }));
                DataContainerReference cell = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single();
                IMaterial fatigue = runner.Session.Project.TryBind<IMaterial>(GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, cell, "").Single());
                // The material has two properties, so the elasticity is found by type name rather
                // than by position. The test expects the active data's default variable to be the
                // dependent set at index 0 in the journal.
                Assert.Equal(1.9e11, fatigue.GetPropertyByType("Isotropic Elasticity").ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            }
            finally
            {
                File.Delete(file);
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>
        /// A property made with the UserMat qualifier, with "Model Coefficients" data, is written
        /// to XML together with a second material that follows it. The file is then opened as a
        /// Disk library named "Foundry". Both materials must come back in written order, so reading
        /// the custom model does not stop the reader before "Zinc Z5".
        /// </summary>
        [Fact]
        public void ACustomModelWrittenToAFileIsReadBackWithTheMaterialsAfterIt()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            // The "N" format gives 32 hex digits with no hyphens. This makes the model's type name
            // unique, because CustomModelRegistry is reached through a static Instance() and
            // outlives the test.
            string name = "Birch UM" + System.Guid.NewGuid().ToString("N");
            string file = Path.Combine(Path.GetTempPath(), name + ".xml");
            try
            {
                // The library is addressed by company, provider and the file path as unique ID:
                // the same three parts that DataProviderManager joins into a source string.
                Assert.Equal(0, runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Birch\" -> birch",
                    "CreateMaterialProperty Material=$birch TypeName=\"" + name + "\" Qualifiers={UserMat: USER} -> model",
                    "CreateMaterialPropertyData Property=$model TypeName=\"Model Coefficients\" Qualifiers={UserMat: USER}",
                    "CreateMaterial Container=$ed Name=\"Zinc Z5\" -> zinc",
                    "WriteMaterials Materials=[$birch, $zinc] FilePath=\"" + file + "\"",
                    "OpenLibrary DisplayName=\"Foundry\" UniqueID=\"" + file + "\" Company=MELMEDEX Provider=Disk",
                }));
                // Single() requires exactly one project container whose name begins with the
                // library's display name.
                DataContainerReference foundry = runner.Session.Project.GetContainers().Single(c => c.Name.StartsWith("Foundry"));
                Assert.Equal(new[] { "Birch", "Zinc Z5" }, GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, foundry, "").Select(m => m.Name));
            }
            finally
            {
                // Both the model name and the name with "1" appended are checked. Each is removed
                // only when GetModel finds it, so names that were never registered are skipped.
                foreach (string model in new[] { name, name + "1" })
                    if (CustomModelRegistry.Instance().GetModel(model) != null) CustomModelRegistry.Instance().RemoveModel(CustomModelRegistry.Instance().GetModel(model));
                // ToList() snapshots the matching records first, so Remove does not run while
                // NormalLibrariesSorted is still being enumerated.
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Where(r => r.DisplayName == "Foundry").ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Two materials are written to the same file by separate WriteMaterials calls, one each.
        /// Opening the file must yield both in write order with their own colours, so the second
        /// write adds to the file instead of replacing the first material.
        /// </summary>
        [Fact]
        public void MaterialsWrittenIntoAnExistingFileAreReadBackWithItsOwn()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xml");
            try
            {
                Assert.Equal(0, runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Tin Bronze T9\" -> tin",
                    "SetMaterialColor Material=$tin Red=205 Green=127 Blue=50",
                    "CreateMaterial Container=$ed Name=\"Nickel Silver NS4\" -> nickel",
                    "SetMaterialColor Material=$nickel Red=192 Green=192 Blue=192",
                    "WriteMaterials Materials=[$tin] FilePath=\"" + file + "\"",
                    "WriteMaterials Materials=[$nickel] FilePath=\"" + file + "\"",
                    "OpenLibrary DisplayName=\"Alloys\" UniqueID=\"" + file + "\" Company=MELMEDEX Provider=Disk",
                }));
                DataContainerReference alloys = runner.Session.Project.GetContainers().Single(c => c.Name.StartsWith("Alloys"));
                var read = GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, alloys, "");
                Assert.Equal(new[] { "Tin Bronze T9", "Nickel Silver NS4" }, read.Select(m => m.Name));
                // Utility.GetColor reads each bound material's colour. Red is cast to int to
                // compare with the 205 and 192 set in the journal, in the same order as the names.
                Assert.Equal(new[] { 205, 192 }, read.Select(m => (int)Utility.GetColor(runner.Session.Project.TryBind<IMaterial>(m)).Red));
            }
            finally
            {
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Where(r => r.DisplayName == "Alloys").ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Poisson's Ratio is $variables[1], the second dependent of the elasticity's first data,
        /// and is given as a bare 0.3 with no bracketed unit. The check finds it by name among all
        /// variables, so it does not rely on their order.
        /// </summary>
        [Fact]
        public void APoissonsRatioGivenAsABareNumberHoldsIt()
        {
            JournalRunner runner = HostRun.Start(TextWriter.Null);
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                "CreateMaterial Container=$ed Name=\"Tin Plate TP1\" -> tin",
                "CreateMaterialProperty Material=$tin TypeName=\"Isotropic Elasticity\" -> elasticity",
                "GetEntityProperty Entity=$elasticity PropertyName=PropertyDataColl -> data",
                "GetEntityProperty Entity=$data[0] PropertyName=DependentColl -> variables",
                "SetEntityProperty Entity=$variables[1] PropertyName=ParameterValue Value=0.3",
            }));
            DataContainerReference cell = runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single();
            IMaterial tin = runner.Session.Project.TryBind<IMaterial>(GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, cell, "").Single());
            var variables = new System.Collections.Generic.List<Melmedex.EngineeringData.Core.IDataVariable>();
            foreach (Melmedex.EngineeringData.Core.IDataVariable variable in tin.MaterialProperties.Get(0).ActiveMaterialPropertyData.AllVariables) variables.Add(variable);
            Assert.Equal(0.3, variables.Single(v => v.Name == "Poisson's Ratio").GetDatum(0).Value);
        }

        /// <summary>
        /// Creating a property with the UserMat: USER qualifier must register a custom model under
        /// the property's type name. The unique name keeps this check from finding a model left
        /// behind by another test, and the model is removed after the check.
        /// </summary>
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
