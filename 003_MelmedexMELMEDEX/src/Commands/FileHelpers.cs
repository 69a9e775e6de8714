namespace Melmedex.MELMEDEX.Commands
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.MELMEDEX.Core;
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.ParameterManager.Queries;

    /// <summary>
    /// Writes the solver scripts of a setup into its working directory and names the files a run
    /// leaves there.
    /// </summary>
    internal static class FileHelpers
    {
        /// <summary>
        /// Writes workbench_main.inp, which reads the parameter values (params_pre.inp), the input
        /// files in their order, writes the output parameters to params.out (params_post.inp) and
        /// marks a completed batch run in verify_update.out (write_verify_update.inp).
        /// </summary>
        internal static void WriteInputFiles(IFullContext context, DataContainerReference container, string directory)
        {
            DataReferenceSet parameters = GetAllParametersForContainerQuery.InvokeAndWait(context, container);
            ParameterSupport.WritePreRunParameterFile(Path.Combine(directory, "params_pre.inp"), context, container, parameters);
            ParameterSupport.WritePostRunParameterFile(Path.Combine(directory, "params_post.inp"), context, container, "params.out", parameters);
            File.WriteAllLines(Path.Combine(directory, "write_verify_update.inp"), new[]
            {
                "*get,ANSINTER_,active,,int",
                "*if,ANSINTER_,eq,0,then",
                "/OUTPUT,'verify_update.out'",
                "*vwrite",
                "('Update completed')",
                "/OUTPUT",
                "*endif"
            });

            var lines = new List<string> { "/inp,'params_pre.inp'" };
            DataReference setupReference = Addin.GetMelmedexDataReferenceFromContainerByType(SetupDataObject.Type, container);
            using (context.ContainerReadLock(container))
            {
                foreach (DataReference inputFile in context.Project.Bind<SetupDataObject>(setupReference).InputFiles)
                {
                    IMelmedexInputFile file = context.TryBind<IMelmedexInputFile>(inputFile);
                    IMelmedexInputFiles files = context.TryBind<IMelmedexInputFiles>(inputFile);
                    IEnumerable<string> names = file != null ? new[] { file.FileName } : files != null ? files.FileNames : Enumerable.Empty<string>();
                    lines.AddRange(names.Select(name => "/inp,'" + name + "'"));
                }
            }
            lines.Add("/inp,'params_post.inp'");
            lines.Add("/inp,'write_verify_update.inp'");
            File.WriteAllLines(Path.Combine(directory, "workbench_main.inp"), lines);
        }

        /// <summary>
        /// The solver's restart files in the directory: jobname.rdb, jobname.ldhi and jobname.rNNN.
        /// </summary>
        internal static List<string> GetRestartFiles(string directory)
        {
            var restart = new Regex(@"\.(rdb|ldhi|r\d{3})$", RegexOptions.IgnoreCase);
            return Directory.GetFiles(directory).Where(file => restart.IsMatch(file)).ToList();
        }

        /// <summary>
        /// The names of the files in the working directory that are not run input of the setup.
        /// </summary>
        internal static IEnumerable<string> DetermineOutputFileNames(IFullContext context, DataContainerReference container, string workingDirectory)
        {
            List<string> filesToKeep = CleanSetupCommand.GetFilesToKeep(context, container, true);
            return Directory.GetFiles(workingDirectory).Select(Path.GetFileName).Where(name => !filesToKeep.Contains(name)).ToList();
        }
    }
}
