using System;
using Melmedex.Prireza.FrameView.Reflection;
using Melmedex.Prireza.FrameView.PublicFunctionality;
using Melmedex.BoardData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.Binding;
using Melmedex.Core.DataModel.DataDefinitions;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.SyncMode;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.ImportExport;
using Melmedex.Core.Simulation;
using Melmedex.Simulation.Core.DataModel.Systems;
using Melmedex.Core.DataModel.DesignPoints;
using Melmedex.Core.DataModel.ResultDefinitions;
using Melmedex.Core.UI.Toolkit.Models;
using Melmedex.Prireza.FrameView.SystemLibrary;
using Melmedex.WBDBMigrate;
using Melmedex.Utility;
using System.ComponentModel;
using Melmedex.Core.DataAccess.DesignPoint;
using Melmedex.Prireza.FrameView.Utility;
using Melmedex.Core.Utilities.Licensing;
using Melmedex.Core.DataModel.ImportExport;
using Melmedex.Services.Common.DesignPoint;
using Melmedex.Prireza.FrameView.Copy;
using Melmedex.Core.Utilities;
using Melmedex.Prireza.FrameView.Persistence;
using Melmedex.Simulation.Core.Extensions;
using Melmedex.Core.UI;
using Melmedex.Core.Utilities.RemoteSession;
using Melmedex.Simulation.Core.UI.TaskDialog.Properties;
using Melmedex.Simulation.Core.UI.Properties;
using Melmedex.Simulation.Core.UI.Dialogs;
using Melmedex.Simulation.Core.UI.Dialogs.Properties;
using Melmedex.Prireza.FrameView.Project;
using Melmedex.Core.DataModel.Parameters;
using Melmedex.Core.Utilities.Collections;
using Melmedex.Prireza.FrameView.ResourceConstants;
using Melmedex.Prireza.FrameView.Project.Immutable;
using Melmedex.Prireza.FrameView;
using Melmedex.Prireza.FrameView.AbaqusInterop;
using Melmedex.Core.Utilities.Interfaces;
using Melmedex.Core.Utilities.Services;
using Melmedex.Simulation.Core.GeneratedMechanicalStructures;
using Melmedex.Prireza.FrameView.Localization;
using Melmedex.UI.Toolkit;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core.DataModel.Visualization;
using Melmedex.Simulation.Core.Exceptions;
using Melmedex.Core.Utilities.Base;
using System.Windows.Forms;
using Melmedex.Core.UI.MeshControls;
using Melmedex.Core.UI.MeshControls.MechanicalPatchConform;
using Melmedex.Prireza.FrameView.ProjectObjects;
using Melmedex.Prireza.FrameView.PropertiesEngine;
using Melmedex.Core.DataModel.BaseObjectDataAccess;
using Melmedex.Core.DataModel.BaseObjectProperties;
using Melmedex.Prireza.FrameView.Schematic;
using Melmedex.Prireza.SyntaxCheck;
using Melmedex.Core.Licensing;
using Melmedex.Services.Common.ContainerExtension;
using Melmedex.Core.Debugging;
using Melmedex.Prireza.FrameView.Messaging;
using Melmedex.ACT.WB1;
using Melmedex.Core.Exceptions;
using Melmedex.Math;
using Melmedex.Core.Utilities.ServiceInterfaces;
using Melmedex.Core.DataModel.Messaging;
using Melmedex.Core.UI.WaitCursor;
using Melmedex.Simulation.Core.UI.BatchMode;
using Melmedex.Core.Utilities.TDBXR;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetSystemTypeInvoker
{
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetSystemTypeInvoker ret = new GetSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
        ret.SetPropertiesEntities(PropertiesEntities);
        context.InvokeAsync(Name, ret._args);
        return PropertiesEntities;
    }

    public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetSystemTypeInvoker ret = new GetSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
        ret.SetPropertiesEntities(PropertiesEntities);
        context.InvokeAsync(Name, ret._args).Wait();
        return PropertiesEntities.Get();
    }
	public static String Name = "GetSystemType";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static GetSystemTypeInvoker Create()
    {
        return new GetSystemTypeInvoker();
    }

    public GetSystemTypeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public GetSystemTypeInvoker SetPropertiesEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
    {
        _args["PropertiesEntities"] = PropertiesEntities;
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
