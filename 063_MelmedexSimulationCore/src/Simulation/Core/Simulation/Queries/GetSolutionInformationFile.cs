using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using System.IO;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>
    /// Query to return the path of the solver output file of a setup container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "GetSolutionInformationFile")]
    [Query("GetSolutionInformationFile", Exposure = ExposureLevel.Advanced)]
    public class GetSolutionInformationFile : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        /// <summary>
        /// Reference to the setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Setup { get; set; }
        /// <summary>
        /// Path of the solver output file, or an empty string.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> File { get; set; }
        /// <summary>
        /// Execute our query command.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataReference setupComponent = ListOperations.First(GetComponentsForContainerQuery.InvokeAndWait(context, Setup, false));
            DataReference system = GetSystemForComponentQuery.InvokeAndWait(context, setupComponent);
            DataReference simulationConnectionRef = Addin.GetSimulationConnectionReference(context, system, Setup);
            SimulationConnection sc = Addin.GetSimulationConnectionObject(context, simulationConnectionRef);
            string filePath;
            if (sc.IsRunning() && sc.MechanicalApplicationApi != null)
            {
                var environmentId = Addin.GetEnvironmentId(context, Setup);
                try
                {
                    filePath = sc.MechanicalApplicationApi.GetSolverFilesDirectory(environmentId);
                }
                catch (ApplicationBusyException)
                {
                    var addinDir = context.Project.FileManager.GetActiveAddinDirectoryPath(DataModelHelper.GetProperty<string>(context, system, "UniqueSystemDir"), "MECH");
                    filePath = addinDir;
                }
            }
            else
            {
                var filePathPrefix = DataModelHelper.GetProperty<string>(context, system, "UniqueSystemDir");
                var addinDir = context.Project.FileManager.GetActiveAddinDirectoryPath(filePathPrefix, "MECH");
                filePath = addinDir;
            }

            Output.SetIfNotNull(File, string.IsNullOrEmpty(filePath) ? string.Empty : Path.Combine(filePath, "solve.out"));
        }

        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            context.InvokeAsync(Command);

            return File;
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Command).Wait();
            return File.Get();
        }

        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            context.InvokeAsync(progressMonitor, Command);

            return File;
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, Command).Wait();
            return File.Get();
        }

        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments and the provided invocation configuration without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            context.InvokeAsync(invokeConfiguration, Command);

            return File;
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            var localInvokeConfig = invokeConfiguration.Clone();
            localInvokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(localInvokeConfig, Command).Wait();
            return File.Get();
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the provided arguments using the default invoke context
        /// <para>without waiting for a return from the server.
        /// </para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            CurrentContext.AsQueryContext.InvokeAsync(Command);

            return File;
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the default invoke context and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Command).Wait();
            return File.Get();
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the default invoke context and invocation configuration without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, Command);

            return File;
        }
        /// <summary>
        /// Calls GetSolutionInformationFile with the default invoke context and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            var Command = new GetSolutionInformationFile();
            Command.SetSetup(Setup);

            var File = new Output<string>();
            Command.SetFile(File);
            var localInvokeConfig = invokeConfiguration.Clone();
            localInvokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(localInvokeConfig, Command).Wait();
            return File.Get();
        }

        /// <summary>
        /// Creates a command that will get the solution information file.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionInformationFile Create()
        {
            return new GetSolutionInformationFile();
        }

        /// <summary>
        /// Creates a command that will get the solution information file.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionInformationFile Create(DataContainerReference Setup)
        {
            var ret = new GetSolutionInformationFile();
            ret.SetSetup(Setup);

            var File = new Output<string>();
            ret.SetFile(File);
            return ret;
        }
        /// <summary>
        /// Sets the value of the Setup parameter into this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionInformationFile SetSetup(DataContainerReference new_Setup)
        {
            Setup = new_Setup;
            _arguments_.Add("Setup");
            return this;
        }

        /// <summary>
        /// Sets the value of the File parameter into this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionInformationFile SetFile(Output<string> new_File)
        {
            File = new_File;
            _arguments_.Add("File");
            return this;
        }
        /// <summary>
        /// Execute this command fully.
        /// <para>This method will block until the command has completed, or an exception occurs</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IQueryContext context)
        {
            if (this.File == null)
                this.SetFile(new Output<string>());
            context.InvokeAsync(this).Wait();
            return this.File.Get();
        }
        /// <summary>
        /// Execute this command.
        /// <para>This method returns immediately, but the output (if any) will not be available</para>
        /// <para>until the command has completed on the server.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IQueryContext context)
        {
            if (this.File == null)
                this.SetFile(new Output<string>());
            context.InvokeAsync(this);
            return this.File;
        }
        /// <summary>
        /// Execute this command fully with a progress monitor.
        /// <para>This method will block until the command has completed, or an exception occurs</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.File == null)
                this.SetFile(new Output<string>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.File.Get();
        }
        /// <summary>
        /// Execute this command with a progress monitor.
        /// <para>This method returns immediately, but the output (if any) will not be available</para>
        /// <para>until the command has completed on the server.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.File == null)
                this.SetFile(new Output<string>());
            context.InvokeAsync(progressMonitor, this);
            return this.File;
        }

        /// <summary>
        /// List of arguments that were actually specified in the argument list of this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        /// <summary>
        /// Returns the documentation string for the specified parameter.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n \r\n </summary>";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
// END of File
