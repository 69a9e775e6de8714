/*
 * Adds an external load data file to an ExternalLoadSetup container and returns a reference to the
 * new file data through an Output slot. Callers build the command either with the static Create
 * and Invoke helpers or with the chained Set methods. Each Set method stores a parameter and
 * records its name in a shared argument list. ValidateArguments requires a container of exactly
 * the setup type. ExecuteCommand rejects design point paths, inserts the file through
 * FileCommandHelper and writes the result into FileData. The async invokers return the Output at
 * once, while the wait variants block on the returned task and then read the value from that same
 * Output.
 */
using System;
using System.Collections.Generic;
using Melmedex.ExternalLoad.Common;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Adds a data file to the outline
    /// </summary>
    [Command("InsertDataFile", Namespace = "ExternalLoad", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "InsertDataFile")]
    public class InsertDataFile : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
		public DataContainerReference Container;
		#pragma warning disable 1591; Disable warnings that the members are not documented
        /// <summary>
        /// OBSOLETE PARAMETER; kept to provide compatability with older scripts
        /// Inserts the data files in the specified location in the internal list. It is 0-based.
        /// </summary>
        [Parameter]
		public int Index;
        /// <summary>
        /// The data file path
        /// </summary>
        [Parameter]
		public string FilePath;
        /// <summary>
        /// Returns the reference to the FileData object
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType="ExternalLoadFileData")]
		public Melmedex.Core.Commands.Output<DataReference> FileData;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
		{
			// An empty name returns the command's own summary. Each of the four parameter names
			// maps to its doc text, and any other name falls through to null.
			if(paramName.Length == 0)
				return @"<summary>
 Adds a data file to the outline
 </summary>";
			if(paramName == "Container")
				return "Reference to the Setup container";
			if(paramName == "Index")
				return (@"OBSOLETE PARAMETER; kept to provide compatability with older scripts
 Inserts the data files in the specified location in the internal list. It is 0-based.");
			if(paramName == "FilePath")
				return "The data file path";
			if(paramName == "FileData")
				return "Returns the reference to the FileData object";
			return null;
		}
		#pragma warning restore 1591; Reset the warnings
        #region Command implementation
        /// <summary>
        /// The order of the steps matters. The path check runs first, so a rejected path throws
        /// before anything is looked up or inserted. Next the setup's ExternalLoadData reference is
        /// found from Container, and then the file is inserted. The result is stored only after
        /// that, so if insertion throws, FileData is never set.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // When CommonHelper.IsPathValidDesignPointLocation returns false, the command throws
            // here and the outline is left untouched.
            if (!CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to select input file from design point location."));
            }
            // Retrieve container data
            DataReference externalLoadDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            
            // The helper receives both the container and the ExternalLoadData reference found
            // inside it. Its return value is what the caller later gets back through FileData.
            var fileData = FileCommandHelper.InsertExternalLoadFile(context, Container, externalLoadDataReference, FilePath);
                
            // Create the output
            if (FileData == null)
                FileData = new Melmedex.Core.Commands.Output<DataReference>();

            // A path inside the current design point's directory is still accepted and inserted.
            // The only effect here is a published warning, and the command completes normally.
            if (CommonHelper.IsPathCurrentDesignPoint(FilePath))
            {
                Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("Please note that it is not recommended to add files from design point working directories."));
            }
            // This writes into the existing Output rather than replacing it. That is what lets
            // invokers that bound their own Output through SetFileData read the result afterwards.
            // If FileData was null, the object created just above receives the value instead.
            FileData.Set(fileData);
        }

        /// <summary>
        /// Checks only that Container is present and is exactly the ExternalLoadSetup container
        /// type. FilePath and Index are not checked here.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            string containerType = context.Project.GetContainerType(Container);
            // string.Equals with one argument is an ordinal, case-sensitive match, so the type
            // name must be identical to the full add-in identifier, with no variation in case.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion
		/// <summary>
		/// Leaves every parameter at its default: Container and FilePath null, Index 0 and FileData
		/// null. No argument names are recorded until a Set method runs.
		/// </summary>
		public InsertDataFile()
		{
		}
		/// <summary>
		/// Builds a command with all three inputs recorded and binds a fresh Output to FileData. It
		/// then queues the command on the given context without waiting. The returned Output is the
		/// same object that ExecuteCommand later fills.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			context.InvokeAsync(command);
			return fileDataResult; 
		 }
		/// <summary>
		/// Same setup as the async form, but it marks a new configuration WillBeWaitedFor and
		/// blocks on the task before reading the Output. The caller therefore receives the
		/// DataReference itself.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration,command).Wait();
			return fileDataResult.Get(); 
		 }
		/// <summary>
		/// Passes the progress monitor straight to the context alongside the command, with no
		/// configuration object.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			context.InvokeAsync(progressMonitor,command);
			return fileDataResult; 
		 }
		/// <summary>
		/// Here the monitor travels inside a new configuration that also carries WillBeWaitedFor,
		/// rather than as a separate argument to InvokeAsync.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration,command).Wait();
			return fileDataResult.Get(); 
		 }
		/// <summary>
		/// Passes the caller's configuration through unchanged, so the caller decides whether the
		/// run is marked as waited for.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			context.InvokeAsync(invokeConfiguration,command);
			return fileDataResult; 
		 }
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			// Clones the configuration before setting WillBeWaitedFor so the caller's object is
			// not altered. A configuration reused later for an async call keeps its original flag.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration,command).Wait();
			return fileDataResult.Get(); 
		 }
		/// <summary>
		/// The overloads without a context run against CurrentContext.AsCommandContext. Otherwise
		/// they mirror the context-taking pairs above.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
			return fileDataResult; 
		 }
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration,command).Wait();
			return fileDataResult.Get(); 
		 }
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration,command);
			return fileDataResult; 
		 }
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			// Cloned for the same reason as in the context overload: the caller's instance keeps
			// its own WillBeWaitedFor value.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration,command).Wait();
			return fileDataResult.Get(); 
		 }
		/// <summary>
		/// Returns a bare command with no argument names recorded. FileData stays null until
		/// SetFileData or an instance invoke method supplies one.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InsertDataFile Create() { 
			return new InsertDataFile();
		 }
		/// <summary>
		/// Prepares a fully populated command, including a bound Output, without running it. The
		/// caller can run it later through an instance invoke method.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InsertDataFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath) { 
			var command = new InsertDataFile();
			command.SetContainer(Container);
			command.SetIndex(Index);
			command.SetFilePath(FilePath);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> fileDataResult = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			command.SetFileData(fileDataResult);
			return command;
		 }
        /// <summary>
        /// Creates the backing list lazily, so the Set methods can always append a name even when
        /// nothing has been recorded yet.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        /// <summary>
        /// The getter reads the backing field directly, not the lazy property. It therefore yields
        /// null for a command on which no Set method has run and no list was assigned. The setter
        /// copies the given sequence into a new list, replacing earlier names, and a null sequence
        /// makes the List constructor throw ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
		/// <summary>
		/// Each Set method stores its value, appends the parameter name to the recorded list and
		/// returns this for chaining. Calling one twice appends the name twice: two SetFilePath
		/// calls leave "FilePath" listed twice, while the field holds the second path.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertDataFile SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertDataFile SetIndex(int new_Index)
		{
			Index = new_Index;
			_arguments_.Add("Index");
			return this;
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertDataFile SetFilePath(string new_FilePath)
		{
			FilePath = new_FilePath;
			_arguments_.Add("FilePath");
			return this;
		}
		/// <summary>
		/// Binding an Output here is how the invokers later read the result. The name FileData is
		/// recorded just like the inputs.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertDataFile SetFileData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_FileData)
		{
			FileData = new_FileData;
			_arguments_.Add("FileData");
			return this;
		}

         /// <summary>
         /// The instance invokers reuse an Output already bound to FileData, and otherwise create
         /// one and record it through SetFileData. Either way, the value read after the wait is the
         /// one ExecuteCommand set.
         /// </summary>
         [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            if (FileData == null)
            {
            SetFileData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return FileData.Get();
        }
        /// <summary>
        /// Returns right after queuing the command, handing back the Output that ExecuteCommand
        /// writes into.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            if (FileData == null)
            {
            SetFileData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);
            return FileData;
        }
        /// <summary>
        /// The parameter order differs from the static overloads: here the monitor comes before the
        /// context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if (FileData == null)
            {
            SetFileData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return FileData.Get();
        }
        /// <summary>
        /// Asynchronous counterpart with a monitor: it does not wait and returns the bound Output
        /// as it is.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if (FileData == null)
            {
            SetFileData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return FileData;
        }    
	}
}
