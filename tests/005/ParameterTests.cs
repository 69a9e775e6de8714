/*
 * Follows the parameters that scripts in the AQWA editor create, change and remove, and checks how
 * they appear in the project and on the model. Scripts go either as files to AQWA.RunScript or as
 * text to AQWA.SendCommand on an editor opened with AQWA.EditModel. WBScript.Parameter takes an
 * id, a description, a value, a unit and a flag that makes the parameter an output when true. Each
 * published parameter is a ParameterEntity whose Entity is a parameter object in the model's
 * container, and the model also holds ParameterAdapter references named by id. Values are compared
 * as text such as "3.5 [m]", and copied systems are checked for parameters of their own.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.AQWA;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Host;
using Melmedex.ParameterManager.Data;
using Xunit;

namespace Melmedex.Tests.P005
{
    public class ParameterTests
    {
        [Fact]
        public void EditorParametersAreCreatedSetAndRemoved()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-parameters-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "ship.aqdb");
            // This database has no analysis line, unlike the import tests, yet the import still
            // makes a model for the scripts to work on.
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False" });
            // The last argument is true, so P1 is an output, as IsOutput confirms below.
            File.WriteAllText(Path.Combine(directory, "create.js"), "WBScript.Parameter('P1', 'Draft', 3.5, 'm', true);");
            // Removal names the parameter by its id, P1, not by its description.
            File.WriteAllText(Path.Combine(directory, "remove.js"), "WBScript.RemoveParameter('P1');");

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "AQWA.RunScript FilePath=\"" + Path.Combine(directory, "create.js") + "\"",
            });
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            // Single fails unless the script made exactly one project parameter.
            ParameterEntity parameter = ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().Single();
            Assert.True(parameter.IsOutput);
            // The script's second argument becomes the entity's Description.
            Assert.Equal("Draft", parameter.Description);
            // The editor reported the output's value: it stands on the model's parameter object.
            Assert.Equal("3.5 [m]", project.GetProperty(parameter.Entity, "Value").ToString());

            // RemoveParameter also drops the project parameter, which leaves the set empty.
            Assert.Equal(0, runner.Run(new[] { "AQWA.RunScript FilePath=\"" + Path.Combine(directory, "remove.js") + "\"" }));
            Assert.Empty(ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>());
            runner.Exit();
        }

        [Fact]
        public void AModelHoldingAParameterIsCopiedWithItsSystem()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-parameter-copy-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "ship.aqdb");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False" });
            // Here the flag is false, so DRAFT is an input.
            File.WriteAllText(Path.Combine(directory, "create.js"), "WBScript.Parameter('DRAFT', 'Draft', 3.5, 'm', false);");

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "AQWA.RunScript FilePath=\"" + Path.Combine(directory, "create.js") + "\"",
                "Schematic.GetContainer System=SYS ComponentName=AQWAModelCellTemplate -> model",
                "Schematic.GetMasterComponentForContainer Container=$model -> cell",
                "Schematic.GetSystemForComponent Component=$cell -> sys",
                "Schematic.CopySystem System=$sys",
                "Project.Save FilePath=\"" + Path.Combine(directory, "copied.wbpj") + "\" Overwrite=true",
            });
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            // Two results containers show that the copy is a full second system.
            Assert.Equal(2, project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaResults").Count());
            // The copy's model publishes the parameter too: a parameter of its own, on the copy's object.
            DataContainerReference copyModel = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").Last();
            // Exactly one parameter must sit on the copy's model. The null check skips parameters
            // that have no object.
            Assert.Single(ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>(), p => p.Entity != null && copyModel.Equals(p.Entity.Container));
            runner.Exit();
        }

        [Fact]
        public void AParameterRemovedInACopiedModelsEditorIsTheCopysOnly()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-parameter-copy-remove-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "dolphin.aqdb");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False" });

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // The original's editor creates HEAVE and YAW and saves before it exits. The copy is
            // taken afterwards, so it starts with both, and then its own editor removes YAW.
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "Schematic.GetContainer System=SYS ComponentName=AQWAModelCellTemplate -> model",
                "AQWA.EditModel Container=$model",
                "AQWA.SendCommand Container=$model Command=\"WBScript.Parameter('HEAVE', 'Heave', 1.75, 'm', false); WBScript.Parameter('YAW', 'Yaw', 12, 'deg', false); WBScript.Save();\"",
                "AQWA.ExitCommand Container=$model",
                "Schematic.GetMasterComponentForContainer Container=$model -> cell",
                "Schematic.GetSystemForComponent Component=$cell -> sys",
                "Schematic.CopySystem System=$sys -> copy",
                "Schematic.GetContainer System=$copy ComponentName=AQWAModelCellTemplate -> copymodel",
                "AQWA.EditModel Container=$copymodel",
                "AQWA.SendCommand Container=$copymodel Command=\"WBScript.RemoveParameter('YAW'); WBScript.Save();\"",
                "AQWA.ExitCommand Container=$copymodel",
            });
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference model = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").First();
            DataContainerReference copyModel = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").Last();
            // Parameters without an object are left out, so p.Entity.Container can be read safely
            // below.
            var parameters = ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().Where(p => p.Entity != null).ToList();
            // The copy's YAW is gone, with its object in the copy's model; the original keeps both of its parameters.
            Assert.Equal(new[] { "Heave", "Yaw" }, parameters.Where(p => model.Equals(p.Entity.Container)).Select(p => p.Description).OrderBy(d => d));
            Assert.Equal(new[] { "Heave" }, parameters.Where(p => copyModel.Equals(p.Entity.Container)).Select(p => p.Description));
            // Adapters carry the script ids, HEAVE and YAW, while entities carry the descriptions;
            // only HEAVE is left on the copy's model.
            Assert.Equal(new[] { "HEAVE" }, project.GetDataReferencesByType(copyModel, "ParameterAdapter").Select(a => a.Name));
            runner.Exit();
        }

        [Fact]
        public void AValueChangedInTheEditorIsTheProjectParametersValue()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-parameter-value-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "caisson.aqdb");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False" });

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // No WBScript.Save is sent in this run, yet the changed values still reach the
            // project.
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "Schematic.GetContainer System=SYS ComponentName=AQWAModelCellTemplate -> model",
                "AQWA.EditModel Container=$model",
                "AQWA.SendCommand Container=$model Command=\"WBScript.Parameter('SURGE', 'Surge', 0.8, 'm', false); WBScript.Parameter('PITCH', 'Pitch', 4.5, 'deg', false); WBScript.Parameter('DRIFT', 'Drift', 0.3, 'm', true);\"",
                "AQWA.SendCommand Container=$model Command=\"WBScript.SetParameterValue('PITCH', 7.25); WBScript.SetParameterValue('DRIFT', 0.45);\"",
                "AQWA.ExitCommand Container=$model",
            });
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            // ToDictionary keys by description and throws on a duplicate key, so the three
            // descriptions must differ.
            var parameters = ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().ToDictionary(p => p.Description);
            // The new values stand on the model's parameter objects (compared as text: a quantity's shows its unit too).
            Assert.Equal("7.25 [deg]", project.GetProperty(parameters["Pitch"].Entity, "Value").ToString());
            Assert.Equal("0.45 [m]", project.GetProperty(parameters["Drift"].Entity, "Value").ToString());
            // SURGE is never set again, so it keeps its creation value of 0.8 m.
            Assert.Equal("0.8 [m]", project.GetProperty(parameters["Surge"].Entity, "Value").ToString());
            runner.Exit();
        }

        [Fact]
        public void AParametersValueSetInTheParameterManagerIsAQuantityWhichTheSetupsRefreshSendsToTheEditor()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-parameter-set-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "caisson.aqdb");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False" });

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // $parameters[0] and [1] are taken to be SURGE and PITCH, in the order they were
            // created. PITCH is set twice, first to a bare 2 and then to 7.25 [deg], and only the
            // later value is checked.
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "Schematic.GetContainer System=SYS ComponentName=AQWAModelCellTemplate -> model",
                "Schematic.GetContainer System=SYS ComponentName=AQWASetupCellTemplate -> setup",
                "AQWA.EditModel Container=$model",
                "AQWA.SendCommand Container=$model Command=\"WBScript.Parameter('SURGE', 'Surge', 0.8, 'm', false); WBScript.Parameter('PITCH', 'Pitch', 4.5, 'deg', false); WBScript.Save();\"",
                "AQWA.ExitCommand Container=$model",
                "Parameters.GetParametersForContainer Container=$model -> parameters",
                "Parameters.SetParameter Parameter=$parameters[0] Expression=\"1.25 [m]\"",
                "Parameters.SetParameter Parameter=$parameters[1] Expression=2",
                "Parameters.SetParameter Parameter=$parameters[1] Expression=\"7.25 [deg]\"",
            });
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference model = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").Single();
            // The adapters hold quantities (a bare number in the parameter's unit), not the expressions' text.
            var values = project.GetDataReferencesByType(model, "ParameterAdapter").ToDictionary(a => a.Name, a => (Quantity)project.GetProperty(a, "Value"));
            Assert.Equal("1.25 [m]", values["SURGE"].ToString());
            Assert.Equal("7.25 [deg]", values["PITCH"].ToString());

            // The setup's refresh starts the editor and sends it the values, in its units.
            Assert.True(runner.Run(new[] { "AQWA.RefreshSetup Container=$setup" }) == 0, output.ToString());
            // The model's data object holds ModelHash, which is the key into CoreAddin's private
            // static connection dictionary.
            DataReference modelObject = project.GetDataReferencesByType(model, "AqwaModel").Single();
            var managers = (System.Collections.IDictionary)typeof(CoreAddin).GetField("_addinConMgrDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // _melvirenHelper is the connection manager's link to the running editor, and
            // GetOutPutparam reads back what the editor holds for an id.
            var editor = ((CoreAddin.AddinConnectionManager)managers[(string)project.GetProperty(modelObject, "ModelHash")])._melvirenHelper;
            Assert.Equal(1.25, System.Convert.ToDouble(editor.GetOutPutparam("SURGE").Value));
            Assert.Equal(7.25, System.Convert.ToDouble(editor.GetOutPutparam("PITCH").Value));

            // A value the editor changes, twice.
            Assert.True(runner.Run(new[] { "AQWA.SendCommand Container=$model Command=\"WBScript.SetParameterValue('PITCH', 8.5); WBScript.SetParameterValue('PITCH', 9.75);\"" }) == 0, output.ToString());
            Assert.Equal("9.75 [deg]", project.GetProperty(project.GetDataReferencesByType(model, "ParameterAdapter").Single(a => a.Name == "PITCH"), "Value").ToString());
            // This ends the editor that the refresh started; the result is not checked.
            runner.Run(new[] { "AQWA.ExitCommand Container=$model" });
        }
    }
}
