using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core.Units;
using Microsoft.Win32;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SaveInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, System.String FilePath, System.Boolean Force, Output<DataReference> CreatedFile)
        {
            SaveInvoker invoker = new SaveInvoker();
            invoker.SetModel(Model);
            invoker.SetFilePath(FilePath);
            invoker.SetForce(Force);
            invoker.SetCreatedFile(CreatedFile);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, System.String FilePath, System.Boolean Force, Output<DataReference> CreatedFile)
        {
            SaveInvoker invoker = new SaveInvoker();
            invoker.SetModel(Model);
            invoker.SetFilePath(FilePath);
            invoker.SetForce(Force);
            invoker.SetCreatedFile(CreatedFile);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SaveInvoker Create()
        {
            return new SaveInvoker();
        }

        public static System.String Name = "Save";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SaveInvoker SetModel(DataContainerReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public SaveInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public SaveInvoker SetForce(System.Boolean Force)
        {
            _args["Force"] = Force;
            return this;
        }

        public SaveInvoker SetCreatedFile(Output<DataReference> CreatedFile)
        {
            _args["CreatedFile"] = CreatedFile;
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.String Command, System.String Language)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            invoker.SetLanguage(Language);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.String Command, System.String Language)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            invoker.SetLanguage(Language);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }

        public static System.String Name = "SendCommand";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SendCommandInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SendCommandInvoker SetCommand(System.String Command)
        {
            _args["Command"] = Command;
            return this;
        }

        public SendCommandInvoker SetLanguage(System.String Language)
        {
            _args["Language"] = Language;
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetMelmedexWBUCallstackFileInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String FilePath)
        {
            SetMelmedexWBUCallstackFileInvoker invoker = new SetMelmedexWBUCallstackFileInvoker();
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, System.String FilePath)
        {
            SetMelmedexWBUCallstackFileInvoker invoker = new SetMelmedexWBUCallstackFileInvoker();
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetMelmedexWBUCallstackFileInvoker Create()
        {
            return new SetMelmedexWBUCallstackFileInvoker();
        }

        public static System.String Name = "SetMelmedexWBUCallstackFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SetMelmedexWBUCallstackFileInvoker SetFilePath(System.String FilePath)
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetDesignAssessmentFileInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Setup, System.String FilePath)
        {
            SetDesignAssessmentFileInvoker invoker = new SetDesignAssessmentFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Setup, System.String FilePath)
        {
            SetDesignAssessmentFileInvoker invoker = new SetDesignAssessmentFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetDesignAssessmentFileInvoker Create()
        {
            return new SetDesignAssessmentFileInvoker();
        }

        public static System.String Name = "SetDesignAssessmentFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SetDesignAssessmentFileInvoker SetSetup(DataContainerReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        public SetDesignAssessmentFileInvoker SetFilePath(System.String FilePath)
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetIsSetupOnlyInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Setup, System.Boolean SetupOnly)
        {
            SetIsSetupOnlyInvoker invoker = new SetIsSetupOnlyInvoker();
            invoker.SetSetup(Setup);
            invoker.SetSetupOnly(SetupOnly);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Setup, System.Boolean SetupOnly)
        {
            SetIsSetupOnlyInvoker invoker = new SetIsSetupOnlyInvoker();
            invoker.SetSetup(Setup);
            invoker.SetSetupOnly(SetupOnly);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetIsSetupOnlyInvoker Create()
        {
            return new SetIsSetupOnlyInvoker();
        }

        public static System.String Name = "SetIsSetupOnly";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SetIsSetupOnlyInvoker SetSetup(DataReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        public SetIsSetupOnlyInvoker SetSetupOnly(System.Boolean SetupOnly)
        {
            _args["SetupOnly"] = SetupOnly;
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StartSimulationEditorInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference ModelContainer, System.Boolean IsBatchMode, System.Boolean RequireLicense, System.Boolean StartReadOnly)
        {
            StartSimulationEditorInvoker invoker = new StartSimulationEditorInvoker();
            invoker.SetModelContainer(ModelContainer);
            invoker.SetIsBatchMode(IsBatchMode);
            invoker.SetRequireLicense(RequireLicense);
            invoker.SetStartReadOnly(StartReadOnly);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference ModelContainer, System.Boolean IsBatchMode, System.Boolean RequireLicense, System.Boolean StartReadOnly)
        {
            StartSimulationEditorInvoker invoker = new StartSimulationEditorInvoker();
            invoker.SetModelContainer(ModelContainer);
            invoker.SetIsBatchMode(IsBatchMode);
            invoker.SetRequireLicense(RequireLicense);
            invoker.SetStartReadOnly(StartReadOnly);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static StartSimulationEditorInvoker Create()
        {
            return new StartSimulationEditorInvoker();
        }

        public static System.String Name = "StartSimulationEditor";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public StartSimulationEditorInvoker SetModelContainer(DataContainerReference ModelContainer)
        {
            _args["ModelContainer"] = ModelContainer;
            return this;
        }

        public StartSimulationEditorInvoker SetIsBatchMode(System.Boolean IsBatchMode)
        {
            _args["IsBatchMode"] = IsBatchMode;
            return this;
        }

        public StartSimulationEditorInvoker SetRequireLicense(System.Boolean RequireLicense)
        {
            _args["RequireLicense"] = RequireLicense;
            return this;
        }

        public StartSimulationEditorInvoker SetStartReadOnly(System.Boolean StartReadOnly)
        {
            _args["StartReadOnly"] = StartReadOnly;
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StopProcessingInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            StopProcessingInvoker invoker = new StopProcessingInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            StopProcessingInvoker invoker = new StopProcessingInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static StopProcessingInvoker Create()
        {
            return new StopProcessingInvoker();
        }

        public static System.String Name = "StopProcessing";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public StopProcessingInvoker SetContainer(DataContainerReference Container)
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
}
