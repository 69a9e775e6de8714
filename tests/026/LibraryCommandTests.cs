/*
 * Opens a copy of the example validation library through the library commands. It checks that a
 * second open reuses the same container and that material lookup filters by name. It also checks
 * that duplicating a material and then deleting the copy leaves the count as it was.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P026
{
    /// <summary>The command assembly's library and material commands the GUI (031) runs.</summary>
    [Collection("EngineeringData session")]
    public class LibraryCommandTests
    {
        [Fact]
        public void LibraryIsOpenedOnceAndItsMaterialsDuplicatedAndDeleted()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            string testDirectory = Path.GetDirectoryName(new System.Uri(typeof(LibraryCommandTests).Assembly.CodeBase).LocalPath);
            // The example library is copied to a temporary file with a random name, so the
            // commands work on a copy.
            File.Copy(Path.Combine(testDirectory, "../../../examples/EngineeringData/data/Validation_Library.xml"), path);
            Setup.StartEngineeringData();
            DataProviderManager.Initialize("en-us", true);
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(path, true);
            IFullContext context = Session.Current.CommandManager.RootContext;

            DataContainerReference library = OpenLibrary.InvokeAndWait(context, "Validation", source, null, null);
            List<DataReference> materials = GetMaterials.InvokeAndWait(context, library, "");
            Assert.Equal(3, materials.Count);
            // Opening the same source again returns the container already opened, and the library
            // manager's record for that source points at it.
            Assert.Equal(library, OpenLibrary.InvokeAndWait(context, "Validation", source, null, null));
            Assert.Equal(library, Addin.LibraryManager.GetRecord(source).Container.ContainerReference);
            Assert.Single(GetMaterials.InvokeAndWait(context, library, "copper"));

            DataReference steel = GetMaterials.InvokeAndWait(context, library, "Test Steel")[0];
            // The duplicate goes into the same library under a prefixed name and has as many
            // properties as the original.
            DataReference copy = DuplicateMaterial.InvokeAndWait(context, steel, library);
            IMaterial duplicate = context.Project.TryBind<IMaterial>(copy);
            Assert.Equal("Copy of Test Steel", duplicate.DisplayName);
            Assert.Equal(context.Project.TryBind<IMaterial>(steel).MaterialProperties.Count, duplicate.MaterialProperties.Count);
            // A name the library holds is not taken again.
            Assert.Null(CreateMaterial.InvokeAndWait(context, library, "Copy of Test Steel"));

            DeleteMaterial.InvokeAndWait(context, copy);
            // After the copy is deleted, the library is back to its three materials.
            Assert.Equal(3, GetMaterials.InvokeAndWait(context, library, "").Count);
        }
    }
}
