using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using Melmedex.JobManager.Data;

namespace Melmedex.Fluent.Commands
{
    /// <summary>
    /// Finds the data of the Fluent cells (setup, solution, meshing) and answers what the menus ask
    /// of them: whether the solver runs, which files a cell holds.
    /// </summary>
    public class Utilities
    {
        private static T GetObject<T>(DataContainerReference container, IQueryContext context) where T : DataObject
        {
            if (container == null) return null;
            DataObjectContainer objects = context.Project.GetContainerObject(container, Addin.containerKey) as DataObjectContainer;
            return objects == null ? null : objects.GetDataObjectsByType<T>().FirstOrDefault();
        }

        public static SetupData GetFluentSetupObject(DataContainerReference container, IQueryContext context)
        {
            return GetObject<SetupData>(container, context);
        }

        public static SolutionData GetFluentSolutionObject(DataContainerReference container, IQueryContext context)
        {
            return GetObject<SolutionData>(container, context);
        }

        public static TGridData GetFluentTGridObject(DataContainerReference container, IQueryContext context)
        {
            return GetObject<TGridData>(container, context);
        }

        /// <summary>The cell's own data object: a setup's SetupData, a solution's SolutionData, a meshing cell's TGridData.</summary>
        public static DataObject GetSourceDataObject(DataContainerReference container, IQueryContext context)
        {
            return (DataObject)GetFluentSetupObject(container, context) ?? (DataObject)GetFluentSolutionObject(container, context) ?? GetFluentTGridObject(container, context);
        }

        public static RunSettings GetRunSettings(DataContainerReference container, IQueryContext context)
        {
            return GetObject<RunSettings>(container, context);
        }

        /// <summary>The first entity of the type in the container; null where it has none.</summary>
        public static DataReference GetEntity(DataContainerReference container, string type, IQueryContext context)
        {
            return container == null ? null : context.Project.GetDataReferencesByType(container, type).FirstOrDefault();
        }

        public static DataReference GetReferenceByType(IQueryContext context, DataContainerReference container, string type)
        {
            return GetEntity(container, type, context);
        }

        /// <summary>The solver's working directory for a cell: the Fluent folder of its setup's system (of its own where it has no setup).</summary>
        public static string GetFluentDirectory(IQueryContext context, DataContainerReference container)
        {
            DataContainerReference setup = GetSetupContainer(context, container) ?? container;
            string systemDirectory = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, setup);
            return context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectory, "Fluent");
        }

        /// <summary>Copies a file into the cell's working directory (where it is not there already) and gives the copy's path.</summary>
        public static string CopyIntoCell(IQueryContext context, DataContainerReference container, string path)
        {
            string target = Path.Combine(GetFluentDirectory(context, container), Path.GetFileName(path));
            if (!string.Equals(Path.GetFullPath(path), Path.GetFullPath(target))) File.Copy(path, target, true);
            return target;
        }

        /// <summary>The convergence chart whose scene the solution cell's chart view shows; null where none is shown.</summary>
        public static ConvergenceChartEntity GetChartEntityOfAttachedSceneChart(IQueryContext context, DataContainerReference container)
        {
            SolutionData solution = GetFluentSolutionObject(container, context);
            if (solution == null || solution.AttachedSceneChart == null) return null;
            return solution.Container.GetDataObjectsByType<ConvergenceChartEntity>().FirstOrDefault(c => c.SceneGraphChart == solution.AttachedSceneChart);
        }

        /// <summary>The convergence chart of the cell whose scene has that name.</summary>
        public static ConvergenceChartEntity GetChartEntityOfAttachedSceneChart(IQueryContext context, DataContainerReference container, string sceneChartName)
        {
            SolutionData solution = GetFluentSolutionObject(container, context);
            return solution == null ? null : solution.Container.GetDataObjectsByType<ConvergenceChartEntity>().FirstOrDefault(c => c.Name == sceneChartName);
        }

        /// <summary>Whether a System Coupling cell takes its sources from the cell.</summary>
        public static bool IsConnectedToSystemCoupling(IQueryContext context, DataContainerReference container)
        {
            foreach (DataContainerReference other in context.Project.GetContainers())
            {
                if (other == container || context.Project.GetContainerType(other).IndexOf("SystemCoupling", System.StringComparison.Ordinal) < 0) continue;
                if (Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, other).Values.Any(sources => sources.Contains(container))) return true;
            }
            return false;
        }

        private static JobRunMode UpdateOption(IQueryContext context, DataContainerReference container)
        {
            DataObjectContainer objects = context.Project.GetContainerObject(container, Addin.containerKey) as DataObjectContainer;
            ComponentSolveSettingsEntity settings = objects == null ? null : objects.GetDataObjectsByType<ComponentSolveSettingsEntity>().FirstOrDefault();
            return settings == null ? JobRunMode.Foreground : settings.UpdateOption;
        }

        /// <summary>Whether the cell's component updates through the remote solve manager.</summary>
        public static bool IsRSMUpdateOptionSelected(IQueryContext context, DataContainerReference container)
        {
            return UpdateOption(context, container) == JobRunMode.Remote;
        }

        /// <summary>Whether the cell's component updates as a job submitted to a portal.</summary>
        public static bool IsPortalUpdateOptionSelected(IQueryContext context, DataContainerReference container)
        {
            return UpdateOption(context, container) == JobRunMode.SubmitPortalJob;
        }

        /// <summary>The user's preference ShowAdvancedSolverOptions.</summary>
        public static bool CanShowAdvancedSolverOptions(IQueryContext context)
        {
            object value = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ShowAdvancedSolverOptions");
            return value is bool && (bool)value;
        }

        /// <summary>Whether the solution cell's monitors can be shown: the solver has written a transcript to read them from.</summary>
        public static bool IsSolutionMonitoringEnabled(IQueryContext context, DataContainerReference container)
        {
            return GetFluentSolutionObject(container, context) != null
                && File.Exists(Path.Combine(GetFluentDirectory(context, container), "Solution.trn"));
        }

        /// <summary>The system (its schematic entity) that holds the cell.</summary>
        public static DataReference GetSystemReferenceFromContainerReference(DataContainerReference container, IQueryContext context)
        {
            Melmedex.ProjectSchematic.Data.SystemEntity system = Melmedex.ProjectSchematic.Schematic.SystemOf(context.Project, container);
            return system == null ? null : system.GetDataReference();
        }

        /// <summary>Whether the solution cell must be refreshed before it solves: its setup changed since.</summary>
        public static bool IsSolutionRefreshRequired(IQueryContext context, DataContainerReference container)
        {
            DataContainerReference setup = GetSetupContainer(context, container);
            return setup != null && context.Project.IsModified(setup);
        }

        public static bool IsFluentSetupContainer(DataContainerReference container, IQueryContext context)
        {
            return container != null && context.Project.GetContainerType(container) == Addin.SetupContainerType;
        }

        public static bool IsFluentSolutionContainer(DataContainerReference container, IQueryContext context)
        {
            return container != null && context.Project.GetContainerType(container) == Addin.SolutionContainerType;
        }

        public static bool IsFluentTGridContainer(DataContainerReference container, IQueryContext context)
        {
            return container != null && context.Project.GetContainerType(container) == Addin.TGridContainerType;
        }

        /// <summary>The setup cell of a cell: itself for a setup, the setup it solves for a solution.</summary>
        public static DataContainerReference GetSetupContainer(IQueryContext context, DataContainerReference container)
        {
            if (IsFluentSetupContainer(container, context)) return container;
            SolutionData solution = GetFluentSolutionObject(container, context);
            if (solution == null) return null;
            if (solution.SetupContainer != null) return solution.SetupContainer;
            // In a system, the setup is the cell that feeds the solution its FluentSetup.
            System.Collections.Generic.List<DataContainerReference> sources;
            return Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container).TryGetValue(Addin.SetupOutputType, out sources)
                ? sources.FirstOrDefault() : null;
        }

        /// <summary>The solution cell of a cell: itself for a solution, the one that solves it for a setup.</summary>
        public static DataContainerReference GetSolutionContainer(IQueryContext context, DataContainerReference container)
        {
            if (IsFluentSolutionContainer(container, context)) return container;
            foreach (DataContainerReference solution in context.Project.GetContainersByType(Addin.SolutionContainerType))
            {
                if (GetSetupContainer(context, solution) == container) return solution;
            }
            return null;
        }

        /// <summary>Whether the solver of the cell's setup runs.</summary>
        public static bool IsFluentRunning(IQueryContext context, DataContainerReference container)
        {
            SetupData setup = GetFluentSetupObject(GetSetupContainer(context, container), context);
            return setup != null && setup.Communicator != null && setup.Communicator.IsEditorAlive;
        }

        /// <summary>Whether the solver of the cell's setup runs hidden, in batch mode.</summary>
        public static bool IsFluentInBatchMode(IQueryContext context, DataContainerReference container)
        {
            SetupData setup = GetFluentSetupObject(GetSetupContainer(context, container), context);
            return setup != null && setup.Communicator != null && setup.Communicator.IsBatchMode;
        }

        public static bool IsSchemeFileRegistered(IQueryContext context, DataContainerReference container)
        {
            SetupData setup = GetFluentSetupObject(container, context);
            return setup != null && !string.IsNullOrEmpty(setup.SchemeFile);
        }

        public static bool IsJOUFileRegistered(IQueryContext context, DataContainerReference container)
        {
            TGridData tgrid = GetFluentTGridObject(container, context);
            return tgrid != null && !string.IsNullOrEmpty(tgrid.UpdateJournalFile);
        }

        public static SolutionStatus GetFluentSolutionStatus(DataContainerReference container, IQueryContext context)
        {
            SolutionData solution = GetFluentSolutionObject(container, context);
            return solution == null ? SolutionStatus.None : solution.solutionStatus;
        }

        public static bool IsOldSolutionExist(IQueryContext context, DataContainerReference container)
        {
            SolutionData solution = GetFluentSolutionObject(container, context);
            return solution != null && solution.OldSolutionFiles.Any(File.Exists);
        }

        public static bool IsFinalDataExist(IQueryContext context, DataContainerReference container)
        {
            SolutionData solution = GetFluentSolutionObject(container, context);
            return solution != null && !string.IsNullOrEmpty(solution.FinalDataFile) && File.Exists(solution.FinalDataFile);
        }

        /// <summary>Whether the setup the cell solves holds a case (or its meshing cell a mesh).</summary>
        public static bool IsImportedCaseOrMeshExist(IQueryContext context, DataContainerReference container)
        {
            SetupData setup = GetFluentSetupObject(GetSetupContainer(context, container), context);
            if (setup != null && !string.IsNullOrEmpty(setup.CaseFile)) return true;
            TGridData tgrid = GetFluentTGridObject(container, context);
            return tgrid != null && tgrid.TGridMesh != null;
        }
    }
}
