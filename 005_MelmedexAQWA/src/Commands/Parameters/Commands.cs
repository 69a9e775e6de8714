using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;

namespace Melmedex.AQWA.Commands.Parameters
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetOutputParameterInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String ParameterId, System.Object Value, System.String Units, Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            SetOutputParameterInvoker invoker = new SetOutputParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetUnits(Units);
            invoker.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String ParameterId, System.Object Value, System.String Units, Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            SetOutputParameterInvoker invoker = new SetOutputParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetUnits(Units);
            invoker.SetSimulationConnection(SimulationConnection);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetOutputParameterInvoker Create()
        {
            return new SetOutputParameterInvoker();
        }

        public SetOutputParameterInvoker SetParameterId(System.String ParameterId)
        {
            _args["ParameterId"] = ParameterId;
            return this;
        }

        public SetOutputParameterInvoker SetValue(System.Object Value)
        {
            _args["Value"] = Value;
            return this;
        }

        public SetOutputParameterInvoker SetUnits(System.String Units)
        {
            _args["Units"] = Units;
            return this;
        }

        public SetOutputParameterInvoker SetSimulationConnection(Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetOutputParameter";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendStateRequestInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SendStateRequestInvoker invoker = new SendStateRequestInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SendStateRequestInvoker invoker = new SendStateRequestInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SendStateRequestInvoker Create()
        {
            return new SendStateRequestInvoker();
        }

        public SendStateRequestInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SendStateRequest";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshModelInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshModelInvoker invoker = new RefreshModelInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshModelInvoker invoker = new RefreshModelInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static RefreshModelInvoker Create()
        {
            return new RefreshModelInvoker();
        }

        public RefreshModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "RefreshModel";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshResultsInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsInvoker invoker = new RefreshResultsInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshResultsInvoker invoker = new RefreshResultsInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static RefreshResultsInvoker Create()
        {
            return new RefreshResultsInvoker();
        }

        public RefreshResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "RefreshResults";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSetupInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupInvoker invoker = new RefreshSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetupInvoker invoker = new RefreshSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static RefreshSetupInvoker Create()
        {
            return new RefreshSetupInvoker();
        }

        public RefreshSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "RefreshSetup";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSolutionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            ResetSolutionInvoker invoker = new ResetSolutionInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            ResetSolutionInvoker invoker = new ResetSolutionInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ResetSolutionInvoker Create()
        {
            return new ResetSolutionInvoker();
        }

        public ResetSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "ResetSolution";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RunScriptInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String FilePath, System.String ModelName, Melmedex.Core.Commands.Output<System.String> XMLResult)
        {
            RunScriptInvoker invoker = new RunScriptInvoker();
            invoker.SetFilePath(FilePath);
            invoker.SetModelName(ModelName);
            invoker.SetXMLResult(XMLResult);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String FilePath, System.String ModelName, Melmedex.Core.Commands.Output<System.String> XMLResult)
        {
            RunScriptInvoker invoker = new RunScriptInvoker();
            invoker.SetFilePath(FilePath);
            invoker.SetModelName(ModelName);
            invoker.SetXMLResult(XMLResult);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static RunScriptInvoker Create()
        {
            return new RunScriptInvoker();
        }

        public RunScriptInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public RunScriptInvoker SetModelName(System.String ModelName)
        {
            _args["ModelName"] = ModelName;
            return this;
        }

        public RunScriptInvoker SetXMLResult(Melmedex.Core.Commands.Output<System.String> XMLResult)
        {
            _args["XMLResult"] = XMLResult;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "RunScript";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Command)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Command)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }

        public SendCommandInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SendCommandInvoker SetCommand(System.String Command)
        {
            _args["Command"] = Command;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SendCommand";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetAllCoordinateInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SetAllCoordinateInvoker invoker = new SetAllCoordinateInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SetAllCoordinateInvoker invoker = new SetAllCoordinateInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetAllCoordinateInvoker Create()
        {
            return new SetAllCoordinateInvoker();
        }

        public SetAllCoordinateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetAllCoordinate";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetModelCoordinateInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetModelCoordinateInvoker invoker = new SetModelCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetModelCoordinateInvoker invoker = new SetModelCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetModelCoordinateInvoker Create()
        {
            return new SetModelCoordinateInvoker();
        }

        public SetModelCoordinateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetModelCoordinateInvoker SetForceUpdate(System.Int32 ForceUpdate)
        {
            _args["ForceUpdate"] = ForceUpdate;
            return this;
        }

        public SetModelCoordinateInvoker SetNewCoord(System.String NewCoord)
        {
            _args["NewCoord"] = NewCoord;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetModelCoordinate";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetModelGeometryStuffInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SetModelGeometryStuffInvoker invoker = new SetModelGeometryStuffInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SetModelGeometryStuffInvoker invoker = new SetModelGeometryStuffInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetModelGeometryStuffInvoker Create()
        {
            return new SetModelGeometryStuffInvoker();
        }

        public SetModelGeometryStuffInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetModelGeometryStuff";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSetupCoordinateInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetSetupCoordinateInvoker invoker = new SetSetupCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetSetupCoordinateInvoker invoker = new SetSetupCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetSetupCoordinateInvoker Create()
        {
            return new SetSetupCoordinateInvoker();
        }

        public SetSetupCoordinateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetSetupCoordinateInvoker SetForceUpdate(System.Int32 ForceUpdate)
        {
            _args["ForceUpdate"] = ForceUpdate;
            return this;
        }

        public SetSetupCoordinateInvoker SetNewCoord(System.String NewCoord)
        {
            _args["NewCoord"] = NewCoord;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetSetupCoordinate";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSolutionCoordinateInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetSolutionCoordinateInvoker invoker = new SetSolutionCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Int32 ForceUpdate, System.String NewCoord)
        {
            SetSolutionCoordinateInvoker invoker = new SetSolutionCoordinateInvoker();
            invoker.SetContainer(Container);
            invoker.SetForceUpdate(ForceUpdate);
            invoker.SetNewCoord(NewCoord);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetSolutionCoordinateInvoker Create()
        {
            return new SetSolutionCoordinateInvoker();
        }

        public SetSolutionCoordinateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetSolutionCoordinateInvoker SetForceUpdate(System.Int32 ForceUpdate)
        {
            _args["ForceUpdate"] = ForceUpdate;
            return this;
        }

        public SetSolutionCoordinateInvoker SetNewCoord(System.String NewCoord)
        {
            _args["NewCoord"] = NewCoord;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetSolutionCoordinate";
    }
}
namespace Melmedex.AQWA.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupSourcesChangedInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
        {
            SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
        {
            SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetupSourcesChangedInvoker Create()
        {
            return new SetupSourcesChangedInvoker();
        }

        public SetupSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetupSourcesChangedInvoker SetSourceContainers(System.Object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args =
                new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "SetupSourcesChanged";
    }
}
