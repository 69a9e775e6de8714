/*
 * Tells the Mechanical application API which folders to use for a model and its setups, building
 * each path from the project file manager and a system ID, and also converts paths between design
 * point folders. SetAllProjectDirectories sets the model-level folders first (model work folder,
 * scratch solution folder, assembled-model files). It then finds every SimulationSetup container
 * whose SimulationModel source is the same container as the model's, and sets that setup's project
 * folder by its environment ID. Most methods catch exceptions and only trace them, so a failure
 * leaves the API partly configured instead of stopping the caller.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using System;
using System.IO;
using System.Linq;

namespace Melmedex.Simulation.Core
{
    internal static class DirectoryHelper
    {
        public static void SetAllProjectDirectories(IFullContext context, DataReference modelRef, SimulationConnection connectionObject)
        {
            //Set the Model directory
            SetModelDirectory(context, modelRef, connectionObject);

            //Now we have to set the directories for the setups.
            //For now to do so need this hack of going through the setups and check to see which ones
            //agree with the modelRef
            var source = new DataSourceHelper(context);

            var setups = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup");
            // The try sits inside the loop, so a setup whose source lookup or directory update
            // throws is traced and the remaining setups are still processed.
            foreach (var setup in setups)
            {
                try
                {
                    var setupSourceCont = source.GetSourceContainer(setup, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                    // Only setups fed by this model's container get their directory set; the
                    // others are left untouched.
                    if (modelRef.Container == setupSourceCont)
                    {
                        SetProjectDirectory(context, setup, connectionObject);
                    }
                }
                catch (Exception e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                }
            }
        }

        /// <summary>
        /// If reading the system ID or the ModelId property throws, none of the three setters runs.
        /// Each setter catches its own exceptions, so a failure in one does not stop the next.
        /// </summary>
        internal static void SetModelDirectory(IFullContext context, DataReference modelRef, SimulationConnection connectionObject)
        {
            try
            {
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                int modelId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");

                //Set Model Directory
                SetModelDirectory2(context, connectionObject, modelId, systemId);

                // Set ScratchSolution Directory
                SetScratchSolutionDirectory(context, connectionObject, modelId);

                //Set assembly directory and reload
                SetAssemblyDirectory(context, connectionObject, modelId, systemId);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        /// <summary>
        /// Returns without changing anything when systemId is null, the assembled-model folder is
        /// missing, or neither file exists. When only one of the two files exists, both paths are
        /// still passed.
        /// </summary>
        internal static void SetAssemblyDirectory(IFullContext context, SimulationConnection connectionObject, int modelId, string systemId)
        {
            try
            {
                if (systemId == null) return;
                string assemblyDirPath = Addin.GetAssembledModelDirForSystemId(context, systemId);
                if (!Directory.Exists(assemblyDirPath)) return;
                // Both files are named after the system ID; for systemId "SYS" they are "SYS.pmdb"
                // and "SYS.acmo" in the assembled-model folder.
                string pmdbPath = Path.Combine(assemblyDirPath, $"{systemId}.pmdb");
                string acmoPath = Path.Combine(assemblyDirPath, $"{systemId}.acmo");
                if (!File.Exists(pmdbPath) && !File.Exists(acmoPath)) return;
                connectionObject.MechanicalApplicationApi.UpdateAssemblyFilePaths(modelId, pmdbPath, acmoPath);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        internal static void SetModelDirectory2(IFullContext context, SimulationConnection connectionObject, int modelId, string systemId)
        {
            try
            {
                // The path is the global MECH work folder, a separator, then the system ID. For a
                // global folder "W" and systemId "SYS" it becomes "W\SYS" on Windows. A null
                // systemId concatenates as nothing, leaving the global folder plus a trailing
                // separator.
                string modelDir = "";
                {
                    // setting global work directory to model directory
                    modelDir += context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                    modelDir += Path.DirectorySeparatorChar;
                    modelDir += systemId;
                    if (!Directory.Exists(modelDir))
                    {
                        // The folder is created before the API is told about it, so the API never
                        // receives a path that does not exist.
                        _ = Directory.CreateDirectory(modelDir);
                    }
                }
                connectionObject.MechanicalApplicationApi.SetModelDirectory(modelId, modelDir);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "*******ModelDirectory : " + modelDir);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        internal static void SetScratchSolutionDirectory(IFullContext context, SimulationConnection connectionObject, int modelId)
        {
            try
            {
                string scratchSolutionDir = context.Project.FileManager.GetProjectDirectoryPath();
                // A separator is added only when the project path does not already end with one.
                // For "P\proj", the last separator is not at the final index, so the result is
                // "P\proj\_ProjectScratch"; for "P\proj\" the existing separator is reused.
                int dirLen = scratchSolutionDir.Length - 1;
                int lastCh = scratchSolutionDir.LastIndexOf(Path.DirectorySeparatorChar);
                if (lastCh != dirLen) scratchSolutionDir += Path.DirectorySeparatorChar;
                scratchSolutionDir += "_ProjectScratch";
                connectionObject.MechanicalApplicationApi.SetScratchSolutionDirectory(modelId, scratchSolutionDir);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "*******ScratchSolutionDirectory : " + scratchSolutionDir);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }



        /// <summary>
        /// Builds the same path as SetModelDirectory2 but returns it instead of sending it to the
        /// API. If an exception is thrown, the partly built string is returned, which is "" when
        /// the global folder lookup itself failed.
        /// </summary>
        internal static string GetModelDirectory2(IFullContext context, string systemId)
        {
            string modelDir = "";
            try
            {
                modelDir += context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                modelDir += Path.DirectorySeparatorChar;
                modelDir += systemId;
                if (!Directory.Exists(modelDir))
                {
                    _ = Directory.CreateDirectory(modelDir);
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
            return modelDir;
        }

        /// <summary>
        /// Returns "" when the lookup throws; otherwise returns the active MECH folder for the
        /// system, creating it first if it is missing.
        /// </summary>
        internal static string GetProjectDirectory2(IFullContext context, string systemId)
        {
            string projectDir = "";
            try
            {
                projectDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                if (!Directory.Exists(projectDir))
                {
                    _ = Directory.CreateDirectory(projectDir);
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
            return projectDir;
        }

        /// <summary>
        /// Has no try/catch, so exceptions reach the caller; SetAllProjectDirectories catches them
        /// per setup. Nothing happens unless the setup has a MechanicalModel source entity and a
        /// system ID.
        /// </summary>
        public static void SetProjectDirectory(IFullContext context, DataContainerReference setupContainer, SimulationConnection connectionObject)
        {
            var source = new DataSourceHelper(context);
            var modelRef = source.GetSourceEntity(setupContainer, "MechanicalModel");
            if (modelRef != null)
            {
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, setupContainer);
                if (systemId != null)
                {
                    string projectDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");

                    // The entity type to read is asked of the helper for this container, and a
                    // setup with no such entity is skipped.
                    var setupRef = source.GetEntity(setupContainer, source.GetSimulationSetupEntityType(setupContainer));
                    if (setupRef == null) return;
                    int environmentId = DataModelHelper.GetProperty<int>(context, setupRef, "EnvironmentId");
                    SetProjectDirectory2(context, connectionObject, environmentId, systemId);
                    // The flag is cleared only after SetProjectDirectory2 returns, so a throw
                    // there leaves the property as it was.
                    DataModelHelper.SetProperty<bool>(context, setupRef, "IsUsingDP0BasedWorkingDirectory", false);
                }
            }
        }

        public static void ChangeEnhancedModelProjectDirectory(IFullContext context, SimulationConnection connectionObject, string systemIdSource, string systemIdDest)
        {
            // Both system IDs must be non-empty; otherwise the API is not called.
            if (!String.IsNullOrEmpty(systemIdSource) && !String.IsNullOrEmpty(systemIdDest))
            {
                string projectDirSource = context.Project.FileManager.GetActiveAddinDirectoryPath(systemIdSource, "MECH");
                string projectDirDest = context.Project.FileManager.GetActiveAddinDirectoryPath(systemIdDest, "MECH");
                connectionObject.MechanicalApplicationApi.ChangeEnhancedModelProjectDirectory(projectDirSource, projectDirDest);
            }
        }

        public static void SetProjectDirectory2(IFullContext context, SimulationConnection connectionObject, int envId, string systemId)
        {
            // A null or empty systemId makes this a no-op.
            if (!String.IsNullOrEmpty(systemId))
            {
                string projectDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                connectionObject.MechanicalApplicationApi.SetProjectDirectory(envId, projectDir);
            }
        }

        /// <summary>
        /// Gets the path corresponding to startingDir from the DP0 working space
        /// </summary>
        /// <param name="context">IProtectedContext.</param>
        /// <returns></returns>
        public static string GetDP0BasedDirectory(IProtectedContext context, string startingDir)
        {
            try
            {
                string curDir = context.Project.FileManager.GetDesignPointDirectoryFromFile(startingDir);
                // Keeps the part of startingDir after its design point folder. The + 1 skips the
                // separator, so for a design point folder D and startingDir "D\MECH\SYS" this
                // gives "MECH\SYS". If startingDir equals D, Substring throws and the method
                // returns null.
                string toAppend = startingDir.Substring(curDir.Length + 1);
                string dp0Dir = context.Project.FileManager.GetDesignPointDirectoryPath(context.Project.FileManager.BaseDesignPointDirectoryName, true);
                // The kept part is re-rooted under the base design point folder, which is created
                // if it does not exist.
                string dir = Path.Combine(dp0Dir, toAppend);
                if (!String.IsNullOrEmpty(dir))
                {
                    if (!Directory.Exists(dir))
                    {
                        _ = Directory.CreateDirectory(dir);
                    }
                    return dir;
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, $"Unable to rebase directory {startingDir} to dp0 directory, exception : {e.ToString()}");
            }
            // Reached after any exception, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Expresses filePath relative to the active design point folder by delegating to
        /// GetRelativePath.
        /// </summary>
        public static string GetPathRelativeToDesignPointDirectory(IQueryContext context, string filePath) => GetRelativePath(filePath, context.Project.FileManager.GetActiveDesignPointDirectoryPath());

        public static string GetRelativePath(string filespec, string folder)
        {
            // Uri needs an absolute path here; a relative filespec throws UriFormatException, and
            // nothing in this method catches it.
            Uri pathUri = new Uri(filespec);
            // Folders must end in a slash
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            Uri folderUri = new Uri(folder);
            // MakeRelativeUri returns '/' separators and percent-escaped characters (a space
            // becomes "%20"). Replacing and unescaping turns the result back into a local relative
            // path.
            return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
