using System.ComponentModel;
using System.Xml.Serialization;

namespace Melmedex.MELMEDEX.Commands
{
	/// <summary>
	/// Opens all mechanical input files in Melmedex Mechanical Interface 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::Edit to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the parent setup</param>
        /// <param name="LoadInputFiles">If set to true, load input files; if false, load result files</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            var obj = new EditInvoker();

            obj.SetContainer(Container);
            obj.SetInteractive(Interactive);
            obj.SetLoadInputFiles(LoadInputFiles);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(EditInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::Edit and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the parent setup</param>
        /// <param name="LoadInputFiles">If set to true, load input files; if false, load result files</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            var obj = new Melmedex.MELMEDEX.Commands.EditInvoker();

            obj.SetContainer(Container);
            obj.SetInteractive(Interactive);
            obj.SetLoadInputFiles(LoadInputFiles);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(EditInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>EditInvoker </returns>
        public static EditInvoker Create()
        {
            return new EditInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Container'
        /// <para>The container corresponding to the parent setup</para>
        /// </summary>
        /// <param name="Container">The container corresponding to the parent setup</param>
        public EditInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'Interactive'
        /// </summary>
        public EditInvoker SetInteractive(bool Interactive)
        {
            this._args["Interactive"] = Interactive;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'LoadInputFiles'
        /// <para>If set to true, load input files; if false, load result files</para>
        /// </summary>
        /// <param name="LoadInputFiles">If set to true, load input files; if false, load result files</param>
        public EditInvoker SetLoadInputFiles(bool LoadInputFiles)
        {
            this._args["LoadInputFiles"] = LoadInputFiles;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "Edit";

        /// <summary>
        /// Invoke MELMEDEX::Edit and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(EditInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::Edit to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(EditInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Exits Melmedex Mechanical interface 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::Exit to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the parent setup</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new ExitInvoker();

            obj.SetContainer(Container);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ExitInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::Exit and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the parent setup</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new Melmedex.MELMEDEX.Commands.ExitInvoker();

            obj.SetContainer(Container);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ExitInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>ExitInvoker </returns>
        public static ExitInvoker Create()
        {
            return new ExitInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Container'
        /// <para>The container corresponding to the parent setup</para>
        /// </summary>
        /// <param name="Container">The container corresponding to the parent setup</param>
        public ExitInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "Exit";

        /// <summary>
        /// Invoke MELMEDEX::Exit and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ExitInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::Exit to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ExitInvoker.Name, this._args);
        }

    }

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InitializeAddinInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::InitializeAddin to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            var obj = new InitializeAddinInvoker();

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(InitializeAddinInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::InitializeAddin and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var obj = new Melmedex.MELMEDEX.Commands.InitializeAddinInvoker();

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(InitializeAddinInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>InitializeAddinInvoker </returns>
        public static InitializeAddinInvoker Create()
        {
            return new InitializeAddinInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "InitializeAddin";

    }

	/// <summary>
	/// Add input file to the underlying storage.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddInputFileInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::AddInputFile to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="SetupContainer">Setup's data container</param>
        /// <param name="FilePath">Full path to the file</param>
        /// <returns>Melmedex.Core.Commands.Output&lt;Melmedex.Core.DataModel.DataReference&gt; </returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            var obj = new AddInputFileInvoker();

            obj.SetSetupContainer(SetupContainer);
            obj.SetFilePath(FilePath);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _FileReference = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetFileReference(_FileReference);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddInputFileInvoker.Name, obj._args);
            return _FileReference;
        }

        /// <summary>
		/// Invoke MELMEDEX::AddInputFile and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="SetupContainer">Setup's data container</param>
        /// <param name="FilePath">Full path to the file</param>
        /// <returns>Melmedex.Core.DataModel.DataReference </returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            var obj = new Melmedex.MELMEDEX.Commands.AddInputFileInvoker();

            obj.SetSetupContainer(SetupContainer);
            obj.SetFilePath(FilePath);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _FileReference = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetFileReference(_FileReference);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddInputFileInvoker.Name, obj._args).Wait();
            return _FileReference.Get();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>AddInputFileInvoker </returns>
        public static AddInputFileInvoker Create()
        {
            return new AddInputFileInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'SetupContainer'
        /// <para>Setup's data container</para>
        /// </summary>
        /// <param name="SetupContainer">Setup's data container</param>
        public AddInputFileInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
        {
            this._args["SetupContainer"] = SetupContainer;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'FilePath'
        /// <para>Full path to the file</para>
        /// </summary>
        /// <param name="FilePath">Full path to the file</param>
        public AddInputFileInvoker SetFilePath(string FilePath)
        {
            this._args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'FileReference'
        /// <para>Reference to the file added</para>
        /// </summary>
        /// <param name="FileReference">Reference to the file added</param>
        public AddInputFileInvoker SetFileReference(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileReference)
        {
            this._args["FileReference"] = FileReference;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "AddInputFile";

        /// <summary>
        /// Invoke MELMEDEX::AddInputFile and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddInputFileInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::AddInputFile to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddInputFileInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Add file to the underlying storage.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddFileInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::AddFile to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="SetupContainer">Setup's data container</param>
        /// <param name="FilePath">Full path to the file</param>
        /// <returns>Melmedex.Core.Commands.Output&lt;Melmedex.Core.DataModel.DataReference&gt; </returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            var obj = new AddFileInvoker();

            obj.SetSetupContainer(SetupContainer);
            obj.SetFilePath(FilePath);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _FileReference = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetFileReference(_FileReference);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddFileInvoker.Name, obj._args);
            return _FileReference;
        }

        /// <summary>
		/// Invoke MELMEDEX::AddFile and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="SetupContainer">Setup's data container</param>
        /// <param name="FilePath">Full path to the file</param>
        /// <returns>Melmedex.Core.DataModel.DataReference </returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            var obj = new Melmedex.MELMEDEX.Commands.AddFileInvoker();

            obj.SetSetupContainer(SetupContainer);
            obj.SetFilePath(FilePath);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _FileReference = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetFileReference(_FileReference);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddFileInvoker.Name, obj._args).Wait();
            return _FileReference.Get();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>AddFileInvoker </returns>
        public static AddFileInvoker Create()
        {
            return new AddFileInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'SetupContainer'
        /// <para>Setup's data container</para>
        /// </summary>
        /// <param name="SetupContainer">Setup's data container</param>
        public AddFileInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
        {
            this._args["SetupContainer"] = SetupContainer;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'FilePath'
        /// <para>Full path to the file</para>
        /// </summary>
        /// <param name="FilePath">Full path to the file</param>
        public AddFileInvoker SetFilePath(string FilePath)
        {
            this._args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'FileReference'
        /// <para>Reference to the file added</para>
        /// </summary>
        /// <param name="FileReference">Reference to the file added</param>
        public AddFileInvoker SetFileReference(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileReference)
        {
            this._args["FileReference"] = FileReference;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "AddFile";

        /// <summary>
        /// Invoke MELMEDEX::AddFile and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddFileInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::AddFile to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(AddFileInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Publish MAPDL Parameter.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PublishMapdlParameterInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::PublishMapdlParameter to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Internal system context.</param>
        /// <param name="Name">Name on the parameter to be registered.</param>
        /// <param name="IsDirectOutput">Flag to indicate if parameter is a direct output.</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name, bool IsDirectOutput)
        {
            var obj = new PublishMapdlParameterInvoker();

            obj.SetEntity(Entity);
            obj.SetName(Name);
            obj.SetIsDirectOutput(IsDirectOutput);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(PublishMapdlParameterInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::PublishMapdlParameter and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Internal system context.</param>
        /// <param name="Name">Name on the parameter to be registered.</param>
        /// <param name="IsDirectOutput">Flag to indicate if parameter is a direct output.</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name, bool IsDirectOutput)
        {
            var obj = new Melmedex.MELMEDEX.Commands.PublishMapdlParameterInvoker();

            obj.SetEntity(Entity);
            obj.SetName(Name);
            obj.SetIsDirectOutput(IsDirectOutput);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(PublishMapdlParameterInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>PublishMapdlParameterInvoker </returns>
        public static PublishMapdlParameterInvoker Create()
        {
            return new PublishMapdlParameterInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Entity'
        /// <para>Internal system context.</para>
        /// </summary>
        /// <param name="Entity">Internal system context.</param>
        public PublishMapdlParameterInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'Name'
        /// <para>Name on the parameter to be registered.</para>
        /// </summary>
        /// <param name="Name">Name on the parameter to be registered.</param>
        public PublishMapdlParameterInvoker SetName(string Name)
        {
            this._args["Name"] = Name;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'IsDirectOutput'
        /// <para>Flag to indicate if parameter is a direct output.</para>
        /// </summary>
        /// <param name="IsDirectOutput">Flag to indicate if parameter is a direct output.</param>
        public PublishMapdlParameterInvoker SetIsDirectOutput(bool IsDirectOutput)
        {
            this._args["IsDirectOutput"] = IsDirectOutput;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "PublishMapdlParameter";

        /// <summary>
        /// Invoke MELMEDEX::PublishMapdlParameter and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(PublishMapdlParameterInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::PublishMapdlParameter to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(PublishMapdlParameterInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Refresh the setup if deleted
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSetupInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::RefreshSetup to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the current setup</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new RefreshSetupInvoker();

            obj.SetContainer(Container);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RefreshSetupInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::RefreshSetup and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the current setup</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new Melmedex.MELMEDEX.Commands.RefreshSetupInvoker();

            obj.SetContainer(Container);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RefreshSetupInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>RefreshSetupInvoker </returns>
        public static RefreshSetupInvoker Create()
        {
            return new RefreshSetupInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Container'
        /// <para>The container corresponding to the current setup</para>
        /// </summary>
        /// <param name="Container">The container corresponding to the current setup</param>
        public RefreshSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "RefreshSetup";

        /// <summary>
        /// Invoke MELMEDEX::RefreshSetup and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RefreshSetupInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::RefreshSetup to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RefreshSetupInvoker.Name, this._args);
        }

    }

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSetupDataConnectionInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::ReleaseSetupDataConnection to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Setup object's reference.</param>
        /// <param name="ConnectionKey">Connection Reference</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var obj = new ReleaseSetupDataConnectionInvoker();

            obj.SetEntity(Entity);
            obj.SetConnectionKey(ConnectionKey);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ReleaseSetupDataConnectionInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::ReleaseSetupDataConnection and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Setup object's reference.</param>
        /// <param name="ConnectionKey">Connection Reference</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var obj = new Melmedex.MELMEDEX.Commands.ReleaseSetupDataConnectionInvoker();

            obj.SetEntity(Entity);
            obj.SetConnectionKey(ConnectionKey);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ReleaseSetupDataConnectionInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>ReleaseSetupDataConnectionInvoker </returns>
        public static ReleaseSetupDataConnectionInvoker Create()
        {
            return new ReleaseSetupDataConnectionInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Entity'
        /// <para>Setup object's reference.</para>
        /// </summary>
        /// <param name="Entity">Setup object's reference.</param>
        public ReleaseSetupDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'ConnectionKey'
        /// <para>Connection Reference</para>
        /// </summary>
        /// <param name="ConnectionKey">Connection Reference</param>
        public ReleaseSetupDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            this._args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "ReleaseSetupDataConnection";

        /// <summary>
        /// Invoke MELMEDEX::ReleaseSetupDataConnection and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ReleaseSetupDataConnectionInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::ReleaseSetupDataConnection to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ReleaseSetupDataConnectionInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Reset the setup
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSetupInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::ResetSetup to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the setup</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new ResetSetupInvoker();

            obj.SetContainer(Container);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ResetSetupInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::ResetSetup and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the setup</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new Melmedex.MELMEDEX.Commands.ResetSetupInvoker();

            obj.SetContainer(Container);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ResetSetupInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>ResetSetupInvoker </returns>
        public static ResetSetupInvoker Create()
        {
            return new ResetSetupInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Container'
        /// <para>The container corresponding to the setup</para>
        /// </summary>
        /// <param name="Container">The container corresponding to the setup</param>
        public ResetSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "ResetSetup";

        /// <summary>
        /// Invoke MELMEDEX::ResetSetup and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ResetSetupInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::ResetSetup to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(ResetSetupInvoker.Name, this._args);
        }

    }

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveSetupDataInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::RetrieveSetupData to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Setup object's reference.</param>
        /// <param name="ConnectionKey">Connection Reference</param>
        /// <returns>Melmedex.Core.Commands.Output&lt;Melmedex.Core.DataModel.DataReference&gt; </returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var obj = new RetrieveSetupDataInvoker();

            obj.SetEntity(Entity);
            obj.SetConnectionKey(ConnectionKey);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetData(_Data);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RetrieveSetupDataInvoker.Name, obj._args);
            return _Data;
        }

        /// <summary>
		/// Invoke MELMEDEX::RetrieveSetupData and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Entity">Setup object's reference.</param>
        /// <param name="ConnectionKey">Connection Reference</param>
        /// <returns>Melmedex.Core.DataModel.DataReference </returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var obj = new Melmedex.MELMEDEX.Commands.RetrieveSetupDataInvoker();

            obj.SetEntity(Entity);
            obj.SetConnectionKey(ConnectionKey);

            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetData(_Data);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RetrieveSetupDataInvoker.Name, obj._args).Wait();
            return _Data.Get();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>RetrieveSetupDataInvoker </returns>
        public static RetrieveSetupDataInvoker Create()
        {
            return new RetrieveSetupDataInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Entity'
        /// <para>Setup object's reference.</para>
        /// </summary>
        /// <param name="Entity">Setup object's reference.</param>
        public RetrieveSetupDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'ConnectionKey'
        /// <para>Connection Reference</para>
        /// </summary>
        /// <param name="ConnectionKey">Connection Reference</param>
        public RetrieveSetupDataInvoker SetConnectionKey(object ConnectionKey)
        {
            this._args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'Data'
        /// <para>Retrieved Setup data</para>
        /// </summary>
        /// <param name="Data">Retrieved Setup data</param>
        public RetrieveSetupDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
        {
            this._args["Data"] = Data;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "RetrieveSetupData";

        /// <summary>
        /// Invoke MELMEDEX::RetrieveSetupData and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RetrieveSetupDataInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::RetrieveSetupData to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(RetrieveSetupDataInvoker.Name, this._args);
        }

    }

	/// <summary>
	/// Send command to MELMEDEX
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker
    {
        /// <summary>
		/// Invoke MELMEDEX::SendCommand to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// object which encapsulates completion state and progress information.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the Solution</param>
        /// <param name="Command">The command string to send</param>
        /// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            var obj = new SendCommandInvoker();

            obj.SetContainer(Container);
            obj.SetCommand(Command);

            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(SendCommandInvoker.Name, obj._args);
        }

        /// <summary>
		/// Invoke MELMEDEX::SendCommand and wait for the command's action to complete. If command fails, it throws an exception.
		/// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <param name="Container">The container corresponding to the Solution</param>
        /// <param name="Command">The command string to send</param>
        /// <returns>void </returns>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            var obj = new Melmedex.MELMEDEX.Commands.SendCommandInvoker();

            obj.SetContainer(Container);
            obj.SetCommand(Command);

            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(SendCommandInvoker.Name, obj._args).Wait();
        }

		/// <summary>
		/// Creator method
		/// </summary>
		/// <returns>SendCommandInvoker </returns>
        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }

        /// <summary>
		/// Access property for the command argument 'Container'
        /// <para>The container corresponding to the Solution</para>
        /// </summary>
        /// <param name="Container">The container corresponding to the Solution</param>
        public SendCommandInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }

        /// <summary>
		/// Access property for the command argument 'Command'
        /// <para>The command string to send</para>
        /// </summary>
        /// <param name="Command">The command string to send</param>
        public SendCommandInvoker SetCommand(string Command)
        {
            this._args["Command"] = Command;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
		/// Name of the command to invoke
		/// </summary>
        public static string Name = "SendCommand";

        /// <summary>
        /// Invoke MELMEDEX::SendCommand and wait for the command's action to complete. If command fails, it throws an exception.
        /// </summary>
        /// <param name="context">Context under which to perform the command invocation</param>
        /// <returns>void</returns>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(SendCommandInvoker.Name, this._args).Wait();
        }

		/// <summary>
		/// Invoke MELMEDEX::SendCommand to perform the command's action and return an Melmedex.Core.Commands.CommandAsyncResult
		/// </summary>
		/// <param name="context">Context under which to perform the command invocation</param>
		/// <returns>Melmedex.Core.Commands.CommandAsyncResult </returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(SendCommandInvoker.Name, this._args);
        }

    }
}
