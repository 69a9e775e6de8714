/*
 * Drives the Engineering Data editor through scripted journal lines and checks the project, the
 * GUI's table models and process-wide settings afterwards. xUnit builds a new instance for each
 * fact, so the constructor starts a fresh host writing into the shared StringWriter, and Dispose
 * clears what the editor left on Workspace.Default. Each fact runs the NewCell lines first, which
 * bind $sys, $ed and $steel for the lines appended after them. The facts then read results through
 * the Material and MaterialNames helpers or the views' table models. Facts that touch static state
 * (preferences, favourites, library lists, the custom model registry, temp files) undo it in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Material;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P031
{
    /// <summary>The Engineering Data GUI's menu operations on an Engineering Data cell of a new project.</summary>
    public sealed class EngineeringDataGuiTests : IDisposable
    {
        /// <summary>
        /// Collects everything the host writes; many asserts show its last 1500 or 3000 characters
        /// as the failure message.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Runs journal lines against the host session; a later Run call can still use variables
        /// such as $ed bound by an earlier call on the same runner.
        /// </summary>
        private readonly JournalRunner runner;
        /// <summary>
        /// Absolute path three folders above the test assembly's folder; the example libraries are
        /// found under it.
        /// </summary>
        private readonly string repository;

        public EngineeringDataGuiTests()
        {
            // Starts a separate host for each fact, because xUnit makes a new instance of this
            // class for each one.
            runner = HostRun.Start(output);
            // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before its
            // folder is taken and "../../.." is resolved against it.
            repository = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(EngineeringDataGuiTests).Assembly.CodeBase).LocalPath), "../../.."));
        }

        /// <summary>
        /// Base script for most facts: it creates an Engineering Data system and binds its cell
        /// container to $ed. It then adds "Structural Steel" as $steel and opens the cell with
        /// Edit..., so the editor's views exist for the lines that follow.
        /// </summary>
        private static readonly string[] NewCell =
        {
            "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
            "CreateMaterial Container=$ed Name=\"Structural Steel\" -> steel",
            "gui \"Edit...\" select=$ed",
        };

        /// <summary>
        /// The project's single Engineering Data container; Single throws if the project holds none
        /// or more than one, so every fact works on exactly one cell.
        /// </summary>
        private DataContainerReference Cell
        {
            get { return runner.Session.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data").Single(); }
        }

        /// <summary>
        /// Opening the cell must switch the layout, point the outline at this cell and list the
        /// material NewCell created.
        /// </summary>
        [Fact]
        public void EditOpensTheEngineeringDataWorkspaceOnTheCellAndListsItsMaterials()
        {
            // The facts treat a return of 0 as every journal line having run.
            Assert.Equal(0, runner.Run(NewCell));
            Assert.Equal("EngineeringDataWorkpage", Workspace.Default.Layout);
            OutlineModel outline = (OutlineModel)((TableView)Workspace.Default.GetView("Data")).TableModel;
            Assert.Equal(Cell, outline.Container);
            // Flattens every row-by-column cell of the outline into text, skipping null cells and
            // null values, so the material name is found in whichever column shows it.
            List<string> texts = outline.GetRows().SelectMany(r => outline.GetColumns().Select(c => outline.GetCellData(r, c)))
                .Where(cell => cell != null && cell.Value != null).Select(cell => cell.Value.ToString()).ToList();
            Assert.Contains("Structural Steel", texts);
        }

        /// <summary>
        /// Right after Edit... no material is selected, so the Property view's root has no
        /// children.
        /// </summary>
        [Fact]
        public void ThePropertyViewShowsNoRowsBeforeAMaterialIsSelected()
        {
            Assert.Equal(0, runner.Run(NewCell));
            DetailModel detail = (DetailModel)((TableView)Workspace.Default.GetView("Property")).TableModel;
            // GetChildren(null) gives the top-level rows of the detail model.
            Assert.Empty(detail.GetChildren(null));
        }

        /// <summary>
        /// Imports a library file, duplicates Structural Steel and then deletes it. answer=Yes
        /// confirms the delete prompt.
        /// </summary>
        [Fact]
        public void ImportReadsALibraryFileAndAMaterialIsDuplicatedAndDeleted()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            Assert.Equal(0, runner.Run(NewCell.Concat(new[]
            {
                "gui \"Import Engineering Data ...\" view=Data select=$ed file=\"" + library + "\"",
                "gui \"Duplicate Material\" view=Data select=$steel",
                "gui \"Delete Material\" view=Data select=$steel answer=Yes",
            }).ToArray()));
            // The original is gone while its copy stays, listed after the three imported
            // materials.
            Assert.Equal(new[] { "Test Steel", "Test Copper", "Bad Steel", "Copy of Structural Steel" }, MaterialNames());
        }

        /// <summary>
        /// The filter command toggles a process-wide preference, so each run flips it from whatever
        /// value it had before.
        /// </summary>
        [Fact]
        public void FilterEngineeringDataTurnsTheAnalysisFilterOnAndOff()
        {
            // Remembered so the finally block can put the singleton preference back for later
            // facts even when an assert fails.
            bool before = Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem;
            try
            {
                Assert.Equal(0, runner.Run(NewCell.Concat(new[] { "gui \"Filter Engineering Data\" view=Data select=$ed" }).ToArray()));
                Assert.Equal(!before, Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem);
                // The second run reuses $ed from the first run, so the toggle acts on the same
                // cell and flips the preference back.
                Assert.Equal(0, runner.Run(new[] { "gui \"Filter Engineering Data\" view=Data select=$ed" }));
                Assert.Equal(before, Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem);
            }
            finally
            {
                Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem = before;
            }
        }

        /// <summary>
        /// Exports the cell after an import and reads the file back through the data provider, not
        /// through the project.
        /// </summary>
        [Fact]
        public void ExportEngineeringDataWritesTheCellsMaterialsToAMatMLFileThatReadsBack()
        {
            // The "N" format gives the Guid as 32 hex digits with no hyphens, so parallel or
            // repeated runs never share a file name.
            string file = Path.Combine(Path.GetTempPath(), "p031-export-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Assert.Equal(0, runner.Run(NewCell.Concat(new[]
                {
                    "gui \"Import Engineering Data ...\" view=Data select=$ed file=\"" + Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml") + "\"",
                    "gui \"Export Engineering Data ...\" view=Data select=$ed file=\"" + file + "\"",
                }).ToArray()));
                // A fresh collection filled only from the exported file, so the checks below see
                // what was written to disk.
                IMaterialColl read = new MaterialCollClass();
                Melmedex.EngineeringData.DataProvider.DataProviderManager.GetDataSourceReader().Load(
                    Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(file, true), read, null, false, null);
                List<IMaterial> materials = new List<IMaterial>();
                foreach (IMaterial material in read) materials.Add(material);
                // Expected order: the cell's own material first, then the three imported ones in
                // library order.
                Assert.Equal(new[] { "Structural Steel", "Test Steel", "Test Copper", "Bad Steel" }, materials.Select(m => m.DisplayName));
                // The written Test Steel carries as many properties as the one in the project, so
                // properties are exported too and not only names.
                Assert.Equal(Material("Test Steel").MaterialProperties.Count, materials.Single(m => m.DisplayName == "Test Steel").MaterialProperties.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Include Property takes the property from the Toolbox selection and adds it to the
        /// material selected in the Data view.
        /// </summary>
        [Fact]
        public void IncludePropertyAddsTheToolboxEntrysPropertyToTheSelectedMaterial()
        {
            // Assert.True with a message is used so a failing run shows the tail of the host
            // output. Math.Max keeps the start index at 0 when the output is shorter than 1500
            // characters.
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
            List<string> properties = new List<string>();
            // Collects the type names of all the material's properties; the expected single
            // "Density" means the new material started with none.
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) properties.Add(property.TypeName);
            Assert.Equal(new[] { "Density" }, properties);
        }

        /// <summary>
        /// Same result as Include Property, reached through a drag from the Toolbox onto the
        /// material's row.
        /// </summary>
        [Fact]
        public void APropertyDraggedFromTheToolboxOntoAMaterialIsIncludedInIt()
        {
            Assert.True(0 == runner.Run(NewCell.Concat(new[] { "drag view=Toolbox select=\"Density\" to=Data onto=\"Structural Steel\"" }).ToArray()),
                output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
            List<string> properties = new List<string>();
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) properties.Add(property.TypeName);
            Assert.Equal(new[] { "Density" }, properties);
        }

        /// <summary>
        /// The imported Test Steel must list its elasticity under the name taken from the active
        /// table, ahead of its density.
        /// </summary>
        [Fact]
        public void SelectingAnImportedMaterialsIsotropicElasticityShowsItsData()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            // Kept in a local so the assert below can add the output tail as its message.
            int failed = runner.Run(NewCell.Concat(new[]
            {
                "gui \"Import Engineering Data ...\" view=Data select=$ed file=\"" + library + "\"",
                "select view=Data select=\"Test Steel\"",
                "select view=Property select=\"Isotropic Elasticity\"",
            }).ToArray());
            Assert.True(0 == failed, output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            // The Property view names each property from its active table: the Elasticity table's behaviour reads "Isotropic".
            DetailModel detail = (DetailModel)((TableView)Workspace.Default.GetView("Property")).TableModel;
            // The row order matters: the elasticity row comes before Density.
            Assert.Equal(new[] { "Isotropic Elasticity", "Density" }, detail.GetChildren(null).Select(node => node.DisplayText));
        }

        /// <summary>
        /// A property with two tables loses its active one; the whole property must then go, while
        /// other properties stay.
        /// </summary>
        [Fact]
        public void APropertyWhoseOwnTableIsDeletedGoesWithItsOtherTables()
        {
            // The Coefficient of Thermal Expansion gets a second table of another type, and
            // Density is added so there is something that has to survive.
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "CreateMaterialProperty Material=$steel TypeName=\"Coefficient of Thermal Expansion\" -> cte",
                "CreateMaterialPropertyData Property=$cte TypeName=\"Zero-Thermal-Strain Reference Temperature\"",
                "CreateMaterialProperty Material=$steel TypeName=\"Density\"",
            }).ToArray()), output.ToString());
            IMaterialProperty cte = Material("Structural Steel").GetPropertyByType("Coefficient of Thermal Expansion");
            // Deletes the active table by calling the command directly instead of using a GUI
            // menu. Its data reference is taken from the property bound above.
            Melmedex.EngineeringData.Commands.DeleteMaterialPropertyData.InvokeAndWait(runner.Session.CommandManager.RootContext,
                Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(cte.ActiveMaterialPropertyData));
            // Selecting the material again rebuilds the Property view from the project after the
            // command.
            Assert.True(0 == runner.Run(new[] { "select view=Data select=$steel" }), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            DetailModel detail = (DetailModel)((TableView)Workspace.Default.GetView("Property")).TableModel;
            Assert.Contains("Density", detail.GetChildren(null).Select(node => node.DisplayText));
            Assert.Null(Material("Structural Steel").GetPropertyByType("Coefficient of Thermal Expansion"));
        }

        /// <summary>
        /// The Property view must be selected on the row before its menu command acts on that row.
        /// </summary>
        [Fact]
        public void DeleteMaterialPropertyOnAClickedPropertyRowDeletesTheProperty()
        {
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "select view=Property select=\"Density\"",
                "gui \"Delete Material Property\" view=Property select=\"Density\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            Assert.Null(Material("Structural Steel").GetPropertyByType("Density"));
        }

        /// <summary>
        /// The property's row shows the active table's behaviour name, not the type name, and
        /// deleting it removes the property along with its second table.
        /// </summary>
        [Fact]
        public void DeleteMaterialPropertyOnAPropertyRowDeletesItWithItsTableOfAnotherType()
        {
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "CreateMaterialProperty Material=$steel TypeName=\"Coefficient of Thermal Expansion\" -> cte",
                "CreateMaterialPropertyData Property=$cte TypeName=\"Zero-Thermal-Strain Reference Temperature\"",
                "select view=Data select=$steel",
                "select view=Property select=\"Isotropic Coefficient of Thermal Expansion Secant\"",
                "gui \"Delete Material Property\" view=Property select=\"Isotropic Coefficient of Thermal Expansion Secant\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            Assert.Null(Material("Structural Steel").GetPropertyByType("Coefficient of Thermal Expansion"));
        }

        /// <summary>
        /// A custom model's coefficients must keep the units and values the registry gives them
        /// when the model is included on another material.
        /// </summary>
        [Fact]
        public void IncludeCustomModelGivesTheModelsCoefficientsTheirUnitsAndValues()
        {
            // The Guid suffix keeps this model's name unique in the process-wide registry.
            string name = "Kovar F" + Guid.NewGuid().ToString("N");
            var registry = Melmedex.EngineeringData.DataModel.CustomModelRegistry.Instance();
            // Take(3) leaves out Edit..., so the model is in the registry before the editor opens.
            // The Tantalum material carries a USER property of that name.
            Assert.True(0 == runner.Run(NewCell.Take(3).Concat(new[]
            {
                "CreateMaterial Container=$ed Name=\"Tantalum\" -> tantalum",
                "CreateMaterialProperty Material=$tantalum TypeName=\"" + name + "\" Qualifiers={UserMat: USER}",
            }).ToArray()), output.ToString());
            // The model as the custom model dialog gives it: a stress in Pa and a dimensionless constant (no units).
            var model = new Melmedex.EngineeringData.DataModel.CustomModelRegistry.CustomModel { ModelName = name, ModelType = "USER" };
            // A stress coefficient in Pa; its value must come back unchanged with unit "Pa".
            model.Coefficients.Add(new Melmedex.EngineeringData.DataModel.CustomModelRegistry.CustomVariable { Index = 1, Name = "E1", Quantity = "Stress", Units = "Pa", Data = 1.4e11 });
            // No Units is set for the dimensionless coefficient, and the assert below expects an
            // empty unit string for it.
            model.Coefficients.Add(new Melmedex.EngineeringData.DataModel.CustomModelRegistry.CustomVariable { Index = 2, Name = "N1", Quantity = "Dimensionless", Data = 0.3 });
            // Swaps whatever the registry holds under this name for the model built above, so the
            // inclusion reads these coefficients.
            registry.ReplaceModel(registry.GetModel(name), model);
            try
            {
                // The editor is opened only now, after the registry holds the model.
                Assert.True(0 == runner.Run(new[]
                {
                    "gui \"Edit...\" select=$ed",
                    "select view=Data select=$steel",
                    "gui \"Include Custom Model\" view=Data select=$steel view=Toolbox select=\"" + name + "\"",
                }), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                // The coefficients table is looked up by type with empty qualifiers.
                IMaterialPropertyData coefficients = Material("Structural Steel").GetPropertyByType(name).GetMaterialPropertyDataByType("Model Coefficients", "", "");
                var constants = new[] { coefficients.Dependents.GetByName("E1"), coefficients.Dependents.GetByName("N1") };
                Assert.Equal(new[] { "Pa", "" }, constants.Select(v => v.Unit));
                // GetDatum(0, false) reads the first value of each coefficient: E1 = 1.4e11 and N1
                // = 0.3.
                Assert.Equal(new[] { 1.4e11, 0.3 }, constants.Select(v => v.GetDatum(0, false).Value));
            }
            finally
            {
                // Takes the model out of the singleton registry whether or not the asserts passed.
                registry.RemoveModel(registry.GetModel(name));
            }
        }

        [Fact]
        public void AValueTypedIntoThePropertysTableLandsInItsData()
        {
            // row=* puts the value into the table's row without naming it; column=1 is the value
            // column of the density table.
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "select view=Property select=\"Density\"",
                "edit view=TabularDataView row=* column=1 value=7850",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            // The loop keeps the last property; with Density the only one it is that property, and
            // with none the null makes the next line throw.
            IMaterialProperty density = null;
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) density = property;
            Assert.Equal(7850.0, density.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
        }

        /// <summary>
        /// A value typed into the table must survive a save followed by an open of the same project
        /// file.
        /// </summary>
        [Fact]
        public void AMaterialsTypedValueIsKeptInTheSavedProjectWhenItIsOpened()
        {
            // The default Guid format gives a unique name; the project also writes a folder beside
            // it, which the finally block removes.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                // Here the property is created by command, not through Include Property, before
                // its value is typed.
                Assert.Equal(0, runner.Run(NewCell.Concat(new[]
                {
                    "CreateMaterialProperty Material=$steel TypeName=\"Density\"",
                    "select view=Data select=$steel",
                    "select view=Property select=\"Density\"",
                    "edit view=TabularDataView row=* column=1 value=8760",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                }).ToArray()));
                // After the open, the property is read from the reopened project. Get(0) is the
                // first and only property.
                IMaterialProperty density = Material("Structural Steel").MaterialProperties.Get(0);
                Assert.Equal(8760.0, density.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            }
            finally
            {
                File.Delete(file);
                // ChangeExtension with null strips ".wbpj", so the side folder is the file's name
                // plus "_files"; deleted recursively if the save made one.
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>
        /// The property is added by drag and saved with no value; after reopening, the editor must
        /// open again (Edit...) before the typed value can land.
        /// </summary>
        [Fact]
        public void APropertyIncludedWithoutAValueInTheSavedProjectTakesAValueTypedAfterItIsOpened()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "drag view=Toolbox select=\"Density\" to=Data onto=\"Structural Steel\"",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                    "gui \"Edit...\" select=$ed",
                    "select view=Data select=\"Structural Steel\"",
                    "select view=Property select=\"Density\"",
                    "edit view=TabularDataView row=* column=1 value=2750",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                IMaterialProperty density = Material("Structural Steel").MaterialProperties.Get(0);
                Assert.Equal(2750.0, density.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            }
            finally
            {
                File.Delete(file);
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>
        /// Values set by property access instead of the GUI must survive save and open.
        /// </summary>
        [Fact]
        public void ACoefficientOfThermalExpansionAndASpecificHeatGivenToAMaterialAreKeptInTheSavedProjectWhenItIsOpened()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                // Each value is reached through the property's first table and that table's first
                // dependent variable. The unit is given in brackets inside the value string.
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "CreateMaterial Container=$ed Name=\"Tin Plate TP1\" -> tin",
                    "CreateMaterialProperty Material=$tin TypeName=\"Coefficient of Thermal Expansion\" -> cte",
                    "GetEntityProperty Entity=$cte PropertyName=PropertyDataColl -> ctedata",
                    "GetEntityProperty Entity=$ctedata[0] PropertyName=DependentColl -> ctevar",
                    "SetEntityProperty Entity=$ctevar[0] PropertyName=ParameterValue Value=\"1.2e-5 [C^-1]\"",
                    "CreateMaterialProperty Material=$tin TypeName=\"Specific Heat\" -> cp",
                    "GetEntityProperty Entity=$cp PropertyName=PropertyDataColl -> cpdata",
                    "GetEntityProperty Entity=$cpdata[0] PropertyName=DependentColl -> cpvar",
                    "SetEntityProperty Entity=$cpvar[0] PropertyName=ParameterValue Value=\"385 [J kg^-1 C^-1]\"",
                    "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + file + "\"",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                IMaterial tin = Material("Tin Plate TP1");
                // The last argument compares to 15 decimal places, which allows rounding around
                // 1.2e-5.
                Assert.Equal(1.2e-5, tin.GetPropertyByType("Coefficient of Thermal Expansion").ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value, 15);
                Assert.Equal(385.0, tin.GetPropertyByType("Specific Heat").ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            }
            finally
            {
                File.Delete(file);
                if (Directory.Exists(Path.ChangeExtension(file, null) + "_files")) Directory.Delete(Path.ChangeExtension(file, null) + "_files", true);
            }
        }

        /// <summary>Runs the lines in a new cell, writes the material they keep as $<paramref name="material"/> in
        /// DS_SOLV_NMM, opens that file as a library and checks its material; then takes the library off again.</summary>
        private void CheckWrittenInMillimetresAndOpened(string material, string[] lines, Action<IMaterial> check)
        {
            // Unique temp path, used both as the written file and as the library's UniqueID.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Snapshot of the open libraries, so the finally block removes only the ones this run
            // added.
            var libraries = Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.ToList();
            try
            {
                // Writes just the one material to the file in the given unit system. The file is
                // then reopened as a Disk library named "Millimetres".
                Assert.True(0 == runner.Run(NewCell.Concat(lines).Concat(new[]
                {
                    "WriteMaterials Materials=[$" + material + "] FilePath=\"" + file + "\" UnitSystemName=\"DS_SOLV_NMM\"",
                    "OpenLibrary DisplayName=\"Millimetres\" UniqueID=\"" + file + "\" Company=MELMEDEX Provider=Disk",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                // Single throws if no container or more than one container name starts with
                // "Millimetres".
                DataContainerReference library = runner.Session.Project.GetContainers().Single(c => c.Name.StartsWith("Millimetres"));
                // Binds each material reference of the library to an IMaterial and passes the
                // single one to the check.
                check(Melmedex.EngineeringData.Commands.GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, library, "")
                    .Select(m => runner.Session.Project.TryBind<IMaterial>(m)).Single());
            }
            finally
            {
                // Except against the snapshot leaves only the libraries opened during this run;
                // ToList copies them before Remove changes the list.
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Except(libraries).ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                // The file is deleted after the library record is removed.
                File.Delete(file);
            }
        }

        [Fact]
        public void ABHCurveWrittenInMillimetresIsReadBackWithItsFluxDensityInTeslaAndItsFieldIntensityInAmperesPerMillimetre()
        {
            // "sisteel" names the journal variable bound by the first line below, which the
            // helper's WriteMaterials line refers to.
            CheckWrittenInMillimetresAndOpened("sisteel", new[]
            {
                "CreateMaterial Container=$ed Name=\"Silicon Steel SS14\" -> sisteel",
                "CreateMaterialProperty Material=$sisteel TypeName=\"B-H Curve\"",
                "select view=Data select=$sisteel",
                "select view=Property select=\"B-H Curve\"",
                "edit view=TabularDataView row=1 column=0 value=1200",
                "edit view=TabularDataView row=1 column=1 value=1.45",
            }, steel =>
            {
                // The checks read the first row of the B-H table in the library's copy.
                var curve = steel.GetPropertyByType("B-H Curve").ActiveMaterialPropertyData;
                var b = curve.GetVariableByType("Magnetic Flux Density").GetDatum(0);
                var h = curve.GetVariableByType("Magnetic Field Intensity").GetDatum(0);
                // Flux density is expected back as 1.45 T, the same as typed.
                Assert.Equal(1.45, b.Value, 9);
                Assert.Equal("T", b.Unit);
                // The 1200 typed for field intensity is expected back as 1.2 A mm^-1, a factor of
                // 1000 smaller.
                Assert.Equal(1.2, h.Value, 9);
                Assert.Equal("A mm^-1", h.Unit);
            });
        }

        [Fact]
        public void AResistivityAndAHyperelasticD1WrittenInMillimetresAreConvertedAndReadBackWithTheirUnits()
        {
            // 027 names ohm m and Pa^-1 without a quantity: the variables take those of their units.
            CheckWrittenInMillimetresAndOpened("wire", new[]
            {
                "CreateMaterial Container=$ed Name=\"Thermo Wire TW5\" -> wire",
                "CreateMaterialProperty Material=$wire TypeName=\"Resistivity\" -> rho",
                "GetEntityProperty Entity=$rho PropertyName=PropertyDataColl -> rhodata",
                "GetEntityProperty Entity=$rhodata[0] PropertyName=DependentColl -> rhovar",
                "SetEntityProperty Entity=$rhovar[0] PropertyName=ParameterValue Value=\"1.7e-8 [ohm m]\"",
                "CreateMaterialProperty Material=$wire TypeName=\"Mooney-Rivlin\" Definition=\"2 Parameter\" -> mr",
                "GetEntityProperty Entity=$mr PropertyName=PropertyDataColl -> mrdata",
                "GetEntityProperty Entity=$mrdata[0] PropertyName=DependentColl -> mrvars",
                "SetEntityProperty Entity=$mrvars[2] PropertyName=ParameterValue Value=\"2.5e-9 [Pa^-1]\"",
            }, wire =>
            {
                var resistivity = wire.GetPropertyByType("Resistivity").ActiveMaterialPropertyData.GetVariableByType("Resistivity").GetDatum(0);
                var d1 = wire.GetPropertyByType("Mooney-Rivlin").ActiveMaterialPropertyData.GetVariableByType("Incompressibility Parameter D1").GetDatum(0);
                Assert.Equal(1.7e-5, resistivity.Value, 15);
                Assert.Equal("ohm mm", resistivity.Unit);
                Assert.Equal(2.5e-3, d1.Value, 12);
                Assert.Equal("MPa^-1", d1.Unit);
            });
        }

        /// <summary>
        /// Edits the property's main table and then its reference temperature table, each chosen by
        /// selecting a row in the Property view.
        /// </summary>
        [Fact]
        public void ValuesTypedIntoTheTablesOnTheRowsBelowACoefficientOfThermalExpansionsRowLandInItsData()
        {
            // The property's row holds no table: its two tables are on its rows below, listed when it is expanded.
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "CreateMaterial Container=$ed Name=\"Nickel Strip NS6\" -> nickel",
                "CreateMaterialProperty Material=$nickel TypeName=\"Coefficient of Thermal Expansion\"",
                "CreateMaterialProperty Material=$nickel TypeName=\"Specific Heat\"",
                "select view=Data select=$nickel",
                "select view=Property select=\"Coefficient of Thermal Expansion\"",
                "edit view=TabularDataView row=* column=1 value=1.3e-5",
                "select view=Property select=\"Reference Temperature\"",
                "edit view=TabularDataView row=\"Reference Temperature\" column=0 value=22",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            IMaterialProperty cte = Material("Nickel Strip NS6").GetPropertyByType("Coefficient of Thermal Expansion");
            Assert.Equal(1.3e-5, cte.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value, 15);
            // Get(1) is the property's second table, where the reference temperature typed as 22
            // must land.
            Assert.Equal(22.0, ((IMaterialPropertyData)cte.MaterialPropertyDatas.Get(1)).DefaultVariable.GetDatum(0).Value);
        }

        /// <summary>
        /// A schematic click is inserted before the cell is edited. The test passes if every line,
        /// including the final Property selection, runs.
        /// </summary>
        [Fact]
        public void AClickInTheSchematicBeforeEditLeavesTheChartsOfThePropertyViewToItsClicks()
        {
            // The graphing controller 031 makes at the first event it hears has the workspace's chart view.
            Assert.True(0 == runner.Run(new[] { NewCell[0], NewCell[1], "select select=$ed" }.Concat(NewCell.Skip(2)).Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "select view=Property select=\"Density\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
        }

        /// <summary>
        /// column=3 of a property's row is the suppression check box; typing True must suppress the
        /// property in the data model.
        /// </summary>
        [Fact]
        public void ThePropertyRowsSuppressionCheckBoxSuppressesTheProperty()
        {
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "edit view=Property row=\"Density\" column=3 value=True",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            List<bool> suppressed = new List<bool>();
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) suppressed.Add(property.Suppressed);
            Assert.Equal(new[] { true }, suppressed);
        }

        /// <summary>
        /// After the elasticity row is selected, the Charts view must show a chart with data.
        /// </summary>
        [Fact]
        public void SelectingAPropertyShowsItsChartFromTheChartPlugins()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "gui \"Import Engineering Data ...\" view=Data select=$ed file=\"" + library + "\"",
                "select view=Data select=\"Test Steel\"",
                "select view=Property select=\"Isotropic Elasticity\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            // The Property view's row of the Elasticity data: the chart controller shows the chart a plug-in made of it.
            ChartView charts = (ChartView)Workspace.Default.GetView("Charts");
            // Asks the chart view's model for the scene at indices 0, 0 and binds that reference
            // as a ChartXY; it must hold at least one variable.
            DataReference chart = charts.Model.Scene(runner.Session.CommandManager.RootContext, 0, 0);
            Assert.NotEmpty(runner.Session.Project.Bind<Melmedex.Graphics.Data.ChartXY>(chart).Variables);
        }

        /// <summary>
        /// Set as Default writes to the process-wide favourites, so the finally block removes every
        /// "Test Steel" item it finds.
        /// </summary>
        [Fact]
        public void SetAsDefaultMakesAnImportedMaterialAProjectDefault()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            try
            {
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "gui \"Import Engineering Data ...\" view=Data select=$ed file=\"" + library + "\"",
                    "gui \"Set as Default\" view=Data select=\"Test Steel\"",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                Assert.Contains("Test Steel", Melmedex.EngineeringData.Commands.Addin.Favorite.DefaultMaterials.Select(item => item.Name));
            }
            finally
            {
                // ToList copies the matches before RemoveItem changes the favourites list.
                foreach (var item in Melmedex.EngineeringData.Commands.Addin.Favorite.Materials.Where(item => item.Name == "Test Steel").ToList())
                    Melmedex.EngineeringData.Commands.Addin.Favorite.RemoveItem(item.Source, item.Name, item.ItemType);
            }
        }

        /// <summary>
        /// Opens a library through the sources pane, adds one of its materials to the project and
        /// to the favourites.
        /// </summary>
        [Fact]
        public void AMaterialOfAnOpenedLibraryIsAddedToTheProjectAndToTheFavourites()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            var libraries = Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.ToList();
            try
            {
                // The sources button opens the pane, and the library is then chosen in the
                // Resource Filter by its journal variable.
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "OpenLibrary DisplayName=\"Validation\" UniqueID=\"" + library + "\" Company=MELMEDEX Provider=Disk -> lib",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "select view=\"Resource Filter\" select=$lib",
                    "select view=Data select=\"Test Steel\"",
                    "gui \"Add Material To Project\" view=Data select=\"Test Steel\"",
                    "gui \"Add to Favorites\" view=Data select=\"Test Steel\"",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
                // The project now holds the material from NewCell plus the added one, in that
                // order.
                Assert.Equal(new[] { "Structural Steel", "Test Steel" }, MaterialNames());
                Assert.Contains("Test Steel", Melmedex.EngineeringData.Commands.Addin.Favorite.Materials.Select(item => item.Name));
            }
            finally
            {
                // The sources pane closes again (the GUI keeps its state in a static flag that the next Edit... reads).
                if (Melmedex.EngineeringData.Gui.Operations.EngDataSourcesButton.isEngDataSourcesLoaded())
                    runner.Run(new[] { "gui \"Engineering Data Sources\" view=Data select=$ed" });
                Assert.False(Melmedex.EngineeringData.Gui.Operations.EngDataSourcesButton.isEngDataSourcesLoaded());
                // Removes only the libraries opened during this fact, found by comparing against
                // the snapshot.
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Except(libraries).ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                foreach (var item in Melmedex.EngineeringData.Commands.Addin.Favorite.Materials.Where(item => item.Name == "Test Steel").ToList())
                    Melmedex.EngineeringData.Commands.Addin.Favorite.RemoveItem(item.Source, item.Name, item.ItemType);
            }
        }

        /// <summary>
        /// Text typed into the outline's colour cell must be parsed into the material's colour and
        /// shown as a Color value.
        /// </summary>
        [Fact]
        public void AColourTypedIntoTheOutlineIsTheMaterialsAndShown()
        {
            // row=1 and column=1 are the same coordinates read back below through ElementAt(1).
            Assert.True(0 == runner.Run(NewCell.Concat(new[] { "edit view=Data row=1 column=1 value=\"255 128 0\"" }).ToArray()),
                output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
            OutlineModel outline = (OutlineModel)((TableView)Workspace.Default.GetView("Data")).TableModel;
            var shown = (Melmedex.Utilities.Color)outline.GetCellData(outline.GetRows().ElementAt(1), outline.GetColumns().ElementAt(1)).Value;
            // The channels are compared as ints: "255 128 0" must give red 255, green 128, blue 0.
            Assert.Equal(new[] { 255, 128, 0 }, new[] { (int)shown.Red, (int)shown.Green, (int)shown.Blue });
        }

        /// <summary>
        /// Removing a library from the Resource Filter must drop it from the library manager and
        /// from the filter rows once the pane opens again.
        /// </summary>
        [Fact]
        public void RemoveFromListTakesALibraryOffTheResourceFilter()
        {
            // A copy under a unique temp name gives a library path of its own, deleted in the
            // finally block.
            string library = Path.Combine(Path.GetTempPath(), "p031-woods-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml"), library);
            try
            {
                // Sources open, remove, close, then open again, so the filter rows checked below
                // are built anew.
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "OpenLibrary DisplayName=\"Woods\" UniqueID=\"" + library + "\" Company=MELMEDEX Provider=Disk",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "gui \"Remove from List\" view=\"Resource Filter\" select=\"Woods\"",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
                Assert.DoesNotContain("Woods", Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Select(record => record.DisplayName));
                TableModel filter = ((TableView)Workspace.Default.GetView("Resource Filter")).TableModel;
                // Flattens every filter cell into its text; cells that are null or not strings
                // give null.
                Assert.DoesNotContain("Woods", filter.GetRows().SelectMany(r => filter.GetColumns().Select(c => filter.GetCellData(r, c))).Select(cell => cell == null ? null : cell.Value as string));
            }
            finally
            {
                if (Melmedex.EngineeringData.Gui.Operations.EngDataSourcesButton.isEngDataSourcesLoaded())
                    runner.Run(new[] { "gui \"Engineering Data Sources\" view=Data select=$ed" });
                // Removes any "Woods" record still left if the run failed before Remove from List.
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Where(record => record.DisplayName == "Woods").ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                File.Delete(library);
            }
        }

        /// <summary>
        /// A library opened while the pane is closed must appear in the filter when the pane opens
        /// again.
        /// </summary>
        [Fact]
        public void ALibraryOpenedWhileTheSourcesAreClosedIsListedWhenTheyOpenAgain()
        {
            string library = Path.Combine(Path.GetTempPath(), "p031-timbers-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml"), library);
            try
            {
                // The pane is opened with Favorites selected and then closed; the library is
                // opened and the pane opened again.
                Assert.True(0 == runner.Run(NewCell.Concat(new[]
                {
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "select view=\"Resource Filter\" select=\"Favorites\"",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "OpenLibrary DisplayName=\"Timbers\" UniqueID=\"" + library + "\" Company=MELMEDEX Provider=Disk",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 1500)));
                TableModel filter = ((TableView)Workspace.Default.GetView("Resource Filter")).TableModel;
                Assert.Contains("Timbers", filter.GetRows().SelectMany(r => filter.GetColumns().Select(c => filter.GetCellData(r, c))).Select(cell => cell == null ? null : cell.Value as string));
            }
            finally
            {
                if (Melmedex.EngineeringData.Gui.Operations.EngDataSourcesButton.isEngDataSourcesLoaded())
                    runner.Run(new[] { "gui \"Engineering Data Sources\" view=Data select=$ed" });
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Where(record => record.DisplayName == "Timbers").ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                File.Delete(library);
            }
        }

        /// <summary>
        /// Default Solid Material toggles: the first call sets the favourite as default, the second
        /// takes it off.
        /// </summary>
        [Fact]
        public void DefaultSolidMaterialOnAFavouriteIsSetThenTakenOff()
        {
            string library = Path.Combine(repository, "examples/EngineeringData/data/Validation_Library.xml");
            var favorites = Melmedex.EngineeringData.Commands.Addin.Favorite;
            var libraries = Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.ToList();
            // Saved so the finally block can put back the favourites container that the lines
            // below may change.
            DataContainerReference favoritesContainer = favorites.ContainerReference;
            try
            {
                // The material is added to the favourites, the favourites are loaded and the
                // Favorites source is selected, so the menu acts on the favourite.
                Assert.Equal(0, runner.Run(NewCell.Concat(new[]
                {
                    "OpenLibrary DisplayName=\"Validation\" UniqueID=\"" + library + "\" Company=MELMEDEX Provider=Disk -> lib",
                    "gui \"Engineering Data Sources\" view=Data select=$ed",
                    "select view=\"Resource Filter\" select=$lib",
                    "gui \"Add to Favorites\" view=Data select=\"Test Steel\"",
                    "LoadFavoriteItems",
                    "select view=\"Resource Filter\" select=\"Favorites\"",
                    "gui \"Default Solid Material\" view=Data select=\"Test Steel\"",
                }).ToArray()));
                Assert.Equal("Test Steel", favorites.GetDefaultSolidItem(Melmedex.EngineeringData.Utilities.EngineeringDataType.Material).Name);
                // Pressing the same command again clears the default, so GetDefaultSolidItem
                // returns null.
                Assert.Equal(0, runner.Run(new[] { "gui \"Default Solid Material\" view=Data select=\"Test Steel\"" }));
                Assert.Null(favorites.GetDefaultSolidItem(Melmedex.EngineeringData.Utilities.EngineeringDataType.Material));
            }
            finally
            {
                if (Melmedex.EngineeringData.Gui.Operations.EngDataSourcesButton.isEngDataSourcesLoaded())
                    runner.Run(new[] { "gui \"Engineering Data Sources\" view=Data select=$ed" });
                foreach (var record in Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted.Except(libraries).ToList())
                    Melmedex.EngineeringData.Commands.Addin.LibraryManager.Remove(runner.Session.CommandManager.RootContext, record);
                foreach (var item in favorites.Materials.Where(item => item.Name == "Test Steel").ToList())
                    favorites.RemoveItem(item.Source, item.Name, item.ItemType);
                favorites.ContainerReference = favoritesContainer;
            }
        }

        /// <summary>
        /// The first answer names a file that does not exist; the dialog stays open after its OK,
        /// and the second file name with OK then imports.
        /// </summary>
        [Fact]
        public void ImportDelimitedDataPressesTheDialogsOkButtonWhichChecksTheFileAndReadsTheNamesAndUnits()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Header row of names, row of units, then one row: 8800 kg m^-3 at 20 C, the value
            // checked below.
            File.WriteAllText(Path.Combine(folder, "density.csv"), "Temperature,Density\nC,kg m^-3\n20,8800\n");
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "select view=Property select=\"Density\"",
                "gui \"ImportDelimitedText\" view=TabularDataView answer=\"Import File=" + folder + "/none.csv; OK; Import File=" + folder + "/density.csv; OK\"",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            IMaterialProperty density = null;
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) density = property;
            Assert.Equal(8800.0, density.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Browse is pressed after a file name is typed; answer=Cancel closes the browse dialog,
        /// and OK then imports the typed file.
        /// </summary>
        [Fact]
        public void ACancelledBrowseInImportDelimitedDataKeepsTheTypedFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "density.csv"), "Temperature,Density\nC,kg m^-3\n20,8800\n");
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
                "select view=Property select=\"Density\"",
                "gui \"ImportDelimitedText\" view=TabularDataView answer=\"Import File=" + folder + "/density.csv; Browse; OK\" answer=Cancel",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            IMaterialProperty density = null;
            foreach (IMaterialProperty property in Material("Structural Steel").MaterialProperties) density = property;
            Assert.Equal(8800.0, density.ActiveMaterialPropertyData.DefaultVariable.GetDatum(0).Value);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Looks in the project's Engineering Data cell, not in any library. Single throws unless
        /// exactly one material there has the display name.
        /// </summary>
        private IMaterial Material(string name)
        {
            // Each reference from GetMaterials is bound to an IMaterial before its name is
            // compared.
            return Melmedex.EngineeringData.Commands.GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, Cell, "")
                .Select(m => runner.Session.Project.TryBind<IMaterial>(m)).Single(m => m.DisplayName == name);
        }

        /// <summary>
        /// Names of the cell's materials in GetMaterials order. The query is lazy, so it runs when
        /// the caller enumerates it.
        /// </summary>
        private IEnumerable<string> MaterialNames()
        {
            return Melmedex.EngineeringData.Commands.GetMaterials.InvokeAndWait(runner.Session.CommandManager.RootContext, Cell, "")
                .Select(m => runner.Session.Project.TryBind<IMaterial>(m).DisplayName);
        }

        /// <summary>
        /// Selecting a Property row with text no row shows must end with a result instead of
        /// searching forever.
        /// </summary>
        [Fact]
        public void ASelectOfATextThatNoPropertyRowShowsEnds()
        {
            Assert.Equal(0, runner.Run(NewCell.Concat(new[]
            {
                "select view=Data select=$steel",
                "gui \"Include Property\" view=Data select=$steel view=Toolbox select=\"Density\"",
            }).ToArray()));
            // The detail model gives its property rows again under any row: the search must still end.
            var select = System.Threading.Tasks.Task.Run(() => runner.Run(new[] { "select view=Property select=\"Hardness\"" }));
            // Waits at most 60 seconds for the select line.
            Assert.True(select.Wait(60000), "the select line has not ended");
            Assert.True(select.Result == 0, output.ToString());
        }

        /// <summary>
        /// Making the density value a parameter must not add an extra cell to the property's row.
        /// </summary>
        [Fact]
        public void APropertyRowWithAParameterKeepsOneCellAColumn()
        {
            // The density's first table and its first dependent are bound, and a parameter is
            // created on that variable's ParameterValue.
            Assert.True(0 == runner.Run(NewCell.Concat(new[]
            {
                "CreateMaterialProperty Material=$steel TypeName=\"Density\" -> density",
                "GetEntityProperty Entity=$density PropertyName=PropertyDataColl -> data",
                "GetEntityProperty Entity=$data[0] PropertyName=DependentColl -> var",
                "Parameters.ClientCreateParameter Entity=$var[0] Property=ParameterValue IsOutput=false",
                "select view=Data select=$steel",
            }).ToArray()), output.ToString().Substring(System.Math.Max(0, output.ToString().Length - 3000)));
            // Value, unit, suppression and parameter: a parameterized property gives a blank suppression cell, not two.
            DetailModel detail = (DetailModel)((TableView)Workspace.Default.GetView("Property")).TableModel;
            // Exactly 4 cells on the Density row: value, unit, suppression and parameter.
            Assert.Equal(4, detail.GetChildren(null).Single(node => node.DisplayText == "Density").Cells.Count());
        }

        /// <summary>The workspace leaves the Engineering Data workpage and forgets the GUI's models of it.</summary>
        public void Dispose()
        {
            // Clears the editing flags the editor stores on the shared workspace, so the next fact
            // starts with the editor closed.
            Workspace.Default.RemoveCustomData("Melmedex.EngineeringData.IsEditing");
            Workspace.Default.RemoveCustomData("Melmedex.EngineeringData.IsViewingSlaveEDCellSet");
            // Single finds the one generic RemoveCustomData overload; it throws if there is none
            // or more than one.
            var remove = typeof(Workspace).GetMethods().Single(m => m.Name == "RemoveCustomData" && m.IsGenericMethod);
            // Calls RemoveCustomData<T> for every concrete, non-generic class in the assembly that
            // holds OutlineModel, dropping each GUI model kept on the workspace.
            foreach (Type model in typeof(OutlineModel).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters))
                remove.MakeGenericMethod(model).Invoke(Workspace.Default, null);
            // Reset runs last, after the custom data is gone.
            Workspace.Default.Reset();
        }
    }
}
