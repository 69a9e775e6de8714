using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSetupInvoker
    {
        public static string Name = "DuplicateSetup";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);

            var CreatedContainer_output = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer_output);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSetupInvoker.Name, invoker._args);
            return CreatedContainer_output;
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);

            var CreatedContainer_output = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer_output);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSetupInvoker.Name, invoker._args).Wait();
            return CreatedContainer_output.Get();
        }

        public static DuplicateSetupInvoker Create()
        {
            return new DuplicateSetupInvoker();
        }

        public DuplicateSetupInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public DuplicateSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public DuplicateSetupInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        public DuplicateSetupInvoker SetCanDestroySourceData(bool CanDestroySourceData)
        {
            _args["CanDestroySourceData"] = CanDestroySourceData;
            return this;
        }

        public DuplicateSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        public DuplicateSetupInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSolutionInvoker
    {
        public static string Name = "DuplicateSolution";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);

            var CreatedContainer_output = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer_output);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSolutionInvoker.Name, invoker._args);
            return CreatedContainer_output;
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);

            var CreatedContainer_output = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer_output);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSolutionInvoker.Name, invoker._args).Wait();
            return CreatedContainer_output.Get();
        }

        public static DuplicateSolutionInvoker Create()
        {
            return new DuplicateSolutionInvoker();
        }

        public DuplicateSolutionInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public DuplicateSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public DuplicateSolutionInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        public DuplicateSolutionInvoker SetCanDestroySourceData(bool CanDestroySourceData)
        {
            _args["CanDestroySourceData"] = CanDestroySourceData;
            return this;
        }

        public DuplicateSolutionInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        public DuplicateSolutionInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportSCIFileInvoker
    {
        public static string Name = "ExportSCIFile";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Path)
        {
            var invoker = new ExportSCIFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetPath(Path);
            return context.InvokeAsync(ExportSCIFileInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Path)
        {
            var invoker = new ExportSCIFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetPath(Path);
            context.InvokeAsync(ExportSCIFileInvoker.Name, invoker._args).Wait();
        }

        public static ExportSCIFileInvoker Create()
        {
            return new ExportSCIFileInvoker();
        }

        public ExportSCIFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public ExportSCIFileInvoker SetPath(string Path)
        {
            _args["Path"] = Path;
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ManageStaticTargetVariablesInvoker
    {
        public static string Name = "ManageStaticTargetVariables";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference ParticipantReference, Melmedex.Core.DataModel.DataReference RegionReference, Melmedex.Core.DataModel.DataReference VariableReference)
        {
            var invoker = new ManageStaticTargetVariablesInvoker();
            invoker.SetContainer(Container);
            invoker.SetParticipantReference(ParticipantReference);
            invoker.SetRegionReference(RegionReference);
            invoker.SetVariableReference(VariableReference);
            return context.InvokeAsync(ManageStaticTargetVariablesInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference ParticipantReference, Melmedex.Core.DataModel.DataReference RegionReference, Melmedex.Core.DataModel.DataReference VariableReference)
        {
            var invoker = new ManageStaticTargetVariablesInvoker();
            invoker.SetContainer(Container);
            invoker.SetParticipantReference(ParticipantReference);
            invoker.SetRegionReference(RegionReference);
            invoker.SetVariableReference(VariableReference);
            context.InvokeAsync(ManageStaticTargetVariablesInvoker.Name, invoker._args).Wait();
        }

        public static ManageStaticTargetVariablesInvoker Create()
        {
            return new ManageStaticTargetVariablesInvoker();
        }

        public ManageStaticTargetVariablesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public ManageStaticTargetVariablesInvoker SetParticipantReference(Melmedex.Core.DataModel.DataReference ParticipantReference)
        {
            _args["ParticipantReference"] = ParticipantReference;
            return this;
        }

        public ManageStaticTargetVariablesInvoker SetRegionReference(Melmedex.Core.DataModel.DataReference RegionReference)
        {
            _args["RegionReference"] = RegionReference;
            return this;
        }

        public ManageStaticTargetVariablesInvoker SetVariableReference(Melmedex.Core.DataModel.DataReference VariableReference)
        {
            _args["VariableReference"] = VariableReference;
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReadRestartPointsInvoker
    {
        public static string Name = "ReadRestartPoints";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ReadRestartPointsInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(ReadRestartPointsInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ReadRestartPointsInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(ReadRestartPointsInvoker.Name, invoker._args).Wait();
        }

        public static ReadRestartPointsInvoker Create()
        {
            return new ReadRestartPointsInvoker();
        }

        public ReadRestartPointsInvoker SetContainer(DataContainerReference Container)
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSetupInvoker
    {
        public static string Name = "RefreshSetup";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(RefreshSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(RefreshSetupInvoker.Name, invoker._args).Wait();
        }

        public static RefreshSetupInvoker Create()
        {
            return new RefreshSetupInvoker();
        }

        public RefreshSetupInvoker SetContainer(DataContainerReference Container)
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSolutionInvoker
    {
        public static string Name = "RefreshSolution";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshSolutionInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(RefreshSolutionInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshSolutionInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(RefreshSolutionInvoker.Name, invoker._args).Wait();
        }

        public static RefreshSolutionInvoker Create()
        {
            return new RefreshSolutionInvoker();
        }

        public RefreshSolutionInvoker SetContainer(DataContainerReference Container)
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveExpertSettingsPropertyInvoker
    {
        public static string Name = "RemoveExpertSettingsProperty";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property)
        {
            var invoker = new RemoveExpertSettingsPropertyInvoker();
            invoker.SetExpertSettings(ExpertSettings);
            invoker.SetProperty(Property);
            return context.InvokeAsync(RemoveExpertSettingsPropertyInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property)
        {
            var invoker = new RemoveExpertSettingsPropertyInvoker();
            invoker.SetExpertSettings(ExpertSettings);
            invoker.SetProperty(Property);
            context.InvokeAsync(RemoveExpertSettingsPropertyInvoker.Name, invoker._args).Wait();
        }

        public static RemoveExpertSettingsPropertyInvoker Create()
        {
            return new RemoveExpertSettingsPropertyInvoker();
        }

        public RemoveExpertSettingsPropertyInvoker SetExpertSettings(Melmedex.Core.DataModel.DataReference ExpertSettings)
        {
            _args["ExpertSettings"] = ExpertSettings;
            return this;
        }

        public RemoveExpertSettingsPropertyInvoker SetProperty(string Property)
        {
            _args["Property"] = Property;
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSetupInvoker
    {
        public static string Name = "ResetSetup";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(ResetSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(ResetSetupInvoker.Name, invoker._args).Wait();
        }

        public static ResetSetupInvoker Create()
        {
            return new ResetSetupInvoker();
        }

        public ResetSetupInvoker SetContainer(DataContainerReference Container)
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSolutionInvoker
    {
        public static string Name = "ResetSolution";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetSolutionInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(ResetSolutionInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetSolutionInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(ResetSolutionInvoker.Name, invoker._args).Wait();
        }

        public static ResetSolutionInvoker Create()
        {
            return new ResetSolutionInvoker();
        }

        public ResetSolutionInvoker SetContainer(DataContainerReference Container)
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

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetCouplingServiceInputFileInvoker
    {
        public static string Name = "SetCouplingServiceInputFile";
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new SetCouplingServiceInputFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(SetCouplingServiceInputFileInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new SetCouplingServiceInputFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(SetCouplingServiceInputFileInvoker.Name, invoker._args).Wait();
        }

        public static SetCouplingServiceInputFileInvoker Create()
        {
            return new SetCouplingServiceInputFileInvoker();
        }

        public SetCouplingServiceInputFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetCouplingServiceInputFileInvoker SetFilePath(string FilePath)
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

    }
}
