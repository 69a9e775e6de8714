using System.Security.Principal;
using System.Security.AccessControl;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;

namespace Melmedex.ExternalLoad.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class AddRepositoryFileInvoker
{
    // Argument dictionary for the command
    ArgumentDictionary _args = new ArgumentDictionary();

    public static Output <DataReference> InvokeAsync(IProtectedContext context, 
	DataContainerReference Container,
	DataReference File)
    {
        AddRepositoryFileInvoker invoker = new AddRepositoryFileInvoker();
        invoker.SetContainer(Container);
        invoker.SetFile(File);
        Output <DataReference> FileData = new Output<DataReference>();
        invoker.SetFileData(FileData);
        context.InvokeAsync(Name, invoker._args);
        return FileData;
    }

    public static DataReference InvokeAndWait(IProtectedContext context,
	DataContainerReference Container,
	DataReference File)
    {
        AddRepositoryFileInvoker invoker = new AddRepositoryFileInvoker();
        invoker.SetContainer(Container);
        invoker.SetFile(File);
        Output <DataReference> FileData = new Output<DataReference>();
        invoker.SetFileData(FileData);
        context.InvokeAsync(Name, invoker._args).Wait();
        return FileData.Get();
    }

    public static AddRepositoryFileInvoker Create()
    {
        return new AddRepositoryFileInvoker();
    }

    ///<summary>
    /// Assigns the value for the Container argument
    ///</summary>
    public AddRepositoryFileInvoker SetContainer(DataContainerReference Container){
        // Assign the value in the dictionary
        _args["Container"] = Container;

        return this;
    }

    ///<summary>
    /// Assigns the value for the File argument
    ///</summary>
    public AddRepositoryFileInvoker SetFile(DataReference File){
        // Assign the value in the dictionary
        _args["File"] = File;

        return this;
    }

    ///<summary>
    /// Assigns the value for the FileData argument
    ///</summary>
    public AddRepositoryFileInvoker SetFileData(Output <DataReference> FileData){
        // Assign the value in the dictionary
        _args["FileData"] = FileData;

        return this;
    }

    ///<summary>
    /// Invokes the command synchronously, with arguments from this object
    ///</summary>
    public void InvokeAndWait (IProtectedContext context)
    {
        context.InvokeAsync(Name, _args).Wait();
    }

    ///<summary>
    /// Invokes the command asynchronously, with arguments from this object
    ///</summary>
    public CommandAsyncResult InvokeAsync (IProtectedContext context)
    {
        return context.InvokeAsync(Name, _args);
    }

    public static string Name = "AddRepositoryFile";
}

}
