using System;
using System.Windows.Markup;
using Melmedex.Simulation.Core.DataModel.ProjectSystem;
using Melmedex.Core.UI.Controls;

using Melmedex.Core.Commands;
using Melmedex.Core.Utilities;
using System.Windows;
using Melmedex.Utility;
using Melmedex.Core.UI;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.ComponentModel;
using System.Windows.Threading;
using Melmedex.Core.UI.Dialogs;
using Melmedex.Core.Utilities.Interfaces;
using Melmedex.Simulation.Core.UI.ControlPanels;
using Melmedex.Core.UI.Toolkit;
using Melmedex.Simulation.Core.UI.Properties;
using Melmedex.Simulation.Core.DataModel.Systems;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.UI.Controls.Automation;
using Melmedex.Simulation.Core.UI.Dialogs;
using Melmedex.Core.UI.Toolkit.Controls;
using Melmedex.Core.UI.Toolkit.Controls.TreeViews;
using Melmedex.RemoteSolve.Interfaces;
using Melmedex.UI.Toolkit;
using System.Windows.Controls;
using Melmedex.Core.UI.Toolkit.Models;
using Melmedex.ACT.WB1;
using Melmedex.Simulation.Core.Utilities;
using Melmedex.Core.Utilities.RemoteSession;
using Melmedex.RemoteSolve.ServerLib;
using Melmedex.Services.Common.DesignPoint;
using Melmedex.Simulation.Core.Extensions;
using Melmedex.Services.Common.Diagnostics;
using Melmedex.Simulation.Core.UI.Help;
using Melmedex.WBDBMigrate;
using Melmedex.Simulation.Core.UI.Interop.Rsm;
using System.Runtime.CompilerServices;
using Melmedex.Prireza.FrameView.Extensibility;
using Melmedex.Prireza.FrameView.AbaqusInterop;
using Melmedex.Core.Utilities.Licensing;
using Melmedex.Simulation.Core.UI.Dialogs.ModalDialogs;
using System.Windows.Controls.Primitives;
using Melmedex.Prireza.FrameView.Utility;
using Melmedex.Simulation.Core.DataModel.Mesh;
using Melmedex.Simulation.Core.Interop.Plugins;
using Melmedex.Core.DataModel.DesignPoints;
using Melmedex.Core.UI.Controls.Wizards;
using Melmedex.Core.Extensions;
using Melmedex.Prireza.FrameView.AngsysInterop;
using Melmedex.ACT.Common.GenericUI;
using System.Windows.Controls.Ribbon;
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
