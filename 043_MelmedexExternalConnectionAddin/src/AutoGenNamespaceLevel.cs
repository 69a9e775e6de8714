using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin
{
/// <summary>
/// This class runs the ExecuteOperation command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ExecuteOperationInvoker
{
  // Name of the command this class runs.
  public static string Name = "ExecuteOperation";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Operation)
  {
    ExecuteOperationInvoker invoker = new ExecuteOperationInvoker();
    invoker.SetContainer(Container);
    invoker.SetOperation(Operation);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Operation)
  {
    ExecuteOperationInvoker invoker = new ExecuteOperationInvoker();
    invoker.SetContainer(Container);
    invoker.SetOperation(Operation);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static ExecuteOperationInvoker Create()
  {
    return new ExecuteOperationInvoker();
  }

  public ExecuteOperationInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }


  public ExecuteOperationInvoker SetOperation(string Operation)
  {
    _args["Operation"] = Operation;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the GetToolbarContainer command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetToolbarContainerInvoker
{
  // Name of the command this class runs.
  public static string Name = "GetToolbarContainer";

  public static Output<DataContainerReference> InvokeAsync(IQueryContext context)
  {
    GetToolbarContainerInvoker invoker = new GetToolbarContainerInvoker();
    Output<DataContainerReference> ToolbarContainer = new Output<DataContainerReference>();
    invoker.SetToolbarContainer(ToolbarContainer);

    context.InvokeAsync(Name, invoker._args);

    return ToolbarContainer;
  }

  public static DataContainerReference InvokeAndWait(IQueryContext context)
  {
    GetToolbarContainerInvoker invoker = new GetToolbarContainerInvoker();
    Output<DataContainerReference> ToolbarContainer = new Output<DataContainerReference>();
    invoker.SetToolbarContainer(ToolbarContainer);

    context.InvokeAsync(Name, invoker._args).Wait();

    return ToolbarContainer.Get();
  }


  public static GetToolbarContainerInvoker Create()
  {
    return new GetToolbarContainerInvoker();
  }

  public GetToolbarContainerInvoker SetToolbarContainer(Output<DataContainerReference> ToolbarContainer)
  {
    _args["ToolbarContainer"] = ToolbarContainer;
    return this;
  }

  private ArgumentDictionary _args = new ArgumentDictionary();}

/// <summary>
/// This class runs the ReadParameterValues command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ReadParameterValuesInvoker
{
  // Name of the command this class runs.
  public static string Name = "ReadParameterValues";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string ParameterType)
  {
    ReadParameterValuesInvoker invoker = new ReadParameterValuesInvoker();
    invoker.SetContainer(Container);
    invoker.SetParameterType(ParameterType);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string ParameterType)
  {
    ReadParameterValuesInvoker invoker = new ReadParameterValuesInvoker();
    invoker.SetContainer(Container);
    invoker.SetParameterType(ParameterType);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static ReadParameterValuesInvoker Create()
  {
    return new ReadParameterValuesInvoker();
  }

  public ReadParameterValuesInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }


  public ReadParameterValuesInvoker SetParameterType(string ParameterType)
  {
    _args["ParameterType"] = ParameterType;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the ReadConfiguration command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ReadConfigurationInvoker
{
  // Name of the command this class runs.
  public static string Name = "ReadConfiguration";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
  {
    ReadConfigurationInvoker invoker = new ReadConfigurationInvoker();
    invoker.SetContainer(Container);
    invoker.SetFilePath(FilePath);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
  {
    ReadConfigurationInvoker invoker = new ReadConfigurationInvoker();
    invoker.SetContainer(Container);
    invoker.SetFilePath(FilePath);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static ReadConfigurationInvoker Create()
  {
    return new ReadConfigurationInvoker();
  }

  public ReadConfigurationInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }


  public ReadConfigurationInvoker SetFilePath(string FilePath)
  {
    _args["FilePath"] = FilePath;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the ReadToolbarConfigurationFiles command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ReadToolbarConfigurationFilesInvoker
{
  // Name of the command this class runs.
  public static string Name = "ReadToolbarConfigurationFiles";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
  {
    ReadToolbarConfigurationFilesInvoker invoker = new ReadToolbarConfigurationFilesInvoker();
    invoker.SetContainer(Container);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
  {
    ReadToolbarConfigurationFilesInvoker invoker = new ReadToolbarConfigurationFilesInvoker();
    invoker.SetContainer(Container);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static ReadToolbarConfigurationFilesInvoker Create()
  {
    return new ReadToolbarConfigurationFilesInvoker();
  }

  public ReadToolbarConfigurationFilesInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the StartProcess command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class StartProcessInvoker
{
  // Name of the command this class runs.
  public static string Name = "StartProcess";

  public static Output<string> InvokeAsync(IProtectedContext context, string FileName, string Arguments, bool WaitForExit, string WorkingDirectory, string ErrorFile)
  {
    StartProcessInvoker invoker = new StartProcessInvoker();
    invoker.SetFileName(FileName);
    invoker.SetArguments(Arguments);
    invoker.SetWaitForExit(WaitForExit);
    invoker.SetWorkingDirectory(WorkingDirectory);
    invoker.SetErrorFile(ErrorFile);
    Output<string> ProcessOutput = new Output<string>();
    invoker.SetProcessOutput(ProcessOutput);

    context.InvokeAsync(Name, invoker._args);

    return ProcessOutput;
  }

  public static string InvokeAndWait(IProtectedContext context, string FileName, string Arguments, bool WaitForExit, string WorkingDirectory, string ErrorFile)
  {
    StartProcessInvoker invoker = new StartProcessInvoker();
    invoker.SetFileName(FileName);
    invoker.SetArguments(Arguments);
    invoker.SetWaitForExit(WaitForExit);
    invoker.SetWorkingDirectory(WorkingDirectory);
    invoker.SetErrorFile(ErrorFile);
    Output<string> ProcessOutput = new Output<string>();
    invoker.SetProcessOutput(ProcessOutput);

    context.InvokeAsync(Name, invoker._args).Wait();

    return ProcessOutput.Get();
  }


  public static StartProcessInvoker Create()
  {
    return new StartProcessInvoker();
  }

  public StartProcessInvoker SetFileName(string FileName)
  {
    _args["FileName"] = FileName;
    return this;
  }


  public StartProcessInvoker SetArguments(string Arguments)
  {
    _args["Arguments"] = Arguments;
    return this;
  }


  public StartProcessInvoker SetWaitForExit(bool WaitForExit)
  {
    _args["WaitForExit"] = WaitForExit;
    return this;
  }


  public StartProcessInvoker SetWorkingDirectory(string WorkingDirectory)
  {
    _args["WorkingDirectory"] = WorkingDirectory;
    return this;
  }


  public StartProcessInvoker SetErrorFile(string ErrorFile)
  {
    _args["ErrorFile"] = ErrorFile;
    return this;
  }


  public StartProcessInvoker SetProcessOutput(Output<string> ProcessOutput)
  {
    _args["ProcessOutput"] = ProcessOutput;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the WriteCurrentConfiguration command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class WriteCurrentConfigurationInvoker
{
  // Name of the command this class runs.
  public static string Name = "WriteCurrentConfiguration";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FilePath, DataContainerReference Container)
  {
    WriteCurrentConfigurationInvoker invoker = new WriteCurrentConfigurationInvoker();
    invoker.SetFilePath(FilePath);
    invoker.SetContainer(Container);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, string FilePath, DataContainerReference Container)
  {
    WriteCurrentConfigurationInvoker invoker = new WriteCurrentConfigurationInvoker();
    invoker.SetFilePath(FilePath);
    invoker.SetContainer(Container);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static WriteCurrentConfigurationInvoker Create()
  {
    return new WriteCurrentConfigurationInvoker();
  }

  public WriteCurrentConfigurationInvoker SetFilePath(string FilePath)
  {
    _args["FilePath"] = FilePath;
    return this;
  }


  public WriteCurrentConfigurationInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

/// <summary>
/// This class runs the WriteInputParameters command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class WriteInputParametersInvoker
{
  // Name of the command this class runs.
  public static string Name = "WriteInputParameters";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
  {
    WriteInputParametersInvoker invoker = new WriteInputParametersInvoker();
    invoker.SetContainer(Container);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
  {
    WriteInputParametersInvoker invoker = new WriteInputParametersInvoker();
    invoker.SetContainer(Container);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static WriteInputParametersInvoker Create()
  {
    return new WriteInputParametersInvoker();
  }

  public WriteInputParametersInvoker SetContainer(DataContainerReference Container)
  {
    _args["Container"] = Container;
    return this;
  }

  public void InvokeAndWait(IProtectedContext context)
  {
    context.InvokeAsync(Name, _args).Wait();
  }

  public CommandAsyncResult InvokeAsync(IProtectedContext context)
  {
    return context.InvokeAsync(Name, _args);
  }

  private ArgumentDictionary _args = new ArgumentDictionary();
}

} // namespace Melmedex.ExternalConnectionAddin
