using System;
using System.Windows.Markup;

using Melmedex.Core.Commands;
using System.Windows;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.ComponentModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.WBDBMigrate;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetStaticUpdateOptionsForCdbTransferInvoker
{
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, String Name)
    {
        GetStaticUpdateOptionsForCdbTransferInvoker ret = new GetStaticUpdateOptionsForCdbTransferInvoker();
        ret.SetContainer(Container);
        ret.SetName(Name);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
        ret.SetDataEntity(DataEntity);
        context.InvokeAsync(GetStaticUpdateOptionsForCdbTransferInvoker.Name, ret._args);
        return DataEntity;
    }

    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, String Name)
    {
        GetStaticUpdateOptionsForCdbTransferInvoker ret = new GetStaticUpdateOptionsForCdbTransferInvoker();
        ret.SetContainer(Container);
        ret.SetName(Name);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
        ret.SetDataEntity(DataEntity);
        context.InvokeAsync(GetStaticUpdateOptionsForCdbTransferInvoker.Name, ret._args).Wait();
        return DataEntity.Get();
    }
	public static String Name = "GetStaticUpdateOptionsForCdbTransfer";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static GetStaticUpdateOptionsForCdbTransferInvoker Create()
    {
        return new GetStaticUpdateOptionsForCdbTransferInvoker();
    }

    public GetStaticUpdateOptionsForCdbTransferInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public GetStaticUpdateOptionsForCdbTransferInvoker SetName(String Name)
    {
        _args["Name"] = Name;
        return this;
    }

    public GetStaticUpdateOptionsForCdbTransferInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
        _args["DataEntity"] = DataEntity;
        return this;
    }

    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
         context.InvokeAsync(Name, _args).Wait();
    }

    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}

// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetMechanicalSystemTypeInvoker
{
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetMechanicalSystemTypeInvoker ret = new GetMechanicalSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
        ret.SetDataEntity(DataEntity);
        context.InvokeAsync(Name, ret._args);
        return DataEntity;
    }

    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetMechanicalSystemTypeInvoker ret = new GetMechanicalSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
        ret.SetDataEntity(DataEntity);
        context.InvokeAsync(Name, ret._args).Wait();
        return DataEntity.Get();
    }
	public static String Name = "GetMechanicalSystemType";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static GetMechanicalSystemTypeInvoker Create()
    {
        return new GetMechanicalSystemTypeInvoker();
    }

    public GetMechanicalSystemTypeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public GetMechanicalSystemTypeInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
    {
        _args["DataEntity"] = DataEntity;
        return this;
    }

    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
         context.InvokeAsync(Name, _args).Wait();
    }

    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}
}
