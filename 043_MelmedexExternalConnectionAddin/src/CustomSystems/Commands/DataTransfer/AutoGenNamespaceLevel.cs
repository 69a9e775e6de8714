using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer
{
/// <summary>
/// This class runs the AcquireGenericTransferDataConnection command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class AcquireGenericTransferDataConnectionInvoker
{
  // Name of the command this class runs.
  public static string Name = "AcquireGenericTransferDataConnection";

  public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
  {
    AcquireGenericTransferDataConnectionInvoker invoker = new AcquireGenericTransferDataConnectionInvoker();
    invoker.SetEntity(Entity);
    invoker.SetDataType(DataType);
    Output<Guid> ConnectionKey = new Output<Guid>();
    invoker.SetConnectionKey(ConnectionKey);

    context.InvokeAsync(Name, invoker._args);

    return ConnectionKey;
  }

  public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
  {
    AcquireGenericTransferDataConnectionInvoker invoker = new AcquireGenericTransferDataConnectionInvoker();
    invoker.SetEntity(Entity);
    invoker.SetDataType(DataType);
    Output<Guid> ConnectionKey = new Output<Guid>();
    invoker.SetConnectionKey(ConnectionKey);

    context.InvokeAsync(Name, invoker._args).Wait();

    return ConnectionKey.Get();
  }


  public static AcquireGenericTransferDataConnectionInvoker Create()
  {
    return new AcquireGenericTransferDataConnectionInvoker();
  }

  public AcquireGenericTransferDataConnectionInvoker SetEntity(DataReference Entity)
  {
    _args["Entity"] = Entity;
    return this;
  }


  public AcquireGenericTransferDataConnectionInvoker SetDataType(string DataType)
  {
    _args["DataType"] = DataType;
    return this;
  }

  public AcquireGenericTransferDataConnectionInvoker SetConnectionKey(object ConnectionKey)
  {
    _args["ConnectionKey"] = ConnectionKey;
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
/// This class runs the ReleaseGenericTransferDataConnection command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ReleaseGenericTransferDataConnectionInvoker
{
  // Name of the command this class runs.
  public static string Name = "ReleaseGenericTransferDataConnection";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
  {
    ReleaseGenericTransferDataConnectionInvoker invoker = new ReleaseGenericTransferDataConnectionInvoker();
    invoker.SetEntity(Entity);
    invoker.SetConnectionKey(ConnectionKey);

    return context.InvokeAsync(Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
  {
    ReleaseGenericTransferDataConnectionInvoker invoker = new ReleaseGenericTransferDataConnectionInvoker();
    invoker.SetEntity(Entity);
    invoker.SetConnectionKey(ConnectionKey);

    context.InvokeAsync(Name, invoker._args).Wait();
  }


  public static ReleaseGenericTransferDataConnectionInvoker Create()
  {
    return new ReleaseGenericTransferDataConnectionInvoker();
  }

  public ReleaseGenericTransferDataConnectionInvoker SetEntity(DataReference Entity)
  {
    _args["Entity"] = Entity;
    return this;
  }

  public ReleaseGenericTransferDataConnectionInvoker SetConnectionKey(object ConnectionKey)
  {
    _args["ConnectionKey"] = ConnectionKey;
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
/// This class runs the RetrieveGenericTransferData command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class RetrieveGenericTransferDataInvoker
{
  // Name of the command this class runs.
  public static string Name = "RetrieveGenericTransferData";

  public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
  {
    RetrieveGenericTransferDataInvoker invoker = new RetrieveGenericTransferDataInvoker();
    invoker.SetEntity(Entity);
    invoker.SetConnectionKey(ConnectionKey);
    Output<DataReference> Data = new Output<DataReference>();
    invoker.SetData(Data);

    context.InvokeAsync(Name, invoker._args);

    return Data;
  }

  public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
  {
    RetrieveGenericTransferDataInvoker invoker = new RetrieveGenericTransferDataInvoker();
    invoker.SetEntity(Entity);
    invoker.SetConnectionKey(ConnectionKey);
    Output<DataReference> Data = new Output<DataReference>();
    invoker.SetData(Data);

    context.InvokeAsync(Name, invoker._args).Wait();

    return Data.Get();
  }


  public static RetrieveGenericTransferDataInvoker Create()
  {
    return new RetrieveGenericTransferDataInvoker();
  }

  public RetrieveGenericTransferDataInvoker SetEntity(DataReference Entity)
  {
    _args["Entity"] = Entity;
    return this;
  }


  public RetrieveGenericTransferDataInvoker SetConnectionKey(object ConnectionKey)
  {
    _args["ConnectionKey"] = ConnectionKey;
    return this;
  }


  public RetrieveGenericTransferDataInvoker SetData(Output<DataReference> Data)
  {
    _args["Data"] = Data;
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

} // namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer
