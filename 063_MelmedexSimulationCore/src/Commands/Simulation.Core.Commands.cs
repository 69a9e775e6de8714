using System;
using System.Xml.Serialization;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Simulation.Core;

#pragma warning disable 108

#region CODE GENERATED
namespace Melmedex.Simulation.Core.Commands 
{
[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshModelInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "RefreshModel";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, object RemainingContainers, object UpdateOptions) {
        var cmd = new RefreshModelInvoker();
        cmd.SetContainer(Container);
		cmd.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetIsUpdateFromCADOnly(IsUpdateFromCADOnly);
		cmd.SetRemainingContainers(RemainingContainers);
		cmd.SetUpdateOptions(UpdateOptions);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, object RemainingContainers, object UpdateOptions) {
        var cmd = new RefreshModelInvoker();
        cmd.SetContainer(Container);
		cmd.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetIsUpdateFromCADOnly(IsUpdateFromCADOnly);
		cmd.SetRemainingContainers(RemainingContainers);
		cmd.SetUpdateOptions(UpdateOptions);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static RefreshModelInvoker Create() {
        return new RefreshModelInvoker();
    }

	public RefreshModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

    public RefreshModelInvoker SetUpstreamContainersToRefresh(object UpstreamContainersToRefresh) {
        _args["UpstreamContainersToRefresh"] = UpstreamContainersToRefresh;
        return this;
    }

    public RefreshModelInvoker SetIsBatchMode(bool IsBatchMode) {
        _args["IsBatchMode"] = IsBatchMode;
        return this;
    }

    public RefreshModelInvoker SetIsUpdateFromCADOnly(bool IsUpdateFromCADOnly) {
        _args["IsUpdateFromCADOnly"] = IsUpdateFromCADOnly;
        return this;
    }

    public RefreshModelInvoker SetRemainingContainers(object RemainingContainers) {
        _args["RemainingContainers"] = RemainingContainers;
        return this;
    }

    public RefreshModelInvoker SetUpdateOptions(object UpdateOptions) {
        _args["UpdateOptions"] = UpdateOptions;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshResultsInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "RefreshResults";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IsBatchMode, object RemainingContainers) {
        var cmd = new RefreshResultsInvoker();
        cmd.SetContainer(Container);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetRemainingContainers(RemainingContainers);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IsBatchMode, object RemainingContainers) {
        var cmd = new RefreshResultsInvoker();
        cmd.SetContainer(Container);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetRemainingContainers(RemainingContainers);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static RefreshResultsInvoker Create() {
        return new RefreshResultsInvoker();
    }

	public RefreshResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

    public RefreshResultsInvoker SetIsBatchMode(bool IsBatchMode) {
        _args["IsBatchMode"] = IsBatchMode;
        return this;
    }

    public RefreshResultsInvoker SetRemainingContainers(object RemainingContainers) {
        _args["RemainingContainers"] = RemainingContainers;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshSetupInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "RefreshSetup";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, object RemainingContainers, object UpdateOptions) {
        var cmd = new RefreshSetupInvoker();
        cmd.SetContainer(Container);
		cmd.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetRemainingContainers(RemainingContainers);
		cmd.SetUpdateOptions(UpdateOptions);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, object RemainingContainers, object UpdateOptions) {
        var cmd = new RefreshSetupInvoker();
        cmd.SetContainer(Container);
		cmd.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
		cmd.SetIsBatchMode(IsBatchMode);
		cmd.SetRemainingContainers(RemainingContainers);
		cmd.SetUpdateOptions(UpdateOptions);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static RefreshSetupInvoker Create() {
        return new RefreshSetupInvoker();
    }

	public RefreshSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

    public RefreshSetupInvoker SetUpstreamContainersToRefresh(object UpstreamContainersToRefresh) {
        _args["UpstreamContainersToRefresh"] = UpstreamContainersToRefresh;
        return this;
    }

    public RefreshSetupInvoker SetIsBatchMode(bool IsBatchMode) {
        _args["IsBatchMode"] = IsBatchMode;
        return this;
    }

    public RefreshSetupInvoker SetRemainingContainers(object RemainingContainers) {
        _args["RemainingContainers"] = RemainingContainers;
        return this;
    }

    public RefreshSetupInvoker SetUpdateOptions(object UpdateOptions) {
        _args["UpdateOptions"] = UpdateOptions;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshSolutionInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "RefreshSolution";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RemainingContainers) {
        var cmd = new RefreshSolutionInvoker();
        cmd.SetContainer(Container);
		cmd.SetRemainingContainers(RemainingContainers);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RemainingContainers) {
        var cmd = new RefreshSolutionInvoker();
        cmd.SetContainer(Container);
		cmd.SetRemainingContainers(RemainingContainers);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static RefreshSolutionInvoker Create() {
        return new RefreshSolutionInvoker();
    }

	public RefreshSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

    public RefreshSolutionInvoker SetRemainingContainers(object RemainingContainers) {
        _args["RemainingContainers"] = RemainingContainers;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class AboutToResetInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "AboutToReset";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new AboutToResetInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new AboutToResetInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static AboutToResetInvoker Create() {
        return new AboutToResetInvoker();
    }

	public AboutToResetInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetEnhancedModelInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "ResetEnhancedModel";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetEnhancedModelInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetEnhancedModelInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static ResetEnhancedModelInvoker Create() {
        return new ResetEnhancedModelInvoker();
    }

	public ResetEnhancedModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetModelInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "ResetModel";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetModelInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetModelInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static ResetModelInvoker Create() {
        return new ResetModelInvoker();
    }

	public ResetModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetResultsInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "ResetResults";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetResultsInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetResultsInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static ResetResultsInvoker Create() {
        return new ResetResultsInvoker();
    }

	public ResetResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetSetupInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "ResetSetup";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetSetupInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetSetupInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static ResetSetupInvoker Create() {
        return new ResetSetupInvoker();
    }

	public ResetSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetSolutionInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "ResetSolution";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetSolutionInvoker();
        cmd.SetContainer(Container);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        var cmd = new ResetSolutionInvoker();
        cmd.SetContainer(Container);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static ResetSolutionInvoker Create() {
        return new ResetSolutionInvoker();
    }

	public ResetSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class SimulationSetEntityPropertyCommandInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "SimulationSetEntityPropertyCommand";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Property, object Value) {
        var cmd = new SimulationSetEntityPropertyCommandInvoker();
        cmd.SetEntity(Entity);
		cmd.SetProperty(Property);
		cmd.SetValue(Value);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Property, object Value) {
        var cmd = new SimulationSetEntityPropertyCommandInvoker();
        cmd.SetEntity(Entity);
		cmd.SetProperty(Property);
		cmd.SetValue(Value);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static SimulationSetEntityPropertyCommandInvoker Create() {
        return new SimulationSetEntityPropertyCommandInvoker();
    }

	public SimulationSetEntityPropertyCommandInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity) {
        _args["Entity"] = Entity;
        return this;
    }

    public SimulationSetEntityPropertyCommandInvoker SetProperty(string Property) {
        _args["Property"] = Property;
        return this;
    }

    public SimulationSetEntityPropertyCommandInvoker SetValue(object Value) {
        _args["Value"] = Value;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class SimulationSetEntityPropertyCommandEntityReader
{
    public const string TypeString = "SimulationSetEntityPropertyCommand";
    protected readonly Melmedex.Core.DataModel.DataReference _entity;
    private readonly IReadDataModel _project;
    public SimulationSetEntityPropertyCommandEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
        if (entityReference.Type != TypeString) {
            throw new ArgumentException("Expected entity of type SimulationSetEntityPropertyCommand, got " + entityReference.Type, "entityReference");
        }
        _entity = entityReference;
        _project = project;
    }
}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class SimulationSetEntityPropertyCommandEntityWriter : SimulationSetEntityPropertyCommandEntityReader
{
    private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
    public SimulationSetEntityPropertyCommandEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project) {
        _project = project;
    }
}

[System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
public class EnhancedModelSourcesChangedInvoker
{
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static string Name = "EnhancedModelSourcesChanged";
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers) {
        var cmd = new EnhancedModelSourcesChangedInvoker();
        cmd.SetContainer(Container);
		cmd.SetSourceContainers(SourceContainers);
        return context.InvokeAsync(Name, cmd._args);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers) {
        var cmd = new EnhancedModelSourcesChangedInvoker();
        cmd.SetContainer(Container);
		cmd.SetSourceContainers(SourceContainers);
        context.InvokeAsync(Name, cmd._args).Wait();
    }

    public static EnhancedModelSourcesChangedInvoker Create() {
        return new EnhancedModelSourcesChangedInvoker();
    }

	public EnhancedModelSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
        _args["Container"] = Container;
        return this;
    }

    public EnhancedModelSourcesChangedInvoker SetSourceContainers(object SourceContainers) {
        _args["SourceContainers"] = SourceContainers;
        return this;
    }

	public void InvokeAndWait(IProtectedContext context) {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context) {
        return context.InvokeAsync(Name, _args);
    }

}

}
#endregion
