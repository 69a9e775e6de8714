using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Data
{
    /// <summary>
    /// The data of a Fluent solution cell: the setup it solves, the initial and final data it holds,
    /// its solution's status and the transcript its convergence charts are read from.
    /// </summary>
    [DataEntity(EntityName)]
    public class SolutionData : DataObject
    {
        public const string EntityName = "SolutionData";

        public SolutionData(DataObjectContainer container, DataContainerReference setup) : base(EntityName, container)
        {
            SetupContainer = setup;
            OldSolutionFiles = new List<string>();
        }

        /// <summary>The setup cell whose case this cell solves.</summary>
        public DataContainerReference SetupContainer { get; set; }

        public SolutionStatus solutionStatus;

        /// <summary>The data file the solution starts from; null when it starts from the case's initialization.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string InitialDataFile { get; set; }

        /// <summary>The data file of the last solution.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string FinalDataFile { get; set; }

        /// <summary>Data files of earlier solutions, kept until they are cleared.</summary>
        public List<string> OldSolutionFiles { get; private set; }

        /// <summary>The iterations an update runs.</summary>
        [Spec(Usage = SpecUsage.Local)]
        public int NumberOfIterations { get; set; } = 10;

        /// <summary>Whether data of another mesh is interpolated onto the case when it is read.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public bool EnableDataInterpolation { get; set; }

        /// <summary>The solver's transcript of this cell's runs.</summary>
        public string TranscriptPath { get; set; }

        /// <summary>The data of the setup cell this cell solves; null where it has none.</summary>
        public SetupData GetSetupObject(IQueryContext context)
        {
            return Melmedex.Fluent.Commands.Utilities.GetFluentSetupObject(Melmedex.Fluent.Commands.Utilities.GetSetupContainer(context, Container.ContainerReference), context);
        }

        private Melviren.SceneGraph.Nodes.Node attachedSceneChart;

        /// <summary>The chart whose scene the solution's chart view shows: the one attached to it, else the cell's first chart.</summary>
        public Melviren.SceneGraph.Nodes.Node AttachedSceneChart
        {
            get
            {
                if (attachedSceneChart != null) return attachedSceneChart;
                ConvergenceChartEntity first = Container.GetDataObjectsByType<ConvergenceChartEntity>().FirstOrDefault();
                return first == null ? null : first.SceneGraphChart;
            }
            set { attachedSceneChart = value; }
        }

        /// <summary>The folder design points keep their progress (monitor) files in.</summary>
        public string GetProgreeFilesDir(IQueryContext context)
        {
            return context.Project.FileManager.RootDirectory;
        }

        /// <summary>Adds the residual chart where the cell has no chart yet.</summary>
        public void CreateDefaultResidualMonitorChartifNeeded(IFullContext context)
        {
            if (Container.GetDataObjectsByType<ConvergenceChartEntity>().Count > 0) return;
            context.InvokeAsync(new Melmedex.Fluent.Commands.CreateMonitorChart
            {
                Container = Container.ContainerReference,
                LogBase = Melviren.SceneGraph.Components.LogBase.TEN,
                ChartType = MonitorChartType.Residual
            }).Wait();
        }

        /// <summary>Reads the variables' values from a monitor file (gzipped where it ends in .gz) of the transcript's
        /// form; from the cell's transcript where no file is given.</summary>
        public void UpdateChartVariableDataEntitiesFromFile(IFullContext context, string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                UpdateChart(context, null);
                return;
            }
            string text;
            using (Stream stream = File.OpenRead(file))
            using (Stream data = file.EndsWith(".gz") ? new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress) : stream)
            using (StreamReader reader = new StreamReader(data))
            {
                text = reader.ReadToEnd();
            }
            string copy = Path.GetTempFileName();
            try
            {
                File.WriteAllText(copy, text);
                string transcript = TranscriptPath;
                TranscriptPath = copy;
                UpdateChart(context, null);
                TranscriptPath = transcript;
            }
            finally
            {
                File.Delete(copy);
            }
        }

        /// <summary>Empties the values every chart variable of this cell holds.</summary>
        public void ClearDataFromChartVariableDataEntities(IProtectedContext context)
        {
            foreach (ChartVariableEntity variable in Container.GetDataObjectsByType<ChartVariableEntity>())
            {
                variable.XValues.Clear();
                variable.YValues.Clear();
            }
            foreach (ChartVariableDataEntity data in Container.GetDataObjectsByType<ChartVariableDataEntity>())
            {
                data.XValues.Clear();
                data.YValues.Clear();
            }
        }

        /// <summary>
        /// Reads the residual history of the transcript into the variables of the named chart (all
        /// charts where the name is null or empty): a variable takes the column of the history whose
        /// heading is its name.
        /// </summary>
        public void UpdateChart(IProtectedContext context, string chartName)
        {
            ResidualHistory history = ResidualHistory.Read(TranscriptPath);
            // Every quantity of the history can be plotted: it has its data entity, holding its values.
            for (int column = 0; column < history.Columns.Count; column++)
            {
                string name = history.Columns[column];
                ChartVariableDataEntity data = Container.GetDataObjectsByType<ChartVariableDataEntity>().FirstOrDefault(d => d.Name == name)
                    ?? new ChartVariableDataEntity(Container, name, MonitorChartType.Residual);
                data.XValues.Clear();
                data.YValues.Clear();
                foreach (KeyValuePair<int, double[]> row in history.Rows)
                {
                    data.XValues.Add(row.Key);
                    data.YValues.Add(row.Value[column]);
                }
            }
            foreach (ConvergenceChartEntity chart in Container.GetDataObjectsByType<ConvergenceChartEntity>())
            {
                if (!string.IsNullOrEmpty(chartName) && chart.Name != chartName && chart.DisplayText != chartName) continue;
                foreach (ChartVariableEntity variable in chart.GetVariables())
                {
                    variable.XValues.Clear();
                    variable.YValues.Clear();
                    int column = history.Columns.IndexOf(variable.Variable);
                    if (column < 0) continue;
                    foreach (KeyValuePair<int, double[]> row in history.Rows)
                    {
                        variable.XValues.Add(row.Key);
                        variable.YValues.Add(row.Value[column]);
                    }
                }
            }
        }
    }
}
