using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using Number = System.Double;

namespace Melmedex.ForteAddin.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSolutionConnectionInvoker
    {
        public static string Name = "ReleaseSolutionConnection";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var commandInvoker = new ReleaseSolutionConnectionInvoker();
            commandInvoker.SetEntity(Entity);
            commandInvoker.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(Name, commandInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var commandInvoker = new ReleaseSolutionConnectionInvoker();
            commandInvoker.SetEntity(Entity);
            commandInvoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static ReleaseSolutionConnectionInvoker Create()
        {
            return new ReleaseSolutionConnectionInvoker();
        }

        public ReleaseSolutionConnectionInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public ReleaseSolutionConnectionInvoker SetConnectionKey(object ConnectionKey)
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
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSolutionConnectionCommandEntityReader
    {
        public const string TypeString = "ReleaseSolutionConnectionCommand";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ReleaseSolutionConnectionCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type ReleaseSolutionConnectionCommand, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSolutionConnectionCommandEntityWriter : ReleaseSolutionConnectionCommandEntityReader
    {
        private readonly Project _project;

        public ReleaseSolutionConnectionCommandEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
